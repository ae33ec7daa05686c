/*
 * Mutes or unmutes the sibling UIButtonSound to match the AudioController on the object named
 * AudioManager. The volume is applied again on Start and on every OnEnable. A button that was
 * hidden while audio was toggled therefore picks up the new setting when it is shown again.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(UIButtonSound))]
[AddComponentMenu("BungeesRescue/GUI/GUI Button Sound")]
public class GUIButtonSound : MonoBehaviour
{
	// PRIVATE MEMBERS
	private AudioController audioController;
	private UIButtonSound uiButtonSound;
	private UIButtonMessage uiButtonMessage;
	
	// Use this for initialization
	public virtual void Start ()
	{
		SetButtonSound();
	}
	
	public virtual void OnEnable()
	{
		SetButtonSound();
	}
	
	public virtual void SetButtonSound()
	{
		audioController = (AudioController) GameObject.Find("AudioManager").GetComponent(typeof(AudioController));
		uiButtonSound = (UIButtonSound) gameObject.GetComponent(typeof(UIButtonSound));
		
		// The volume is either full (1) or silent (0), with no level in between.
		if(audioController.isAudioOn) 
			uiButtonSound.volume = 1.0f;
		else
			uiButtonSound.volume = 0;
	}
}
