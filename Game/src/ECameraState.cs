using UnityEngine;

[System.Serializable]
public enum ECameraState
{
	/// <summary>
	/// Values are numbered from 0 in declaration order, so a serialized camera state shifts if
	/// entries are inserted.
	/// </summary>
	eSTATE_PAUSED = 0,	// Sets camera to stop moving.
	eSTATE_PREVIEW,		// Pans camera from its position to its target position.
	eSTATE_AUTO_ZOOM,
	eSTATE_TUTORIAL,
	eSTATE_SELECTION,	// States the camera is focused for selecting a bungee.
	eSTATE_DRAG,		// States chameras for when a bungee is being dragged.
	eSTATE_AUTO_MOVE,
	eSTATE_FLIGHT,		// Follows bungee during flight.
	eSTATE_AFTERMATH	// Last state and likely just before gameover.
}
