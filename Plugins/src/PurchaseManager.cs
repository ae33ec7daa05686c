using UnityEngine;

/// <summary>
/// Monobehaviour that manages the IAP service.
/// </summary>
public class PurchaseManager : MonoBehaviour {
    // The billing service's answers go on to the GameDirector object.
    void OnEnable(){
		IABAndroid.billingSupportedEvent += BillingSupported;
		IABAndroid.purchaseSucceededEvent += PurchaseSucceeded;
		IABAndroid.purchaseCancelledEvent += PurchaseCancelled;
		IABAndroid.purchaseFailedEvent += PurchaseFailed;
    }

    void OnDisable(){
		IABAndroid.billingSupportedEvent -= BillingSupported;
		IABAndroid.purchaseSucceededEvent -= PurchaseSucceeded;
		IABAndroid.purchaseCancelledEvent -= PurchaseCancelled;
		IABAndroid.purchaseFailedEvent -= PurchaseFailed;
    }

    void BillingSupported(bool supported){
		SendToGameDirector("BillingSupported", supported);
    }

    void PurchaseSucceeded(string productIdentifier){
		SendToGameDirector("UnlockDLC", productIdentifier);
    }

    void PurchaseCancelled(string error){
		SendToGameDirector("BuyDLCCancelled", error);
    }

    void PurchaseFailed(string error){
		SendToGameDirector("BuyDLCFailed", error);
    }

    void SendToGameDirector(string message, object value){
		GameObject gameDirector = GameObject.Find("GameDirector");
		if (gameDirector)
			gameDirector.SendMessage(message, value);
    }

    /// <summary>
    /// Buy product in a Android device.
    /// </summary>
    /// <param name="productIdentifier">The product identifier.</param>
    public void BuyProductAndroid(string productIdentifier){
		Debug.Log ("Comprando producto: " + productIdentifier);
		IABAndroid.purchaseProduct(productIdentifier);
    }
}
