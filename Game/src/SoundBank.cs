/*
 * Holds audio clips assigned in the Unity inspector, which other components read as fields.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("BungeesRescue/Menu/Sound Bank")]
public class SoundBank : MonoBehaviour 
{
	/// <summary>
	/// The audio controller loops this clip and mainThemeBackground when a level wakes.
	/// </summary>
	public AudioClip mainTheme;
	
	public AudioClip mainThemeBackground;
	
	public AudioClip youLoseSound;
	
	public AudioClip youWinSound;
	
	public AudioClip candadoTipo1;
	
	public AudioClip candadoTipo2;
	
	public AudioClip cageExplosion;
	
	public AudioClip crashSoundFX;
	
	/// <summary>
	/// Each ice block copies this clip into its own break-sound source at Start.
	/// </summary>
	public AudioClip crashGlassSoundFX;
	
	public AudioClip crashWoodSoundFX;
	
	public AudioClip magnetSoundFX;
	
	public AudioClip pickupCoinSoundFX;
}
