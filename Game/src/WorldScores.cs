/*
 * Fills up to three optional labels with a world's saved high score, stars and captives, showing
 * the last two against the GameUtils maximums. World comes from the inspector, or from the game
 * manager when it is left at zero.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("BungeesRescue/GUI/Zone Scores")]
public class WorldScores : MonoBehaviour
{
	public int World;
	public UILabel ScoresText;
	public UILabel StarsText;
	public UILabel CaptivesText;
	
	public virtual void Start()
	{
		if(World == 0)
			World = GameManager.GetInstance().worldID;
		
		Refresh();
	}
	
	public virtual void Refresh()
	{
		if(ScoresText != null) 
			ScoresText.text = PlayerPrefs.GetInt("World-" + World + "HighScore").ToString();
		
		if(StarsText != null)
			StarsText.text = PlayerPrefs.GetInt("World-" + World + "Stars").ToString() + " / " + GameUtils.MAX_WORLD_STARS;
		
		if(CaptivesText != null)
			CaptivesText.text = PlayerPrefs.GetInt("World-" + World + "Captives").ToString() + " / " + GameUtils.MAX_WORLD_CAPTIVES;
	}
}
