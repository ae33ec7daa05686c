/*
 * On Start, fills up to three optional labels from PlayerPrefs keys made by appending HighScore,
 * Captives or Stars to the Zone string. Captives and stars are shown against the GameUtils zone
 * maximums.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("BungeesRescue/GUI/Zone Scores")]
public class ZoneScores : MonoBehaviour
{
	public string Zone;
	public UILabel ScoreText;
	public UILabel CaptivesText;
	public UILabel StarsText;
	
	// Use this for initialization
	public virtual void Start()
	{
		if(ScoreText != null) 
			ScoreText.text = PlayerPrefs.GetInt(Zone + "HighScore").ToString();
		
		if(CaptivesText != null)
			CaptivesText.text = PlayerPrefs.GetInt(Zone + "Captives").ToString() + " / " + GameUtils.MAX_ZONE_CAPTIVES;
		
		if(StarsText != null)
			StarsText.text = PlayerPrefs.GetInt(Zone + "Stars").ToString() + " / " + GameUtils.MAX_ZONE_STARS;
	}
}
