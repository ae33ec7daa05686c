/*
 * On Start, switches the UIRoot on this object to a fixed manual height when the screen is 640
 * pixels tall or less. Taller screens keep the UIRoot's automatic setting.
 */
using UnityEngine;
using System;

[Serializable]
[ExecuteInEditMode]
[AddComponentMenu("BungeesRescue/Camera/GUI Root Adapter")]
public class GUIRootAdapter : MonoBehaviour
{
	// PRIVATE MEMBERS
	private UIRoot uiRoot;
	
	// DATA
	public int manualHeightForSmallResolutions;
	
	// CONSTRUCTOR
	public GUIRootAdapter()
	{
		// Defaults to 550; because the field is serialized, a value set in the inspector replaces
		// this default.
		this.manualHeightForSmallResolutions = 550;
	}
	
	// MONOBEHAVIOR METHODS
	public virtual void Start()
	{
		this.uiRoot = (UIRoot) this.gameObject.GetComponent(typeof(UIRoot));
		
		if (Screen.height <= 640) 
		{
			this.uiRoot.automatic = false;
			this.uiRoot.manualHeight = this.manualHeightForSmallResolutions;
		}
	}
	
	public virtual void Update()
	{
	}
}
