/*
 * Shows the saved high score of the game manager's current world in the UILabel on the same
 * object.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("BungeesRescue/GUI/World Current Score Controller")]
public class WorldCurrentScoreController : MonoBehaviour
{
	private int World;
	private UILabel ScoresText;
	
	public virtual void Start()
	{
		ScoresText = (UILabel) gameObject.GetComponent(typeof(UILabel));
		
		if(World == 0) 
			World = GameManager.GetInstance().worldID;
		
		Refresh();
	}
	
	public virtual void Refresh()
	{
		// Reads a key such as World-2HighScore; a key that is not set reads as 0.
		if(ScoresText != null) 
			ScoresText.text = PlayerPrefs.GetInt("World-" + World + "HighScore").ToString();
	}
}
