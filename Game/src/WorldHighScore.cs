/*
 * Writes "Score: " plus the GameDirector's high score for worldID into this label once at Start.
 * The scene needs an object named GameDirector.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[AddComponentMenu("BungeesRescue/Logic/World High Score")]
[Serializable]
public class WorldHighScore : MonoBehaviour
{

	public int worldID;
	
	private UILabel label;
	private GameDirector gameDirector;

	public virtual void Start()
	{
		gameDirector = (GameDirector)GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
		label = (UILabel)gameObject.GetComponent(typeof(UILabel));
		label.text = "Score: " + gameDirector.GetWorldHighscore(worldID);
	}
}
