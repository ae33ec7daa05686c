/*
 * Collects log messages in debug builds and draws debug buttons on the main menu. Init hooks
 * HandleLog into Unity's log callback, and End unhooks it. HandleLog prepends each message to the
 * shared static debugLog string. Start calls Init and caches the game manager and the
 * GameDirector. OnGUI then uses the game manager to wipe saved data or flip its debug flag, and it
 * reloads the scene after each button press.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("BungeesRescue/Debug/Debug Manager")]
public class DebugManager : MonoBehaviour
{
	[NonSerialized]
	private GameManager gameManager;
	[NonSerialized]
	public static string debugLog = string.Empty;
	[NonSerialized]
	private static string output = string.Empty;
	[NonSerialized]
	private static string stack = string.Empty;
	private GameDirector gameDirector;
	
	public static void Init()
	{
		if (Debug.isDebugBuild) 
		{
			// The callback is registered only in debug builds, so release builds gather no log
			// text.
			Application.RegisterLogCallback(new Application.LogCallback(HandleLog));
			Debug.Log("Running on Android");
		}
	}
	
	public static void End()
	{
		if (Debug.isDebugBuild) 
			Application.RegisterLogCallback(null);
	}
	
	public static void Assert(bool condition, string errorMsg)
	{
		if (Debug.isDebugBuild) 
		{
			if (!condition) 
				Debug.Log(errorMsg);
		}
	}
	
	public static void HandleLog(string logString, string stackTrace, LogType type)
	{
		if (Debug.isDebugBuild) 
		{
			output = logString;
			stack = stackTrace;
			// The newest message goes on top, with a newline between messages, and the stack trace
			// is kept apart rather than added to the log.
			debugLog = output + "\n" + debugLog;
		}
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		Init();
		gameManager = GameManager.GetInstance();
		gameDirector = (GameDirector) GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
	}
	
	public virtual void OnGUI()
	{
		if (Application.loadedLevelName.Equals("MainMenu"))
		{
			if(GUI.Button(new Rect(Screen.width * 0, 0, 80, 55), "Reset"))
			{
				print("Reset");
				// Reset deletes every saved PlayerPrefs value and reloads the menu, so each screen
				// re-reads the cleared values.
				PlayerPrefs.DeleteAll();
				PlayerPrefs.Save();
				GameUtils.CleanScene();
				Application.LoadLevel(Application.loadedLevelName);
			}
			if(gameManager.debugMenu == true)
			{
				if(GUI.Button(new Rect(Screen.width * 0, 60, 80, 55), "Debug OFF"))
				{
					print("Debug Mode OFF");
					gameManager.debugMenu = false;
					GameUtils.CleanScene();
					Application.LoadLevel(Application.loadedLevelName);
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width * 0, 60, 80, 55), "Debug ON"))
				{
					print("Debug Mode ON");
					gameManager.debugMenu = true;
					GameUtils.CleanScene();
					Application.LoadLevel(Application.loadedLevelName);
				}
			}
		}
	}
}
