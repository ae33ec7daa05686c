/*
 * Shows the GameDirector's current level score in the UILabel on the same object and refreshes the
 * text every frame.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(UILabel))]
[AddComponentMenu("BungeesRescue/GUI/Level Current Score Controller")]
public class LevelCurrentScoreController : MonoBehaviour
{
	private int levelScore;
	private UILabel label;
	private GameDirector gameDirector;
	
	public virtual void Start()
	{
		label = (UILabel) gameObject.GetComponent(typeof(UILabel));
		gameDirector = (GameDirector) GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
	}
	
	public virtual void Update()
	{
		// levelScore holds the last value read from the GameDirector, but the label is still
		// rewritten every frame.
		if (levelScore != gameDirector.levelCurrentScore) 
			levelScore = gameDirector.levelCurrentScore;
		
		label.text = levelScore.ToString();
	}
}
