using UnityEngine;

[System.Serializable]
[AddComponentMenu("BungeesRescue/Blocks/Stone Block Controller")]
public class StoneBlockController : MonoBehaviour 
{
	// Components
	Transform mTransform;
	
	// Use this for initialization.
	public void Start () 
	{
		// Configure object.
		this.gameObject.tag = "Stone";
		// Sets the layer in code so placed stones need no layer set by hand in the editor.
		this.gameObject.layer = LayerNames.Stones;
		
		// Find components
		mTransform = transform;
	}
	
	// Update is called once per frame
	public void Update () 
	{
	}
}
