using UnityEngine;

[System.Serializable]
public enum EBungeeState
{
	/// <summary>
	/// Values run in flight order from IDLE to SNAPPED, so code that compares ranges depends on
	/// this order.
	/// </summary>
	eSTATE_IDLE = 0,	// Can be selected.
	eSTATE_LOADED,		// Is set on top of the slingshot.
	eSTATE_UNLOADING,	// When slingshot is being dropped.
	eSTATE_DRAG,		// When pulling slingshot.
	eSTATE_FLYING,		// When shot.
	eSTATE_SNAPPED,		// When bungee snaps off the slingshot.
	
	/// <summary>
	/// eSTATE_DEAD is set when the bungee dies; eSTATE_CORPSE follows after it.
	/// </summary>
	eSTATE_DEAD,		// Bungee has died.
	eSTATE_CORPSE
}
