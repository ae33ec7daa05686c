/*
 * Formats the GameDirector's playing time as a zero-padded minutes:seconds string and writes it
 * into the UILabel every frame.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(UILabel))]
[AddComponentMenu("BungeesRescue/GUI/Timer Controller")]
public class TimerController : MonoBehaviour
{
	private float playingTimer;
	private int seconds;
	private int minutes;
	private string secondsString;
	private string minutesString;
	private GameDirector gameDirector;
	private UILabel label;
	
	// Use this for initialization
	public virtual void Start()
	{
		gameDirector = (GameDirector) GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
		label = (UILabel) gameObject.GetComponent(typeof(UILabel));
		playingTimer = 0;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		playingTimer = gameDirector.GetPlayingTime();
		// Drops the fraction of a second. Example: 125.7 gives 5 seconds and 2 minutes, shown as
		// 02:05.
		seconds = (int) (playingTimer % 60);
		minutes = Mathf.FloorToInt(playingTimer / 60);
		
		if (seconds < 10)
			secondsString = "0" + seconds.ToString();
		else
			secondsString = seconds.ToString();
		
		// Minutes are padded to two digits but not capped, so 100 minutes or more shows three
		// digits.
		if (minutes < 10)
			minutesString = "0" + minutes.ToString();
		else
			minutesString = minutes.ToString();
		
		label.text = minutesString + ":" + secondsString;
	}
}
