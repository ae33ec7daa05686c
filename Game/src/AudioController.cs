using UnityEngine;
using System;

/// <summary>
/// Plays the menu or level music on scene load and keeps the sound on/off choice in PlayerPrefs as
/// 1 or 0.
/// </summary>
[System.Serializable]
[AddComponentMenu("BungeesRescue/Menu/Audio Controller")]
[RequireComponent(typeof(AudioSource))]
public class AudioController : MonoBehaviour
{
	public bool isAudioOn = true;
	
	// Audio sources.
	public AudioSource[] audioSources;
	
	// Audio listeners.
	public AudioListener audioListener;
	
	// Sound bank.
	public SoundBank soundBank;
	
	// Use this for initialization at level awake.
    public void Awake () 
	{
		// Check if there's audio option on Player Prefs.
		if (PlayerPrefs.HasKey("isAudioOn"))
		{
			// Any stored value other than 1 counts as off; with no key stored, the inspector value
			// of isAudioOn is kept.
			int audioOn = PlayerPrefs.GetInt("isAudioOn");
			if (audioOn == 1)
			{
				TurnOn();
			}
			else
			{
				TurnOff();
			}
		}
		
		// Init audio sources.
		if (Application.loadedLevelName.Equals("MainMenu"))
		{
        	PlayMusic(soundBank.mainTheme, 0, true);
			PlayMusic(soundBank.mainThemeBackground, 0, true);
		}
		else
		{
			// The delay is in output samples, so at 44100 Hz, 50000 samples start the music about
			// 1.1 seconds late.
			PlayMusic(soundBank.mainTheme, 50000, true);
			PlayMusic(soundBank.mainThemeBackground, 50000, true);
		}
    }
	
	// Turns audio on.
	public void TurnOn()
	{
		isAudioOn = true;
		PlayerPrefs.SetInt("isAudioOn", 1);
		foreach (AudioSource source in audioSources) 
		{
			source.Play();
		}
		AudioListener.volume = 1.0f;
	}
	
	// Turns audio off.
	public void TurnOff()
	{
		isAudioOn = false;
		PlayerPrefs.SetInt("isAudioOn", 0);
		foreach (AudioSource source in audioSources) 
		{
			source.Pause();
		}
		AudioListener.volume = 0;
	}

	// Toggle the audio mode.
	public void ToggleAudio()
	{
		// TurnOn and TurnOff set the flag again, so this flip only chooses which one runs.
		isAudioOn = !isAudioOn;
		if (isAudioOn)
		{
			TurnOn();
		}
		else
		{
			TurnOff();
		}
	}

	// Play the input audio
	public void PlayMusic(AudioClip audio, ulong delay, bool isLoop) 
	{
		if (audio != null)
		{
			// Peek up and audio source that's not playing.
			foreach (AudioSource source in audioSources) 
			{
				// Each clip takes the first idle source; when every source is busy the clip is
				// dropped without playing.
				if (!source.isPlaying)
				{
					source.clip = audio;
					source.loop = isLoop;
					source.Play(delay);
					break;	
				}
			}
		}
	}
	
	// Stop all currently playing sounds.
	public void StopSounds()
	{
		// Stop current sounds.
		foreach (AudioSource source in audioSources) 
		{
			source.Stop();
		}
	}
}
