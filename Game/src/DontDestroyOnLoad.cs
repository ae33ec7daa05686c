using UnityEngine;

[System.Serializable]
public class DontDestroyOnLoad : MonoBehaviour
{
	/// <summary>
	/// Keeps the GameObject across scene loads; loading the scene again adds another copy of any
	/// object carrying this.
	/// </summary>
	public virtual void  Awake ()
	{
		// Don't destroy this object when loading a new scene
		Object.DontDestroyOnLoad(this);
	}
}
