/*
 * Shows a frames-per-second figure in green near the top-left corner, averaged over each
 * updateInterval seconds of OnGUI calls.
 */
using UnityEngine;
using System;

[Serializable]
public class FramesPerSecond : MonoBehaviour
{
	public float updateInterval = 0.5F;
	private float accum = 0;
	private int frames = 0;
	private float timeleft;
	private string text;
	
	public virtual void Start()
	{
		timeleft = updateInterval;  
	}

	public virtual void OnGUI()
	{
		timeleft -= Time.deltaTime;
		// Adds the instantaneous rate scaled by timeScale, and dividing by frames at the end of
		// the interval gives the mean rate.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		GUI.color = Color.green;
		// Draws the figure from the previous interval; the label is empty until the first interval
		// ends.
		GUI.Label(new Rect(Screen.width * 0.03f, Screen.height * 0.01f, 50, 50), text);
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			text = (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
}
