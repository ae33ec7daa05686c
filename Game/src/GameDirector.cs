/*
 * Runs one scene's flow, from setup to the end of play, and keeps the player's saved progress.
 * Start reads the world and level from the scene name, finds the scene's GUI panels and
 * controllers, then loads best scores from PlayerPrefs. During play, Update advances the level
 * timer and handles the Escape and Menu keys. EndFlight and EndLevel decide between win, loss or
 * the next shot by counting targets and bungees in the scene. The game state held in the shared
 * GameManager controls pausing, tutorial, help and the timer. Purchases and leaderboards go
 * through IABAndroid and the greeManager object.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("BungeesRescue/Logic/Game Director")]
[System.Serializable]
public class GameDirector : MonoBehaviour
{
	/// <summary>
	/// Shared singleton that holds the game state, zone, world and level to load; nearly every
	/// method reads or writes it.
	/// </summary>
	private GameManager gameManager;
	public GameObject greeManager;
	private ParticlesPrefabs particlesPrefabs;
	/// <summary>
	/// Copied into Time.timeScale on every frame, but only while gameManager.debugMenu is set.
	/// </summary>
	public float slowMotionFactor = 1.0f;
	public GameObject pluginsiOS;
	public GameObject pluginsAndroid;

	public CameraController cameraController;
	public MainMenuController mainController;
	public SlingshotController slingshotController;
	public TutorialController tutorialController;
	public AudioController audioController;
	public SoundBank soundBank;
	/// <summary>
	/// The panels below are cached at setup while they are still active, because GameObject.Find
	/// only returns active objects and would miss them once hidden.
	/// </summary>
	GameObject inGameGUI;
	GameObject tutorialGUI;
	GameObject pauseMsg;
	GameObject winMsg;
	GameObject loseMsg;
	GameObject help;
	GameObject worldCompleted;
	
	public int levelCurrentScore;
	public int levelHighScore;
	public int worldHighScore;
	public int zoneHighScore;
	public int globalHighScore;
	public int bonusScore;
	
	public int levelCurrentStars;
	public int levelHighStars;
	public int worldHighStars;
	public int zoneHighStars;
	
	public int levelCurrentCaptives;
	public int levelHighCaptives;
	public int worldHighCaptives;
	public int zoneHighCaptives;
	
	public int highWorld;
	public string worldID = string.Empty;
	public string levelID = string.Empty;
	
	/// <summary>
	/// Grants the third star in UpdateScores; it starts true.
	/// </summary>
	public bool targetBonus = true;
	/// <summary>
	/// Seconds of play, in scaled time; AddBonusScore turns it into the time bonus.
	/// </summary>
	float playingTimer;
	string actualWorld = string.Empty;
		
	/// <summary>
	/// Set by CheckLastTarget once every target is snapped, so time after the last target does not
	/// reduce the bonus.
	/// </summary>
	public bool stopTimer = false;
	
	// DESIGN EXTRA TIME
	public float MOVING_PLATFORM_LEVEL_EXTRA_TIME;
	
	/// <summary>
	/// Set by the Show*Leaderboard methods; the next Update restarts the main theme and clears it.
	/// </summary>
	public bool visitedLeaderboards = false;
	
	public virtual void Awake () 
	{
		gameManager = GameManager.GetInstance();
		particlesPrefabs = ParticlesPrefabs.GetInstance();
		
		// The tutorial panel is found and hidden in Awake, before any Start runs, so it is never
		// drawn on the first frame and its reference survives being made inactive.
		if(!tutorialGUI)
			tutorialGUI = GameObject.Find("TutorialGUI");
		
		if(tutorialGUI)
			tutorialGUI.SetActiveRecursively(false);	
	}
	
	public virtual void Start () 
	{
		// Time.timeScale is global and carries across scene loads, so a scene left while paused at
		// 0 would otherwise start frozen.
		Time.timeScale = 1.0f;
		useGUILayout = false;
		
		// Unlock 1-1
		PlayerPrefs.SetInt ("Level_1-1_Unblocked",1);
		
		// Level scenes are named "world-level", so "2-5" gives worldID "2" and levelID "5";
		// "MainMenu" has no dash, so both IDs stay empty.
		string[] levelData = Application.loadedLevelName.Split('-');
		
		if(levelData.Length > 1)
		{
			worldID = levelData[0];
			levelID = levelData[1];
			gameManager.worldID = int.Parse(levelData[0]);
		}
		
		// The order matters: GetScores builds its PlayerPrefs keys from worldID, so it must run
		// after the scene name is parsed.
		LayerNames.Init();
		
		InitGUI();
		
		GetComponents();

		CreatePlugins();
		
		InitSocialGaming();
		InitStorekit();
		
		GetScores();
	}
	
	public virtual void InitGUI () 
	{
		// Each panel is looked up only if no reference was assigned in the Inspector, and then
		// hidden so that only the in-game GUI shows at start.
		if (!inGameGUI)
			inGameGUI = GameObject.Find("InGameGUI");
		
		if (!pauseMsg)
			pauseMsg = GameObject.Find("Pause");
			
		if (!winMsg)
			winMsg = GameObject.Find("LevelCompleted");
			
		if (!loseMsg)
			loseMsg = GameObject.Find("LevelFailed");
			
		if (!help)
			help = GameObject.Find("HelpGUI");
			
		if (!worldCompleted)
			worldCompleted = GameObject.Find("WorldCompleted");
			
		if (pauseMsg)
			pauseMsg.SetActiveRecursively(false);
		
		if (winMsg)
			winMsg.SetActiveRecursively(false);
		
		if (loseMsg)
			loseMsg.SetActiveRecursively(false);
		
		if (help)
			help.SetActiveRecursively(false);
		
		if (worldCompleted)
			worldCompleted.SetActiveRecursively(false);
	}
	
	public virtual void GetComponents()
	{
		// Camera.main must exist here; the other controllers are taken only from objects that are
		// present in the scene, and stay unchanged otherwise.
		cameraController = (CameraController)Camera.main.GetComponent(typeof(CameraController));
		tutorialController = (TutorialController)GetComponent(typeof(TutorialController));
		
		GameObject menuControllerGameObject = GameObject.Find("MainMenuController");
		if(menuControllerGameObject != null)
			mainController = (MainMenuController)menuControllerGameObject.GetComponent(typeof(MainMenuController));
		
		GameObject sceneObject = GameObject.Find("Launcher");
		if(sceneObject != null)
			slingshotController = (SlingshotController)sceneObject.GetComponent(typeof(SlingshotController));
		
		sceneObject = GameObject.Find("AudioManager");	
		if(sceneObject != null)
		{
			audioController = (AudioController)sceneObject.GetComponent(typeof(AudioController));
			soundBank = (SoundBank)sceneObject.GetComponent(typeof(SoundBank));
		}
	}
	
	public virtual void CreatePlugins()
	{
		// The plugin prefab is created only when no object of that name exists yet, so returning
		// to a scene does not add a second copy.
		GameObject plugins = GameObject.Find("Plugins_Android");
		if (!plugins)
		{
			GameObject obj = (GameObject)Instantiate (pluginsAndroid, Vector3.zero, Quaternion.identity);
			// Gives the copy the prefab's name instead of Unity's "(Clone)" suffix, so the Find
			// above can match it when the prefab carries that name.
			obj.name = pluginsAndroid.name;
		}
		greeManager = GameObject.Find("Gree");
	}
	
	public virtual void InitSocialGaming()
	{
	}
	
	public virtual void InitStorekit()
	{
		// Billing is set up only from the main menu scene.
		if(Application.loadedLevelName == "MainMenu")
			IABAndroid.init(GameUtils.ANDROID_KEY);
	}
	
	public virtual void GetScores()
	{
		levelCurrentScore = 0;
		// PlayerPrefs.GetInt returns 0 for a missing key, so a level never finished starts with
		// best score, stars and captives at 0.
		levelHighScore = PlayerPrefs.GetInt(Application.loadedLevelName + "HighScore");
		worldHighScore = PlayerPrefs.GetInt("World-" + worldID + "HighScore");
		zoneHighScore = PlayerPrefs.GetInt(gameManager.zoneID + "HighScore");
		globalHighScore = PlayerPrefs.GetInt("GlobalHighScore");
		
		levelCurrentStars = 0;
		levelHighStars = PlayerPrefs.GetInt(Application.loadedLevelName + "Stars");
		worldHighStars = PlayerPrefs.GetInt("World-" + worldID + "Stars");
		zoneHighStars = PlayerPrefs.GetInt(gameManager.zoneID + "Stars");	
		
		levelCurrentCaptives = 0;
		levelHighCaptives = PlayerPrefs.GetInt(Application.loadedLevelName + "Captives");
		worldHighCaptives = PlayerPrefs.GetInt("World-" + worldID + "Captives");
		zoneHighCaptives = PlayerPrefs.GetInt(gameManager.zoneID + "Captives");
		highWorld = PlayerPrefs.GetInt("HighWorld");
	}
	
	public virtual void Update () 
	{		
		// The timer runs only in the playing or tips states, outside camera preview, and until
		// stopTimer is set; it uses scaled time, so a pause at timeScale 0 adds nothing.
		if ( gameManager.gameState == GameManager.GameStates.eSTATE_PLAYING || gameManager.gameState == GameManager.GameStates.eSTATE_TIPS )
			if ((cameraController) && cameraController.currentState != ECameraState.eSTATE_PREVIEW && !stopTimer )
				playingTimer += Time.deltaTime;
		
		// Check Audio Settings
		if (visitedLeaderboards)
		{
			// Check if song is off
			if (PlayerPrefs.HasKey("isAudioOn"))
			{
				int audioOn = PlayerPrefs.GetInt("isAudioOn");
				// Music resumes only when the stored setting is 1; a missing key or any other
				// value leaves it silent, and the flag is cleared in both cases.
				if (audioOn == 1)
				{
					// Not fadeout or noloop
					audioController.PlayMusic(soundBank.mainTheme, 0, true);
				}
			}	
			visitedLeaderboards = false;
		}
		
		if (gameManager.debugMenu)
			Time.timeScale = slowMotionFactor;
		
		// Input event
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape acts as Back: it steps back in the main menu and toggles pause in a level.
			if(Application.loadedLevelName.Equals("MainMenu"))
				mainController.GoBack();
			else
				TogglePauseGame();
		}
		else if (Input.GetKeyDown(KeyCode.Menu))
		{
			if(Application.loadedLevelName.Equals("MainMenu"))
				mainController.ActivateMainMenu();
			else
				PrepareLoadLevel("MainMenu");
		}
	}
	
	public virtual void LevelCompleted()
	{
		// Setting the finished state first blocks TogglePauseGame and stops the level timer.
		gameManager.gameState = GameManager.GameStates.eSTATE_STAGE_FINISHED;
		
		inGameGUI.SetActiveRecursively(false);
		winMsg.SetActiveRecursively(true);
		
		audioController.StopSounds();
		audioController.PlayMusic(soundBank.youWinSound, 0, false);
		
		// Scores are saved before the next level is unlocked; both read worldID and levelID, so
		// this must run in a level scene.
		UpdateScores();
		UnblockNextLevel();
	}
	
	public virtual void LevelNotCompleted()
	{
		gameManager.gameState = GameManager.GameStates.eSTATE_STAGE_FINISHED;
		
		inGameGUI.SetActiveRecursively(false);
		loseMsg.SetActiveRecursively(true);
		
		audioController.StopSounds();
		audioController.PlayMusic(soundBank.youLoseSound, 0, false);
	}
	
	public virtual void UnblockNextLevel()
	{
		// int.Parse throws on an empty levelID, so this must only run in a "world-level" scene.
		int currentLevel = int.Parse(levelID);
		// With NUM_LEVELS at 12, finishing "1-3" sets "Level_1-4_Unblocked"; finishing level 12 of
		// world 1 or 2 opens the first level of the next world instead, and any other world
		// unlocks nothing.
		if(currentLevel < GameUtils.NUM_LEVELS )
		{
			currentLevel++;
			
			PlayerPrefs.SetInt("Level_" + worldID + "-" + currentLevel.ToString() + "_Unblocked", 1);
		}
		else
		{
			if( worldID == "1" && currentLevel == GameUtils.NUM_LEVELS )
			{
				PlayerPrefs.SetInt ("Level_2-1_Unblocked",1);
			}
			else if( worldID == "2" && currentLevel == GameUtils.NUM_LEVELS )
			{
				PlayerPrefs.SetInt ("Level_3-1_Unblocked",1);
			}
		}
	}
	
	public virtual void UpdateScores()
	{
		bool someoneSaved = false;
		
		// Stars: one for finishing, one more when no object tagged "Coin" is left, and one more
		// when targetBonus holds, each capped at MAX_STARS.
		CheckTopWorld();
			
		AddStar();
		if(!CheckCoinsLeft())
			AddStar();
				
		if(targetBonus)
			AddStar();
		
		AddBonusScore();

		AddCaptives();
		
		// World, zone and global totals grow by the improvement alone; with a level best of 300, a
		// new score of 500 and a world total of 2000, the world total becomes 2200.
		if(levelCurrentScore > levelHighScore)
		{	
			PlayerPrefs.SetInt(Application.loadedLevelName + "HighScore", levelCurrentScore);
			PlayerPrefs.SetInt("World-" + worldID + "HighScore", worldHighScore + (levelCurrentScore - levelHighScore));
			PlayerPrefs.SetInt(gameManager.zoneID + "HighScore", zoneHighScore + (levelCurrentScore - levelHighScore));
			PlayerPrefs.SetInt("GlobalHighScore", globalHighScore + (levelCurrentScore - levelHighScore));
			
			// Each message to greeManager sends "total|leaderboardId", and the totals match the
			// values just saved.
			greeManager.SendMessage("UpdateScoreGree", (worldHighScore + (levelCurrentScore - levelHighScore)) + "|" + GameUtils.LEADERBOARD_WORLD + worldID);
			greeManager.SendMessage("UpdateScoreGree", (zoneHighScore + (levelCurrentScore - levelHighScore)) + "|" + GameUtils.LEADERBOARD_ZONE + gameManager.zoneID);
			greeManager.SendMessage("UpdateScoreGree", (globalHighScore + (levelCurrentScore - levelHighScore)) + "|" + GameUtils.LEADERBOARD_GENERAL );
			
			someoneSaved = true;
			// The new-high-score marker is searched for by name, so it is only found if it is
			// already active.
			if(GameObject.Find("W_NewHiScore") != null)
				GameObject.Find("W_NewHiScore").SetActiveRecursively(true);
		}
		else
		{
			if(GameObject.Find("W_NewHiScore") != null)
				GameObject.Find("W_NewHiScore").SetActiveRecursively(false);
		}
		
		if(levelCurrentStars > levelHighStars)
		{
			PlayerPrefs.SetInt(Application.loadedLevelName + "Stars", levelCurrentStars);
			PlayerPrefs.SetInt("World-" + worldID + "Stars", worldHighStars + (levelCurrentStars - levelHighStars));
			PlayerPrefs.SetInt(gameManager.zoneID + "Stars", zoneHighStars + (levelCurrentStars - levelHighStars));
			someoneSaved = true;	
		}
		
		if(levelCurrentCaptives > levelHighCaptives)
		{
			PlayerPrefs.SetInt(Application.loadedLevelName + "Captives", levelCurrentCaptives);
			PlayerPrefs.SetInt("World-" + worldID + "Captives", worldHighCaptives + (levelCurrentCaptives - levelHighCaptives));
			PlayerPrefs.SetInt(gameManager.zoneID + "Captives", zoneHighCaptives + (levelCurrentCaptives - levelHighCaptives));
			someoneSaved = true;
		}
		
		// Save if there's any score modification
		if(someoneSaved)
			PlayerPrefs.Save();
	}
	
	public virtual void CheckTopWorld()
	{
		// This parses the scene name again and uses a local worldID that hides the string field.
		string[] levelData = Application.loadedLevelName.Split('-');
		int worldID = int.Parse(levelData[0]);
		
		if(worldID > highWorld)
		{
			PlayerPrefs.SetInt("HighWorld",worldID);
		}
	}
	
	public virtual void AddScore(int points)
	{
		levelCurrentScore += points;
	}
	
	/// <summary>
	/// Runs as a coroutine: each enabled bungee that is idle or loaded adds BUNGEE_LEFT_SCORE and
	/// shows it, with half a second between awards, so points arrive over time and not in one step.
	/// </summary>
	public virtual IEnumerator AddScoreForBungeesLeft()
	{	
		GameObject[] bungees = GameObject.FindGameObjectsWithTag("Bungee");
		
		if(bungees.Length > 0)
		{
			foreach(GameObject bungee in bungees)
			{
				BungeeController bungeeController = (BungeeController)bungee.GetComponent(typeof(BungeeController)); 
				if(bungeeController.enabled && (bungeeController.currentState == EBungeeState.eSTATE_IDLE || bungeeController.currentState == EBungeeState.eSTATE_LOADED))
				{
					AddScore(GameUtils.BUNGEE_LEFT_SCORE);
					bungeeController.ShowScore(GameUtils.BUNGEE_LEFT_SCORE);
				
					yield return new WaitForSeconds(0.5f);
				}
			}
		}
	}
	
	/// <summary>
	/// Each object tagged "Captive" that has a CaptiveController adds CAPTIVE_RESCUED_SCORE, half a
	/// second apart.
	/// </summary>
	public virtual IEnumerator AddScoreForBungeesRescued()
	{	
		GameObject[] captives = GameObject.FindGameObjectsWithTag("Captive");
		
		if(captives.Length > 0)
		{
			foreach(GameObject captive in captives)
			{
				CaptiveController captiveController = (CaptiveController)captive.GetComponent(typeof(CaptiveController)); 
				if(captiveController)
				{
					AddScore(GameUtils.CAPTIVE_RESCUED_SCORE);
					captiveController.ShowScore(GameUtils.CAPTIVE_RESCUED_SCORE);
				
					yield return new WaitForSeconds(0.5f);
				}
			}
		}
	}
	public virtual void AddBonusScore()
	{
		// Each second of play costs 1000 points before the division by 10; if MAX_TIME_BONUS were
		// 50000, 20 seconds would give (50000 - 20000) / 10 = 3000, and a long game clamps to 0.
		bonusScore = (int) Mathf.Round( (LevelAttributes.GetInstance().MAX_TIME_BONUS - playingTimer * 1000) /10);
		bonusScore = Mathf.Clamp( bonusScore, 0, LevelAttributes.GetInstance().MAX_TIME_BONUS );
		AddScore(bonusScore);
	}
	
	public virtual void AddStar()
	{
		levelCurrentStars = Mathf.Clamp(levelCurrentStars+1, 0, GameUtils.MAX_STARS);
	}
	
	public virtual void AddCaptives()
	{
		// The clamp to MAX_CAPTIVES sets the count to MAX_CAPTIVES whenever it starts at zero or
		// above.
		levelCurrentCaptives = Mathf.Clamp(levelCurrentCaptives+GameUtils.MAX_CAPTIVES, 0, GameUtils.MAX_CAPTIVES);
	}
	
	public static bool CheckCoinsLeft()
	{
		GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
		return coins.Length > 0;
	}
	
	public static bool CheckBungeesLeft()
	{
		GameObject[] bungees = GameObject.FindGameObjectsWithTag("Bungee");
		
		if(bungees.Length > 0)
		{
			foreach(GameObject bungee in bungees)
			{
				BungeeController bungeeController = (BungeeController)bungee.GetComponent(typeof(BungeeController)); 
				// A bungee counts as left while it is in any state except dead, flying ones
				// included.
				if(bungeeController.currentState != EBungeeState.eSTATE_DEAD)
					return true;
			}
		}
		return false;
	}
	
	public static bool CheckIdleBungeesLeft()
	{
		GameObject[] bungees = GameObject.FindGameObjectsWithTag("Bungee");
		
		if(bungees.Length > 0)
		{
			foreach(GameObject bungee in bungees)
			{
				BungeeController bungeeController = (BungeeController)bungee.GetComponent(typeof(BungeeController)); 
				// Unlike CheckBungeesLeft, only idle bungees count, meaning ones that can still be
				// picked for a shot.
				if(bungeeController.currentState == EBungeeState.eSTATE_IDLE)
					return true;
			}
		}
		return false;
	}
	
	public virtual bool CheckTargetsLeft()
	{
		GameObject[] targets = GameObject.FindGameObjectsWithTag("Target");
		
		if(targets.Length > 0)
		{
			foreach(GameObject target in targets)
			{
				TargetController targetController = (TargetController)target.GetComponent(typeof(TargetController)); 
				// Targets without a TargetController are ignored; an empty scene returns false,
				// and the callers treat that as a win.
				if(targetController && !targetController.snapped)
					return true;
			}
		}
		return false;
	}
	
	public virtual void CheckLastTarget()
	{		
		if(!CheckTargetsLeft())
			stopTimer = true;
	}
	
	public virtual void TogglePauseGame()
	{
		// Pausing a second time does not resume; it leaves to the level select. Resuming goes
		// through ToggleContinueGame.
		if(gameManager.gameState == GameManager.GameStates.eSTATE_PAUSED)
		{
			SelectLevel();
		}
		else if(gameManager.gameState != GameManager.GameStates.eSTATE_TUTORIAL && 
				gameManager.gameState != GameManager.GameStates.eSTATE_STAGE_FINISHED)
		{		
			// The time scale is frozen even when no pause panel exists, though the state change
			// happens only when the panel exists.
			Time.timeScale = 0.0f;
			if (pauseMsg)
			{
				// The state before the pause is saved so that ToggleContinueGame can restore it,
				// whether that was playing or tips.
				gameManager.previousStatePause = gameManager.gameState;
				gameManager.gameState =  GameManager.GameStates.eSTATE_PAUSED;
				inGameGUI.SetActiveRecursively(false);
				pauseMsg.SetActiveRecursively(true);
				// SendMessage reaches every component on this GameObject that has a Pause method.
				gameObject.SendMessage("Pause", true);
				
				// If moving platform keep on switching yellow bungee
				gameManager.switchYellowBungee = true;
			}
		}
	}
	
	public virtual void ToggleContinueGame()
	{
		if(gameManager.gameState != GameManager.GameStates.eSTATE_TUTORIAL)
		{	
			Time.timeScale = 1.0f;
			if (pauseMsg)
			{
				// previousStatePause is set only by TogglePauseGame, so this expects a pause
				// first.
				gameManager.gameState = gameManager.previousStatePause;
				pauseMsg.SetActiveRecursively(false);
				inGameGUI.SetActiveRecursively(true);
				gameObject.SendMessage("Pause", false);
			}
		}
	}
	
	public virtual void EndFlight()
	{
		// Order of checks: a win (all targets snapped) goes first, then a loss (no living bungee),
		// then, while still flying with an idle bungee, a return to bungee selection.
		if(!CheckTargetsLeft())
		{
			cameraController.SetLevelFinishedCamera(!CheckTargetsLeft());
			// The win sequence is delayed as a coroutine, and the level itself ends later through
			// EndLevel.
			StartCoroutine(DestroyCell());
			
		}
		else if(!CheckBungeesLeft())
		{
			cameraController.SetLevelFinishedCamera(!CheckTargetsLeft());
		}
		else if(cameraController.currentState == ECameraState.eSTATE_FLIGHT && CheckIdleBungeesLeft())
		{
			cameraController.ToggleSelectionCamera();
			
		}
		cameraController.shouldFollowTarget = false;
	}
	
	public virtual IEnumerator DestroyCell()
	{	
		// After 2 seconds the cage blows up and the captives animate; one second later both
		// scoring coroutines start and run side by side.
		yield return new WaitForSeconds(2);
		
		GameObject cage = GameObject.Find("cage");
		if(cage != null)
		{
			audioController.PlayMusic(soundBank.cageExplosion, 0, false);
			particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_EXPLODE01_EXPLOSION, cage.transform.position, Quaternion.identity);
			GameObject.Destroy(cage);
		}
		
		GameObject[] captives = GameObject.FindGameObjectsWithTag("Captive");
		if(captives.Length > 0)
		{
			foreach(GameObject captive in captives)
			{
				CaptiveController captiveController = (CaptiveController)captive.GetComponent(typeof(CaptiveController));
				if(captiveController)
				{
					captiveController.PlayAnim();
				}
			}
		}
		
		yield return new WaitForSeconds(1);

		StartCoroutine(AddScoreForBungeesLeft());
		StartCoroutine(AddScoreForBungeesRescued());
	}
	
	public virtual void EndLevel()
	{	
		// Uses the same win-then-loss order as EndFlight; reaching the last branch means the level
		// ended while bungees and targets both remain.
		if(!CheckTargetsLeft())
		{
			LevelCompleted();
		}
		else if(!CheckBungeesLeft())
		{	
			LevelNotCompleted();
		}
		else
		{
			Debug.Log ("ERROR: Ended level with bungees left!");
		}
	}
	
	public virtual void HelpBtn()
	{
		ActivateHelpMode(true);
	}
	
	public virtual void SetZone(string currentZone)
	{
		gameManager.zoneID = currentZone;
	}
	
	public virtual void ShowGeneralLeaderboard()
	{
		visitedLeaderboards = true;
		greeManager.SendMessage("ShowLeaderboardGree", GameUtils.LEADERBOARD_GENERAL );
	}
	
	public virtual void ShowZoneLeaderboard()
	{
		visitedLeaderboards = true;
		greeManager.SendMessage("ShowLeaderboardGree", GameUtils.LEADERBOARD_ZONE + gameManager.zoneID );
	}
	
	public virtual void ShowWorldLeaderboard()
	{
		visitedLeaderboards = true;
		greeManager.SendMessage("ShowLeaderboardGree", GameUtils.LEADERBOARD_WORLD + worldID );
	}
	
	public virtual void BuyProduct(string productIdentifier)
	{
		// With the debug menu on, the product unlocks at once and no purchase is made; without
		// billing support, the failure alert is shown.
		if(gameManager.debugMenu)
			UnlockDLC(productIdentifier);
		else if(gameManager.billingSupported)
		{
			IABAndroid.purchaseProduct(productIdentifier);
		}
		else
		{
			BuyDLCFailed("No esta activo.");
		}
	}
	
	public virtual void RestoreProduct()
	{
	}
	
	public virtual void UnlockDLC(string productIdentifier)
	{
		// Stores the "Has" + productIdentifier flag that LoadNextWorld checks before it opens the
		// next world.
		PlayerPrefs.SetInt("Has" + productIdentifier, 1);
		mainController.ActivateUnblockedWorldMenu();
	}
	
	public virtual void BuyDLCFailed(string error)
	{
		// The error text is not shown; the alert always shows the fixed purchase-failed message.
		mainController.ActivateAlertMenu(GameUtils.PURCHASE_FAILED);
	}
	
	public virtual void BuyDLCCancelled(string error)
	{
		mainController.ActivateAlertMenu(GameUtils.PURCHASE_CANCELLED_ANDROID);
	}
	
	public virtual void RestoreDLCFailed()
	{
	}
	
	public virtual void RestoreDLCError()
	{
	}
	
	/// <summary>
	/// Callback that stores billing support; earlier purchases are restored only when billing
	/// works.
	/// </summary>
	public virtual void BillingSupported(bool supported)
	{
		gameManager.billingSupported = supported;
		
		if(supported)
		{
			IABAndroid.restoreTransactions();
		}
	}
	
	public virtual void PrepareLoadLevel(string levelName)
	{
		gameManager.levelToLoad = levelName;
		GameUtils.LoadLevel(true);
	}
	
	public virtual void PrepareLoadLevel(GameObject levelButton)
	{
		// The button's GameObject name is used as the scene name, for example a button named
		// "1-3"; clicks are ignored while the login menu is open.
		if(mainController.currentState != EMenuState.eSTATE_GREE_LOGIN)
		{
			gameManager.levelToLoad = levelButton.name;
			GameUtils.LoadLevel(true);
		}
	}
	
	public virtual void RestartLevel()
	{
		if(gameManager.gameState != GameManager.GameStates.eSTATE_TUTORIAL)
			PrepareLoadLevel(Application.loadedLevelName);
	}
	
	public virtual void LoadNextLevel()
	{
		// Past the last level, for example 13 with NUM_LEVELS at 12, the win panel gives way to
		// the world-completed panel and no scene is loaded.
		int levelID = int.Parse(this.levelID);
		levelID++;
		if(levelID <= GameUtils.NUM_LEVELS)
		{
			PrepareLoadLevel(worldID + "-" + levelID.ToString());
		}
		else
		{
			winMsg.SetActiveRecursively(false);
			worldCompleted.SetActiveRecursively(true);
		}
	}
	
	public virtual void LoadNextWorld()
	{
		int worldID = int.Parse(this.worldID);
		worldID++;
		// The GameManager gets the new world number before the bounds check, so after the last
		// world it holds NUM_WORLDS + 1.
		gameManager.worldID = worldID;
		if(worldID <= GameUtils.NUM_WORLDS)
		{	
			// The next world loads straight away only if the purchase flag is set to 1; otherwise
			// the player goes back to the menu.
			if(PlayerPrefs.GetInt("Has" + GameUtils.PRODUCT_IDENTIFIERS) == 1)
			{
				PrepareLoadLevel(worldID + "-1");
			}
			else
			{
				SelectLevel();
			}
		}
		else
		{
			// Going past the last world asks the menu to show the credits.
			gameManager.showCredits = true;
			SelectLevel();
		}
	}
	
	public virtual void SelectLevel()
	{
		ClearIngameMenu();
		
		// The flag tells the main menu that the player came back from a level; the GUI is
		// destroyed first so it is gone before the scene changes.
		gameManager.backFromGame = true;
		PrepareLoadLevel("MainMenu");
	}
	
	public virtual void ClearIngameMenu()
	{
		if(inGameGUI)
			Destroy(inGameGUI);
		if(pauseMsg)
			Destroy(pauseMsg);
		if(winMsg)
			Destroy(winMsg);
		if(loseMsg)
			Destroy(loseMsg);
		if(worldCompleted)
			Destroy(worldCompleted);
	}
	
	public virtual void ActivateTutorialMode( bool active )
	{
		if(active)
		{
			gameManager.gameState = GameManager.GameStates.eSTATE_TUTORIAL;
			// The controllers are fetched again here and do not rely on GetComponents having run.
			tutorialController = (TutorialController)GetComponent(typeof(TutorialController));
			tutorialController.NextStep();
			cameraController = (CameraController)Camera.main.GetComponent(typeof(CameraController));
			
			cameraController.currentState = ECameraState.eSTATE_TUTORIAL;
			
			tutorialGUI.SetActiveRecursively(true);
		}
		else
		{
			gameManager.gameState = GameManager.GameStates.eSTATE_PLAYING;
			cameraController = (CameraController)Camera.main.GetComponent(typeof(CameraController));
			
			tutorialGUI.SetActiveRecursively(false);
		}
	}
	
	public virtual void GameDirector_BungeeSelectionEnter()
	{
		cameraController.currentState = ECameraState.eSTATE_PREVIEW;
	}
	
	public virtual void ActivateHelpMode( bool active )
	{
		if(active)
		{
			// Help runs with time at normal speed so it can animate; closing it returns to the
			// paused state with time frozen again, not to the state saved when pausing.
			Time.timeScale = 1.0f;
			gameManager.gameState = GameManager.GameStates.eSTATE_TUTORIAL;
			pauseMsg.SetActiveRecursively(false);
			help.SetActiveRecursively(true);
			tutorialController.SendMessage("InitializeHelp");
			tutorialGUI.SetActiveRecursively(true);
		}
		else
		{
			Time.timeScale = 0.0f;
			gameManager.gameState = GameManager.GameStates.eSTATE_PAUSED;
			pauseMsg.SetActiveRecursively(true);
			help.SetActiveRecursively(false);
			tutorialGUI.SetActiveRecursively(false);
		}
	}
	
	public virtual float GetPlayingTime()
	{
		return playingTimer;
	}
	
	public virtual int GetBonusScore()
	{
		return bonusScore;
	}
	
	public virtual int GetWorldHighscore(int world)
	{
		int worldHighscore = 0;
		// Adds up the per-level best scores "world-1" through "world-NUM_LEVELS" and does not read
		// the stored "World-" total.
		for(int i = 1; i <= GameUtils.NUM_LEVELS ; ++i )
		{
			string levelName = world + "-" + i;
			worldHighscore += PlayerPrefs.GetInt(levelName + "HighScore");	
		}
		return worldHighscore;
	}
	
	public virtual void GetWorldStars(int world)
	{
		
	}
	
	public virtual void GetWorldBungeesRescued(int world)
	{
		
	}
	
	public virtual int GetLevelHighscore(int world, int level)
	{
		string levelName = world + "-" + level;
		return PlayerPrefs.GetInt(levelName + "HighScore");
	}
	
	public virtual int GetLevelStars()
	{
		return levelCurrentStars;
	}
	
	public virtual void GetLevelBungeesRescued(int world, int level)
	{
		
	}
	
	public virtual void ToggleAudio()
	{
		if(audioController)
			audioController.ToggleAudio();
	}
	
	public virtual void GoWeb()
	{
		Application.OpenURL(GameUtils.BUNGEE_WEBSITE);
	}
	
	//INPUTS
	public virtual void OnTap()
	{
		SlingshotController sController = null;
		GameObject launcher = GameObject.Find("Launcher");
		if (launcher != null)
		{
			sController = (SlingshotController)launcher.GetComponent(typeof(SlingshotController));
		}
		GameObject[] bungees = GameObject.FindGameObjectsWithTag("Bungee");
		if(bungees.Length > 0)
		{
			foreach(GameObject bungee in bungees)
			{					
				// Only the bungee shot last gets the tap, and only while flying; RequireReceiver
				// makes Unity log an error if it has no OnTap method.
				if(bungee == sController.lastBungeeShot)
				{
					BungeeController bungeeController = (BungeeController)bungee.GetComponent(typeof(BungeeController)); 
					if(bungeeController.currentState == EBungeeState.eSTATE_FLYING)
					{	
						bungee.SendMessage("OnTap",SendMessageOptions.RequireReceiver);
					}
				}
			}
		}
	}
	
	public virtual void OnFingerBegan()
	{
	}
	
	public virtual void OnFingerEnded()
	{	
		// Ending a touch releases the slingshot, when there is one.
		if(slingshotController)
			slingshotController.InputReleased();
	}
	
	public virtual void OnFingerCanceled()
	{	
	}
	
	public virtual void OnTip()
	{	
		tutorialGUI.SetActiveRecursively(false);
		// Moving from tutorial to tips restarts the level timer, because Update counts time in the
		// tips state.
		if(gameManager.gameState == GameManager.GameStates.eSTATE_TUTORIAL)
		{
			gameManager.gameState = GameManager.GameStates.eSTATE_TIPS;
		}
	}
	
	public virtual void OnDrawGizmos()
	{
		// Editor-only icon that marks where the director is in the scene view.
		Gizmos.DrawIcon( transform.position, "director.png" );
	}
	
	//DEBUG METHODS
	public virtual void LevelCompletedDebug()
	{
		// The bonus coroutines start at once here, with no cage sequence, so their points come in
		// after the scores below are saved.
		StartCoroutine(AddScoreForBungeesLeft());
		StartCoroutine(AddScoreForBungeesRescued());
		
		inGameGUI.SetActiveRecursively(false);
		winMsg.SetActiveRecursively(true);
		
		audioController.StopSounds();
		audioController.PlayMusic(soundBank.youWinSound, 0, false);
		
		UpdateScoresDebug();
		UnblockNextLevel();
	}
	
	/// <summary>
	/// Same as UpdateScores, except that all three stars are given without checking coins or
	/// targetBonus.
	/// </summary>
	public virtual void UpdateScoresDebug()
	{
		bool someoneSaved = false;
		
		CheckTopWorld();
			
		AddStar();
		AddStar();
		
		AddStar();
				
		AddBonusScore();

		AddCaptives();
		
		if(levelCurrentScore > levelHighScore)
		{
			PlayerPrefs.SetInt(Application.loadedLevelName + "HighScore", levelCurrentScore);
			PlayerPrefs.SetInt("World-" + worldID + "HighScore", worldHighScore + (levelCurrentScore - levelHighScore));
			PlayerPrefs.SetInt(gameManager.zoneID + "HighScore", zoneHighScore + (levelCurrentScore - levelHighScore));
			PlayerPrefs.SetInt("GlobalHighScore", globalHighScore + (levelCurrentScore - levelHighScore));			
			
			greeManager.SendMessage("UpdateScoreGree", (worldHighScore + (levelCurrentScore - levelHighScore)) + "|" + GameUtils.LEADERBOARD_WORLD + worldID);
			greeManager.SendMessage("UpdateScoreGree", (zoneHighScore + (levelCurrentScore - levelHighScore)) + "|" + GameUtils.LEADERBOARD_ZONE + gameManager.zoneID);
			greeManager.SendMessage("UpdateScoreGree", (globalHighScore + (levelCurrentScore - levelHighScore)) + "|" + GameUtils.LEADERBOARD_GENERAL );
			
			someoneSaved = true;
			
			if(GameObject.Find("W_NewHiScore") != null)
				GameObject.Find("W_NewHiScore").SetActiveRecursively(true);
		}
		else
		{
			if(GameObject.Find("W_NewHiScore") != null)
				GameObject.Find("W_NewHiScore").SetActiveRecursively(false);
		}
		
		if(levelCurrentStars > levelHighStars)
		{
			PlayerPrefs.SetInt(Application.loadedLevelName + "Stars", levelCurrentStars);
			PlayerPrefs.SetInt("World-" + worldID + "Stars", worldHighStars + (levelCurrentStars - levelHighStars));
			PlayerPrefs.SetInt(gameManager.zoneID + "Stars", zoneHighStars + (levelCurrentStars - levelHighStars));
			
			someoneSaved = true;	
		}
		
		if(levelCurrentCaptives > levelHighCaptives)
		{
			PlayerPrefs.SetInt(Application.loadedLevelName + "Captives", levelCurrentCaptives);
			PlayerPrefs.SetInt("World-" + worldID + "Captives", worldHighCaptives + (levelCurrentCaptives - levelHighCaptives));
			PlayerPrefs.SetInt(gameManager.zoneID + "Captives", zoneHighCaptives + (levelCurrentCaptives - levelHighCaptives));
			someoneSaved = true;
		}
		
		// Save if there's any score modification
		if(someoneSaved)
			PlayerPrefs.Save();
	}
}
