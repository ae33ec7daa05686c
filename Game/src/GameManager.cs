using UnityEngine;

[System.Serializable]
public class GameManager
{
	[System.NonSerialized]
    static private GameManager instance = null;

	public string screenResolution = "HD";
	public bool debugMenu;
	public string zoneID = string.Empty;
	public int worldID = 1;
	public bool backFromGame; //controls if user returns to the categories menu when player returns from the game
	public bool showCredits; //from finish stage scene jump onto credits
	public GameStates gameState = GameStates.eSTATE_MENU;
	
	/* Pause attributes */
	public GameStates previousStatePause;
	
	public bool switchYellowBungee;
	
	public string levelToLoad = string.Empty;
	
	public bool billingSupported;		
	
	[System.Serializable]
	public enum GameStates
	{
		eSTATE_MENU,
		eSTATE_PLAYING,
		eSTATE_PAUSED,
		eSTATE_TUTORIAL,
		eSTATE_TIPS,
		eSTATE_STAGE_FINISHED
	};
	
	/// <summary>
	/// Lazily creates a plain object, not a component, so no scene object is needed. The null check
	/// after the constructor can never be true.
	/// </summary>
	public static GameManager GetInstance()
    {
        if (instance == null)
        {
			instance = new GameManager();
            if (instance == null) 
            	Debug.LogError("There needs to be one active GameManager script on a GameObject in your scene.");
        }

        return instance;
    }
	
	public GameManager()
	{
		// Runs on first GetInstance, so the frame rate cap is applied as soon as any script asks
		// for the manager.
		Application.targetFrameRate = 30;
	}
}
