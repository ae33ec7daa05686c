/*
 * Relays UI button actions to the GameDirector object through SendMessage, so buttons only need to
 * reference this component. Start must run before any relay method, because each one uses the
 * object cached there. SendMessage calls every method of that name on the components of the
 * GameDirector object. With its default options, Unity logs an error if no component receives the
 * message.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("BungeesRescue/GUI/GUI Manager")]
public class GUIManager : MonoBehaviour
{
	private GameObject gameDirector;
	
	public virtual void Start()
	{
		gameDirector = GameObject.Find("GameDirector");
	}
	
	public virtual void NextHelp()
	{
		gameDirector.SendMessage("NextHelp");
	}
	
	public virtual void PreviousHelp()
	{
		gameDirector.SendMessage("PreviousHelp");
	}
		
	public virtual void TogglePauseGame()
	{
		gameDirector.SendMessage("TogglePauseGame");
	}
	
	public virtual void ToggleContinueGame()
	{
		gameDirector.SendMessage("ToggleContinueGame");
	}
	
	public virtual void RestartLevel()
	{
		gameDirector.SendMessage("RestartLevel");
	}
	
	public virtual void LoadNextLevel()
	{
		gameDirector.SendMessage("LoadNextLevel");
	}
	
	public virtual void LoadNextWorld()
	{
		gameDirector.SendMessage("LoadNextWorld");
	}

	public virtual void ShowWorldLeaderboard()
	{
		gameDirector.SendMessage("ShowWorldLeaderboard");
	}
	
	public virtual void SelectLevel()
	{
		gameDirector.SendMessage("SelectLevel");
	}
	
	public virtual void HelpBtn()
	{
		gameDirector.SendMessage("HelpBtn");
	}
	
	public virtual void ToggleAudio()
	{
		gameDirector.SendMessage("ToggleAudio");
	}
	
	public virtual void GoWeb()
	{
		gameDirector.SendMessage("GoWeb");
	}
}
