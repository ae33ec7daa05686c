using UnityEngine;

[System.Serializable]
[AddComponentMenu("BungeesRescue/Utility Scripts/Auto Destroy")]
public class AutoDestroy : MonoBehaviour {
	/// <summary>
	/// Seconds until the owning object is destroyed; zero or a negative value destroys it on the
	/// first frame.
	/// </summary>
	public float lifeTime = 3.0f;
	
	// Update is called once per frame
	// CAUTION: Don't use OnGUI function on this script!
	// NGUI error messages occurs when this script is destroyed due to a change in Game Screen.
	void Update ()
	{
		lifeTime -= Time.deltaTime;
		
		// Destroys the whole GameObject, not just this component, once the countdown reaches zero.
		if (lifeTime <= 0) GameObject.Destroy(this.gameObject); // CARE
	}
}
