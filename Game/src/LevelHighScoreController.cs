/*
 * On Start, shows the level's best score once: the current score if it beats the stored high
 * score, otherwise the stored one.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(UILabel))]
[AddComponentMenu("BungeesRescue/GUI/Level Highscore Controller")]
public class LevelHighScoreController : MonoBehaviour
{
	private int levelScore;
	private UILabel label;
	private GameDirector gameDirector;
	
	public virtual void Start()
	{
		label = (UILabel) gameObject.GetComponent(typeof(UILabel));
		gameDirector = (GameDirector) GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
		
		// Example: a current score of 1200 against a high score of 900 shows 1200, and equal
		// values show the high score.
		if (gameDirector.levelCurrentScore > gameDirector.levelHighScore)
			label.text = gameDirector.levelCurrentScore.ToString();
		else
			label.text = gameDirector.levelHighScore.ToString();
	}
}
