using UnityEngine;

/// <summary>
/// Monobehaviour that manages the IAP service.
/// </summary>
public class PurchaseManager : MonoBehaviour {
    /// <summary>
    /// Buy product in a Android device.
    /// </summary>
    /// <param name="productIdentifier">The product identifier.</param>
    public void BuyProductAndroid(string productIdentifier){
		// Only logs the identifier; no purchase is made and nothing is returned to the caller.
		Debug.Log ("Comprando producto: " + productIdentifier);
    }
}
