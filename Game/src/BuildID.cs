/*
 * On Start, writes the inspector-set build identifier into the sibling UILabel, after a fixed
 * development-build prefix.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(UILabel))]
[AddComponentMenu("BungeesRescue/Debug/Build ID")]
public class BuildID : MonoBehaviour
{
	private UILabel label;
	public string buildID = string.Empty;
	
	public void Start()
	{
		label = (UILabel) gameObject.GetComponent(typeof(UILabel));
		label.text = "Dev. Build: " + buildID;
	}
}
