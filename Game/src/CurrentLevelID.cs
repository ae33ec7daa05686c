/*
 * On Start, shows the name of the currently loaded scene in the UILabel on the same object.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(UILabel))]
[AddComponentMenu("BungeesRescue/Menu/Current Level ID")]
public class CurrentLevelID : MonoBehaviour
{
	private UILabel label;
	
	void Start()
	{
		label = (UILabel) gameObject.GetComponent(typeof(UILabel));
		label.text = Application.loadedLevelName;
	}
}
