/*
 * Keeps the sound button's sprite in step with the audio setting. Start copies isAudioOn from the
 * AudioController on AudioManager and shows the BtnSoundOn sprite only when audio is on.
 * ToggleSoundSprite flips the local flag and the sprite.
 */
using UnityEngine;
using System;

[ AddComponentMenu("BungeesRescue/Menu/Sound Button Controller") ]
[System.Serializable]
public class SoundButtonController : MonoBehaviour {

	public bool isAudioOn = true;
	private UISprite soundOnSprite;
	private AudioController audioController;
	
	public virtual void Start () {
		this.audioController = (AudioController)GameObject.Find("AudioManager").GetComponent(typeof(AudioController));
		
		this.isAudioOn = audioController.isAudioOn;
		
		this.soundOnSprite = (UISprite)GameObject.Find("BtnSoundOn").GetComponent(typeof(UISprite));	
		
		if(this.isAudioOn)
			this.soundOnSprite.enabled = true;
		else
			this.soundOnSprite.enabled = false;
	}	
	
	//Method tho toggle the sprite
	public virtual void ToggleSoundSprite () {
		// Only this local copy is flipped, not AudioController's flag.
		this.isAudioOn = !isAudioOn;
		
		if(this.isAudioOn)
			this.soundOnSprite.enabled = true;
		else
			this.soundOnSprite.enabled = false;
	}		
}
