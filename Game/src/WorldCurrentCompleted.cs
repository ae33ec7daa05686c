/*
 * Writes a world-completed caption, with the game manager's current world number, into the UILabel
 * on the same object.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("BungeesRescue/GUI/World Current Completed")]
public class WorldCurrentCompleted : MonoBehaviour
{
	private int worldID;
	private UILabel worldCompletedLabel;
	
	public virtual void Start()
	{
		worldCompletedLabel = (UILabel) gameObject.GetComponent(typeof(UILabel));
		
		// worldID starts at zero, so Start takes the current world from the game manager.
		if (worldID == 0)
			worldID = GameManager.GetInstance().worldID;
		
		Refresh();
	}
	
	public virtual void Refresh()
	{
		if (worldCompletedLabel != null)
			worldCompletedLabel.text = "WORLD " + worldID + " COMPLETED";
	}
}
