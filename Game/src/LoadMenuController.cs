/*
 * Loads the level the GameManager names after a one-second wait and a scene cleanup. Loading
 * "MainMenu" also switches the game state to menu first.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("BungeesRescue/Menu/Loader Menu Controller")]
[Serializable]
public class LoadMenuController : MonoBehaviour
{
	private string levelToLoad = string.Empty;

	public virtual IEnumerator Start()
	{
		// WaitForSeconds uses scaled time, so this reset keeps a paused timeScale of zero from
		// stalling the wait.
		Time.timeScale = 1f;
		levelToLoad = GameManager.GetInstance().levelToLoad;
		
		if (levelToLoad == "MainMenu") GameManager.GetInstance().gameState = GameManager.GameStates.eSTATE_MENU;
		
		yield return new WaitForSeconds(1);
		GameUtils.CleanScene();
		Application.LoadLevel(levelToLoad);
	}
	
	
}
