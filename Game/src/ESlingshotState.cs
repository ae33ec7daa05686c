using UnityEngine;

[System.Serializable]
public enum ESlingshotState
{
	eSTATE_IDLE = 0,	// Can be selected.
	/// <summary>
	/// The LOADED and POST_SHOT states are driven by the bungee's own state changes.
	/// </summary>
	eSTATE_LOADED,		// Loaded with a bungee up until bungee class is in eSTATE_FLYING.
	eSTATE_DRAG,		// Prior to shooting.
	eSTATE_SHOT,		// From shooting until bungee starts colliding with things.
	
	eSTATE_POST_SHOT	// From once bungee class is in eSTATE_SNAPPED and in idle state.
}
