/*
 * Shows the parent object's name on this label only when a saved key marks that level unblocked or
 * the debug menu is on.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[AddComponentMenu("BungeesRescue/Menu/Level ID")]
[Serializable]
public class LevelID : MonoBehaviour
{

	private UILabel label;
	
	public virtual void Awake()
	{
		label = (UILabel)gameObject.GetComponent(typeof(UILabel));
		label.enabled = false;
		
		if (PlayerPrefs.HasKey("Level_" + gameObject.transform.parent.name + "_Unblocked") || GameManager.GetInstance().debugMenu)
		{
			label.text = gameObject.transform.parent.name;
			label.enabled = true;
		}
		
		// Runs once, so the label keeps the state set here.
		Destroy(this);
	}
	
}
