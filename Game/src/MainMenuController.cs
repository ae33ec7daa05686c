/*
 * Drives the main menu as a state machine over EMenuState. Each Activate method switches
 * currentState, turns on one set of screens, sliders and drag colliders, and turns the rest off. A
 * guard makes a call in the current state do nothing. Start uses the stored purchase flag to pick
 * the blocked or unblocked level widgets, restores the world or credits view when GameManager says
 * the player came back from a level, and then checks the GREE login. The chosen world flows from
 * PlayerPrefs or GameManager.worldID into currentWorld, which SetLevelGroup and MoveToCurrentWorld
 * use to highlight the world button and scroll the level camera. Purchases, restores and
 * leaderboards are handed to GameDirector and its greeManager.
 */
using UnityEngine;
using System;

[ AddComponentMenu("BungeesRescue/Menu/Main Menu Controller") ]
[System.Serializable]
public class MainMenuController : MonoBehaviour {

	/// <summary>
	/// Because this starts at the main menu state, a first ActivateMainMenu call finds the state
	/// already set, and its guard leaves the screens as the scene has them.
	/// </summary>
	public EMenuState currentState = EMenuState.eSTATE_MAIN_MENU;
	/// <summary>
	/// Written by ActivateGreeLogin so that DeactivateGreeLogin can return to the screen that was
	/// showing before the login prompt.
	/// </summary>
	public EMenuState previousState;
	public EWorld currentWorld = EWorld.eWORLD_01;

	private GameManager gameManager;
	private GameDirector gameDirector;

	//Menu screens GameObject's
	public GameObject mainMenuScreen;
	public GameObject connectingScreen;
	public GameObject loadingScreen;
	public GameObject tipScreen;
	public GameObject alertScreen;
	public GameObject creditsScreen;
	public GameObject creditsScroll;
	public GameObject backgroundScreen;
	public GameObject tipButton;
	public GameObject backButton;
	public UILabel alertScreenText;
	
	//Sound options
	public GameObject soundOnButton;
	public GameObject soundOffButton;
	public GameObject soundButton;
	public GameObject infoButton;
	public GameObject leaderboardUnblockButton;
	public GameObject leaderboardBlockButton;

    public GameObject quitAndroid;
	
	 public GameObject greeLogin;
	
	//Zone menu comps
	public GameObject sliderZones;
	
	//Level menu comps - JungleFlicks
	public GameObject sliderJungleFlicksBlocked;
	public GameObject sliderJungleFlicksUnblocked;	
	/// <summary>
	/// Assigned by CheckDLC from the blocked or unblocked variant. The Activate methods dereference
	/// it, so CheckDLC must run before any of them.
	/// </summary>
	private GameObject sliderJungleFlicks;
	
	public GameObject dragColliderZones;
	
	//Level menu comps		
	public GameObject dragColliderLevelsBlocked;
	public GameObject dragColliderLevelsUnblocked;
	/// <summary>
	/// Assigned by CheckDLC like sliderJungleFlicks, and needed by the Activate methods for the
	/// same reason.
	/// </summary>
	private GameObject dragColliderLevels;
	
    //World selection menu
	public UISprite levelGroupBlocked1;
	public UISprite levelGroupBlocked2;
	
	public UISprite levelGroupUnblocked1;
	public UISprite levelGroupUnblocked2;
	public UISprite levelGroupUnblocked3;
	
	//To show unblocked worlds
	public UIDraggableCamera levelsScrollBlocked;
	public UIDraggableCamera levelsScrollUnblocked;	
	
	/// <summary>
	/// The order matters. CheckDLC picks the widgets that the Activate methods use.
	/// CheckBackFromGame then sets the screen, and only after that does the GREE check run, so the
	/// login prompt records that screen as previousState.
	/// </summary>
	public virtual void Start () {
		//Get the GameManager instance
		this.gameManager = GameManager.GetInstance();
		
		//Initialize the game director
		this.gameDirector = (GameDirector)GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));

		//Check if the player has unblocked the worlds
		this.CheckDLC();
		
		// Any object named RestoreDLC still in the scene is destroyed once the widgets have been
		// chosen.
		var restoreObject = GameObject.Find("RestoreDLC");	
		
		if(restoreObject) {
			Destroy(restoreObject);
		}

		//Check if is coming from game
		this.CheckBackFromGame();	

		//Check log with GREE
		this.CheckInitialLoginGree();		

	}	
	
	/// <summary>
	/// Levels count as unblocked only when the key "Has" plus GameUtils.PRODUCT_IDENTIFIERS holds
	/// 1. A missing key reads as 0 and selects the blocked variants.
	/// </summary>
	public virtual void CheckDLC () {
		//Check if levels are unblocked
		if(PlayerPrefs.GetInt("Has" + GameUtils.PRODUCT_IDENTIFIERS) == 1) {	
			this.sliderJungleFlicks = this.sliderJungleFlicksUnblocked;
			this.dragColliderLevels = this.dragColliderLevelsUnblocked;
		} else	{
			this.sliderJungleFlicks = this.sliderJungleFlicksBlocked;
			this.dragColliderLevels = this.dragColliderLevelsBlocked;
		}
	}	
	
	/// <summary>
	/// A stored LoggedInGree of 1 starts GREE straight away. Otherwise CheckLoginGree repeats that
	/// check and may show the login prompt.
	/// </summary>
	public virtual void CheckInitialLoginGree () {
		if(PlayerPrefs.GetInt("LoggedInGree") == 1) {
			this.gameDirector.greeManager.SendMessage("StartGree");
		}else {
			this.CheckLoginGree();
		}		
	}
	
	public virtual void CheckLoginGree () {
		if(PlayerPrefs.GetInt("LoggedInGree") == 1) {
			this.gameDirector.greeManager.SendMessage("StartGree");
		}else {
			// The prompt appears only in the MainMenu scene with a reachable network. In any other
			// case nothing changes, and GREE is not started.
			if(Application.loadedLevelName.Equals("MainMenu") && Application.internetReachability != NetworkReachability.NotReachable)
				this.ActivateGreeLogin();
		}
	}	
	
	/// <summary>
	/// In the back-from-game branch, CheckCurrentWorld runs while backFromGame is still true, so it
	/// keeps GameManager's worldID. Both flags are cleared afterwards, so a later call takes the
	/// fresh-start path.
	/// </summary>
	public virtual void CheckBackFromGame () {
		if(gameManager.backFromGame) {
			if(gameManager.showCredits){
				this.ActivateCreditsMenu();
			}else {
				this.CheckCurrentWorld();
				this.ActivateWorldMenu();		
			}
			gameManager.showCredits = false;
			gameManager.backFromGame = false;
		} else {
			// On a fresh start backFromGame is false, so CheckCurrentWorld loads the world from
			// PlayerPrefs.
			this.CheckCurrentWorld();
			this.ActivateMainMenu();
		}		
	}	

	//Check the current world
	public virtual void CheckCurrentWorld () {
		// The world is read from HighWorld only on a fresh start. A missing key gives 0, which
		// maps to world 1. Returning from a level keeps gameManager.worldID as it is.
		if(!gameManager.backFromGame){
			var worldSelected = PlayerPrefs.GetInt("HighWorld");
			
			if(worldSelected == 0)
				gameManager.worldID = 1;
			else
				gameManager.worldID = worldSelected;			
		}
		
		var worldID = gameManager.worldID;
		
		// IDs other than 1 to 3 leave currentWorld unchanged. For example, worldID 4 with
		// currentWorld at eWORLD_01 goes through SetCurrentWorld to SetWorld01, which resets
		// worldID to 1.
		if(worldID == 1)
			currentWorld = EWorld.eWORLD_01;
		else if(worldID == 2)
			currentWorld = EWorld.eWORLD_02;
		else if(worldID == 3)
			currentWorld = EWorld.eWORLD_03;					
		
		this.SetCurrentWorld();
	}
	
	/// <summary>
	/// Maps each screen to its parent, and opens the quit prompt from the main menu. States without
	/// a case, such as loading, tip, quit and GREE login, leave the screen unchanged.
	/// </summary>
	public virtual void GoBack () {
		switch(currentState) {
			case EMenuState.eSTATE_MAIN_MENU:
				this.ActivateQuitAndroid();
				break;
			case EMenuState.eSTATE_ZONE_SELECTION:
				this.ActivateMainMenu();					
				break;
			case EMenuState.eSTATE_WORLD_SELECTION:
				this.ActivateZoneMenu();
				break;		
			case EMenuState.eSTATE_WORLD_PURCHASE:
				this.ActivateZoneMenu();
				break;					
			case EMenuState.eSTATE_INFO:
				this.ActivateMainMenu();				
				break;					
			case EMenuState.eSTATE_CREDITS_MENU:
				this.ActivateMainMenu();
				break;
		}
	}	
	
	public virtual void GoWeb () {
		Application.OpenURL(GameUtils.BUNGEE_WEBSITE);
    }	
	
	//Go world from zone selection menu
	public virtual void GoWorld (GameObject caller) {
		var nameParts = caller.name.Split('_');
	
		gameManager.zoneID = nameParts[1];		
	
		this.ActivateWorldMenu();
	}
	
	/// <summary>
	/// The product identifier is the caller's name in lower case. ActivateConnectingMenu puts the
	/// menu in eSTATE_LOADING, one of the states from which ActivateUnblockedWorldMenu redraws the
	/// world screen.
	/// </summary>
	public virtual void GoPurchase (GameObject caller) {	
		var productIdentifier = caller.name.ToLower();
		
		//Remove has key, in case of wrong purchase
		PlayerPrefs.DeleteKey("Has" + productIdentifier);			

		this.ActivateConnectingMenu();
		this.gameDirector.BuyProduct(productIdentifier);		
	}
	
	/// <summary>
	/// Shows the connecting screen, which uses eSTATE_LOADING, before passing the restore request
	/// to GameDirector.
	/// </summary>
	public virtual void RestorePurchase () {
		this.ActivateConnectingMenu();
		gameDirector.RestoreProduct();
	}
	
	//Check leaderboard for a zone
	public virtual void GoLeaderboardZone () {
		gameDirector.visitedLeaderboards = true;

		this.gameDirector.greeManager.SendMessage("ShowLeaderboardGree", GameUtils.LEADERBOARD_ZONE + "JungleFlicks");
	}	
	
	//Check leaderboard for a world
	public virtual void GoLeaderboardWorld () {
		gameDirector.visitedLeaderboards = true;
		
		// The world board name appends the numeric worldID. For example, world 2 gives
		// LEADERBOARD_WORLD followed by "2".
		this.gameDirector.greeManager.SendMessage("ShowLeaderboardGree", GameUtils.LEADERBOARD_WORLD + gameManager.worldID);
	}	
	
	/// <summary>
	/// The prompt is hidden first, which returns the menu to previousState, and GREE is started
	/// after that.
	/// </summary>
	public virtual void GoLoginGree () {
		DeactivateGreeLogin();
		gameDirector.greeManager.SendMessage("StartGree");
	}	
	
	public virtual void CancelLoginGree () {
		this.DeactivateGreeLogin();
	}		
	
	public virtual void ShowTip () {
		this.ActivateTipMenu();
	}	
	
	/// <summary>
	/// The tip button shows only on world selection, when the product flag is 1 and
	/// Level_1-18_Unblocked is not 1. Every other case hides it.
	/// </summary>
	public virtual void CheckTipButton () {
		if(currentState == EMenuState.eSTATE_WORLD_SELECTION && PlayerPrefs.GetInt("Has" + GameUtils.PRODUCT_IDENTIFIERS) == 1 && PlayerPrefs.GetInt("Level_1-18_Unblocked") != 1)
			tipButton.SetActiveRecursively(true);
		else
			tipButton.SetActiveRecursively(false);
	}	
	
	/// <summary>
	/// The first else belongs to the inner flag check and the second to the state check. On world
	/// selection exactly one leaderboard button shows, chosen by the flag. Everywhere else both are
	/// hidden.
	/// </summary>
	public virtual void CheckLeaderboardButton () {
		if(currentState == EMenuState.eSTATE_WORLD_SELECTION)
			if(PlayerPrefs.GetInt("Has" + GameUtils.PRODUCT_IDENTIFIERS) == 1){
                leaderboardUnblockButton.SetActiveRecursively(true);
				leaderboardBlockButton.SetActiveRecursively(false);
            }else {
                leaderboardUnblockButton.SetActiveRecursively(false);
                leaderboardBlockButton.SetActiveRecursively(true);
			}
		else {
            leaderboardUnblockButton.SetActiveRecursively(false);
            leaderboardBlockButton.SetActiveRecursively(false);
        }
	}	
	
	/// <summary>
	/// Each button's scale and colour tweens are reset and played backwards with Play(false), and
	/// the credits scroll is reset and played forwards. The credits state is entered last.
	/// </summary>
	public virtual void GoCredits () {	
		var tweenInfoScale = (TweenScale)infoButton.GetComponent(typeof(TweenScale));
		tweenInfoScale.Reset();
		tweenInfoScale.Play(false);
		
		var tweenInfoColor = (TweenColor)infoButton.GetComponent(typeof(TweenColor));
		tweenInfoColor.Reset();
		tweenInfoColor.Play(false);		
		
		var tweenSoundOnScale = (TweenScale)soundOnButton.GetComponent(typeof(TweenScale));
		tweenSoundOnScale.Reset();
		tweenSoundOnScale.Play(false);
		
		var tweenSoundOnColor = (TweenColor)soundOnButton.GetComponent(typeof(TweenColor));
		tweenSoundOnColor.Reset();
		tweenSoundOnColor.Play(false);		
        
		var tweenSoundOffScale = (TweenScale)soundOffButton.GetComponent(typeof(TweenScale));
		tweenSoundOffScale.Reset();
		tweenSoundOffScale.Play(false);
		
		var tweenSoundOffColor = (TweenColor)soundOffButton.GetComponent(typeof(TweenColor));
		tweenSoundOffColor.Reset();
		tweenSoundOffColor.Play(false);		
        
		var tweenSoundScale = (TweenScale)soundButton.GetComponent(typeof(TweenScale));
		tweenSoundScale.Reset();
		tweenSoundScale.Play(false);		
		
		var tweenMenu = (TweenPosition)creditsScroll.GetComponent(typeof(TweenPosition));
		tweenMenu.Reset();
		tweenMenu.Play(true);

		this.ActivateCreditsMenu();
	}

	//Quit the game
	public virtual void DoQuitApplication() {
		//Unload Resources
		GameUtils.CleanScene();		
	
		// Kill ends the process here, so the lines after it never run, nor the engine's save on
		// quit: the preferences are saved first.
		PlayerPrefs.Save();
		System.Diagnostics.Process.GetCurrentProcess().Kill();
		Application.runInBackground = false;
		Application.Quit();
    }
	
	//Cancel quit
	public virtual void CancelQuitApplication () {
		quitAndroid.SetActiveRecursively(false);
		this.ActivateMainMenu();
	}	
	
	/// <summary>
	/// Routing through the SetWorld methods rewrites gameManager.worldID from currentWorld and
	/// redraws the world buttons.
	/// </summary>
	public virtual void SetCurrentWorld () {
		switch(currentWorld) {
			case EWorld.eWORLD_01:
				this.SetWorld01();
				break;		
			case EWorld.eWORLD_02:
				this.SetWorld02();
				break;		
			case EWorld.eWORLD_03:
				this.SetWorld03();
				break;
		}			
	}
	
	/// <summary>
	/// Each SetWorld method keeps the 1-based gameManager.worldID and currentWorld in step before
	/// redrawing the world buttons.
	/// </summary>
	public virtual void SetWorld01 () {
		gameManager.worldID = 1;
		currentWorld = EWorld.eWORLD_01;
		
		this.SetLevelGroup();
	}
	
	public virtual void SetWorld02 () {
		gameManager.worldID = 2;
		currentWorld = EWorld.eWORLD_02;		
		
		this.SetLevelGroup();
	}
	
	public virtual void SetWorld03 () {
		gameManager.worldID = 3;
		currentWorld = EWorld.eWORLD_03;		
		
		this.SetLevelGroup();		
	}
	
	/// <summary>
	/// The selected world's button gets the On sprite and the larger 58×63 scale, and the others
	/// get Off and 46×50. The blocked layout has only two buttons, so eWORLD_03 changes nothing
	/// there.
	/// </summary>
	public virtual void SetLevelGroup () {
		//If levels are unblocked
		if(PlayerPrefs.GetInt("Has" + GameUtils.PRODUCT_IDENTIFIERS) == 1) {	
			if(currentWorld == EWorld.eWORLD_01){
				levelGroupUnblocked1.spriteName = "Btn_WorldSelectOn";				
				levelGroupUnblocked2.spriteName = "Btn_WorldSelectOff";
				levelGroupUnblocked3.spriteName = "Btn_WorldSelectOff";								
				
				levelGroupUnblocked1.gameObject.transform.localScale = new Vector3(58, 63, 1);
				levelGroupUnblocked2.gameObject.transform.localScale = new Vector3(46, 50, 1);
				levelGroupUnblocked3.gameObject.transform.localScale = new Vector3(46, 50, 1);				
			}else if(currentWorld == EWorld.eWORLD_02){
				levelGroupUnblocked1.spriteName = "Btn_WorldSelectOff";				
				levelGroupUnblocked2.spriteName = "Btn_WorldSelectOn";
				levelGroupUnblocked3.spriteName = "Btn_WorldSelectOff";								

				levelGroupUnblocked1.gameObject.transform.localScale = new Vector3(46, 50, 1);
				levelGroupUnblocked2.gameObject.transform.localScale = new Vector3(58, 63, 1);
				levelGroupUnblocked3.gameObject.transform.localScale = new Vector3(46, 50, 1);							
			}else if(currentWorld == EWorld.eWORLD_03){
				levelGroupUnblocked1.spriteName = "Btn_WorldSelectOff";				
				levelGroupUnblocked2.spriteName = "Btn_WorldSelectOff";
				levelGroupUnblocked3.spriteName = "Btn_WorldSelectOn";								
				
				levelGroupUnblocked1.gameObject.transform.localScale = new Vector3(46, 50, 1);
				levelGroupUnblocked2.gameObject.transform.localScale = new Vector3(46, 50, 1);
				levelGroupUnblocked3.gameObject.transform.localScale = new Vector3(58, 63, 1);															
			}
		}else{
			if(currentWorld == EWorld.eWORLD_01){
				levelGroupBlocked1.spriteName = "Btn_WorldSelectOn";				
				levelGroupBlocked2.spriteName = "Btn_WorldSelectOff";
				
				levelGroupBlocked1.gameObject.transform.localScale = new Vector3(58, 63, 1);
				levelGroupBlocked2.gameObject.transform.localScale = new Vector3(46, 50, 1);				
			}else if(currentWorld == EWorld.eWORLD_02){
				levelGroupBlocked1.spriteName = "Btn_WorldSelectOff";				
				levelGroupBlocked2.spriteName = "Btn_WorldSelectOn";				

				levelGroupBlocked1.gameObject.transform.localScale = new Vector3(46, 50, 1);
				levelGroupBlocked2.gameObject.transform.localScale = new Vector3(58, 63, 1);							
			}			
		}		

	}	
	
	/// <summary>
	/// Converts currentWorld to a 0-based waypoint index, so eWORLD_02 gives 1. It then moves the
	/// scroll camera to that waypoint's x, keeps its y and z, and sets LastWorld and the background
	/// to the same index.
	/// </summary>
	public virtual void MoveToCurrentWorld () {
		var worldID = 0;
		
		//Waypoints index start from 0 so when first world is selected = 0 + 1
		switch(currentWorld) {
			case EWorld.eWORLD_01:
				worldID = 0;
				break;		
			case EWorld.eWORLD_02:
				worldID = 1;				
				break;		
			case EWorld.eWORLD_03:
				worldID = 2;
				break;
		}		

		// Which scroll camera moves follows the same product flag that CheckDLC reads.
		if(PlayerPrefs.GetInt("Has" + GameUtils.PRODUCT_IDENTIFIERS) == 1) {
			levelsScrollUnblocked.LastWorld = worldID;		
			levelsScrollUnblocked.gameObject.transform.position = new Vector3 (levelsScrollUnblocked.waypoints[worldID].position.x, levelsScrollUnblocked.gameObject.transform.position.y, levelsScrollUnblocked.gameObject.transform.position.z);
									
			levelsScrollUnblocked.SetBg(worldID);				
		
		} else {
			levelsScrollBlocked.LastWorld = worldID;
			
			// In the blocked layout, waypoint 1 gets an extra 0.4 on x.
			if (worldID == 1)
				levelsScrollBlocked.gameObject.transform.position = new Vector3 (levelsScrollBlocked.waypoints[worldID].position.x + 0.4f, levelsScrollBlocked.gameObject.transform.position.y, levelsScrollBlocked.gameObject.transform.position.z);
			else
				levelsScrollBlocked.gameObject.transform.position = new Vector3 (levelsScrollBlocked.waypoints[worldID].position.x, levelsScrollBlocked.gameObject.transform.position.y, levelsScrollBlocked.gameObject.transform.position.z);
				
			levelsScrollBlocked.SetBg(worldID);				
		
		}		
	}	

#region Change menu state

	/// <summary>
	/// Each Activate method sets every shared screen explicitly except quitAndroid, so the result
	/// does not depend on which screen was showing before.
	/// </summary>
	public virtual void ActivateMainMenu() {
		if(currentState != EMenuState.eSTATE_MAIN_MENU) {
			currentState = EMenuState.eSTATE_MAIN_MENU;
			mainMenuScreen.SetActiveRecursively(true);
			creditsScreen.SetActiveRecursively(false);
			backgroundScreen.SetActiveRecursively(true);
			connectingScreen.SetActiveRecursively(false);
			loadingScreen.SetActiveRecursively(false);
			tipScreen.SetActiveRecursively(false);
			alertScreen.SetActiveRecursively(false);
			dragColliderZones.SetActiveRecursively(false);
			dragColliderLevels.SetActiveRecursively(false);
			sliderZones.SetActiveRecursively(false);
			sliderJungleFlicks.SetActiveRecursively(false);
			backButton.SetActiveRecursively(false);
			this.CheckLeaderboardButton();
			this.CheckTipButton();
			greeLogin.SetActiveRecursively(false);
		}
	}
	
	public virtual void ActivateInfoMenu() {
		if(currentState != EMenuState.eSTATE_INFO) {
			currentState = EMenuState.eSTATE_INFO;
			mainMenuScreen.SetActiveRecursively(false);
			creditsScreen.SetActiveRecursively(false);
			backgroundScreen.SetActiveRecursively(true);
			connectingScreen.SetActiveRecursively(false);
			loadingScreen.SetActiveRecursively(false);
			tipScreen.SetActiveRecursively(false);
			alertScreen.SetActiveRecursively(false);
			dragColliderZones.SetActiveRecursively(false);
			dragColliderLevels.SetActiveRecursively(false);
			sliderZones.SetActiveRecursively(false);
			sliderJungleFlicks.SetActiveRecursively(false);
			backButton.SetActiveRecursively(true);
			this.CheckLeaderboardButton();
			this.CheckTipButton();
			greeLogin.SetActiveRecursively(false);
		}
	}
	
	public virtual void ActivateLoadingMenu() {
		if(currentState != EMenuState.eSTATE_LOADING) {
			currentState = EMenuState.eSTATE_LOADING;
			mainMenuScreen.SetActiveRecursively(false);
			creditsScreen.SetActiveRecursively(false);
			backgroundScreen.SetActiveRecursively(true);
			connectingScreen.SetActiveRecursively(false);
			loadingScreen.SetActiveRecursively(true);
			tipScreen.SetActiveRecursively(false);
			alertScreen.SetActiveRecursively(false);
			dragColliderZones.SetActiveRecursively(false);
			dragColliderLevels.SetActiveRecursively(false);
			sliderZones.SetActiveRecursively(false);
			sliderJungleFlicks.SetActiveRecursively(false);
			backButton.SetActiveRecursively(false);			
			tipButton.SetActiveRecursively(false);
			this.CheckLeaderboardButton();
			greeLogin.SetActiveRecursively(false);
		}
	}	
	
	/// <summary>
	/// Shares eSTATE_LOADING with ActivateLoadingMenu. While either screen is showing, a call to
	/// the other changes nothing.
	/// </summary>
	public virtual void ActivateConnectingMenu() {
		if(currentState != EMenuState.eSTATE_LOADING) {
			currentState = EMenuState.eSTATE_LOADING;
			mainMenuScreen.SetActiveRecursively(false);
			creditsScreen.SetActiveRecursively(false);
			backgroundScreen.SetActiveRecursively(true);
			connectingScreen.SetActiveRecursively(true);
			loadingScreen.SetActiveRecursively(false);
			tipScreen.SetActiveRecursively(false);
			alertScreen.SetActiveRecursively(false);
			dragColliderZones.SetActiveRecursively(false);
			dragColliderLevels.SetActiveRecursively(false);
			sliderZones.SetActiveRecursively(false);
			sliderJungleFlicks.SetActiveRecursively(false);
			backButton.SetActiveRecursively(false);
			this.CheckLeaderboardButton();
			this.CheckTipButton();
			greeLogin.SetActiveRecursively(false);
		}
	}		
	
	public virtual void ActivateZoneMenu() {
		if(currentState != EMenuState.eSTATE_ZONE_SELECTION) {
			currentState = EMenuState.eSTATE_ZONE_SELECTION;
			mainMenuScreen.SetActiveRecursively(false);
			creditsScreen.SetActiveRecursively(false);
			backgroundScreen.SetActiveRecursively(true);
			connectingScreen.SetActiveRecursively(false);
			loadingScreen.SetActiveRecursively(false);
			tipScreen.SetActiveRecursively(false);
			alertScreen.SetActiveRecursively(false);			
			dragColliderZones.SetActiveRecursively(true);
			dragColliderLevels.SetActiveRecursively(false);
			sliderZones.SetActiveRecursively(true);
			sliderJungleFlicks.SetActiveRecursively(false);
			backButton.SetActiveRecursively(true);
			this.CheckLeaderboardButton();
			this.CheckTipButton();
			greeLogin.SetActiveRecursively(false);
		}
	}	

	/// <summary>
	/// Hides the background and main screens but leaves the level drag collider active.
	/// </summary>
	public virtual void ActivateTipMenu() {
		if(currentState != EMenuState.eSTATE_TIP) {
			currentState = EMenuState.eSTATE_TIP;
			mainMenuScreen.SetActiveRecursively(false);
			creditsScreen.SetActiveRecursively(false);			
			backgroundScreen.SetActiveRecursively(false);
			connectingScreen.SetActiveRecursively(false);
			loadingScreen.SetActiveRecursively(false);
			tipScreen.SetActiveRecursively(true);
			alertScreen.SetActiveRecursively(false);
			dragColliderZones.SetActiveRecursively(false);
			dragColliderLevels.SetActiveRecursively(true);
			sliderZones.SetActiveRecursively(false);
			sliderJungleFlicks.SetActiveRecursively(false);
			backButton.SetActiveRecursively(false);
			
			this.CheckLeaderboardButton();
			this.CheckTipButton();
			greeLogin.SetActiveRecursively(false);
		}	
	}	
	
	/// <summary>
	/// Shares eSTATE_TIP with the tip screen. While either is showing, a further call changes
	/// nothing, and that includes the alert text.
	/// </summary>
	public virtual void ActivateAlertMenu(String error) {
		if(currentState != EMenuState.eSTATE_TIP) {
			currentState = EMenuState.eSTATE_TIP;
			mainMenuScreen.SetActiveRecursively(false);
			creditsScreen.SetActiveRecursively(false);			
			backgroundScreen.SetActiveRecursively(false);
			connectingScreen.SetActiveRecursively(false);
			loadingScreen.SetActiveRecursively(false);
			tipScreen.SetActiveRecursively(false);
			alertScreen.SetActiveRecursively(true);
			dragColliderZones.SetActiveRecursively(false);
			dragColliderLevels.SetActiveRecursively(true);
			sliderZones.SetActiveRecursively(false);
			sliderJungleFlicks.SetActiveRecursively(false);
			backButton.SetActiveRecursively(false);
			
			this.CheckLeaderboardButton();
			this.CheckTipButton();
			
			alertScreenText.text = error;
			greeLogin.SetActiveRecursively(false);						
		}	
	}		
	
	public virtual void ActivateCreditsMenu() {
		if(currentState != EMenuState.eSTATE_CREDITS_MENU) {
			currentState = EMenuState.eSTATE_CREDITS_MENU;
			mainMenuScreen.SetActiveRecursively(false);
			creditsScreen.SetActiveRecursively(true);
			backgroundScreen.SetActiveRecursively(true);
			connectingScreen.SetActiveRecursively(false);
			loadingScreen.SetActiveRecursively(false);
			tipScreen.SetActiveRecursively(false);
			alertScreen.SetActiveRecursively(false);
			dragColliderZones.SetActiveRecursively(false);
			dragColliderLevels.SetActiveRecursively(false);
			sliderZones.SetActiveRecursively(false);
			sliderJungleFlicks.SetActiveRecursively(false);
			backButton.SetActiveRecursively(true);
			this.CheckLeaderboardButton();
			this.CheckTipButton();
			greeLogin.SetActiveRecursively(false);			
		}		
	}

	/// <summary>
	/// MoveToCurrentWorld places the scroll camera first. The level slider and drag collider are
	/// switched on only for zoneID "JungleFlicks". For any other zone they stay as they were,
	/// hidden if the previous screen hid them.
	/// </summary>
	public virtual void ActivateWorldMenu() {
		if(currentState != EMenuState.eSTATE_WORLD_SELECTION) {
			currentState = EMenuState.eSTATE_WORLD_SELECTION;
			this.MoveToCurrentWorld();			
			mainMenuScreen.SetActiveRecursively(false);
			creditsScreen.SetActiveRecursively(false);
			backgroundScreen.SetActiveRecursively(false);
			connectingScreen.SetActiveRecursively(false);
			loadingScreen.SetActiveRecursively(false);
			tipScreen.SetActiveRecursively(false);
			alertScreen.SetActiveRecursively(false);
			dragColliderZones.SetActiveRecursively(false);
			sliderZones.SetActiveRecursively(false);
			backButton.SetActiveRecursively(true);
			this.CheckLeaderboardButton();
			this.CheckTipButton();

			switch(gameManager.zoneID){
				case "JungleFlicks":
					dragColliderLevels.SetActiveRecursively(true);
					sliderJungleFlicks.SetActiveRecursively(true);
					break;
			}
			
			greeLogin.SetActiveRecursively(false);
		}	
	}	

	/// <summary>
	/// CheckDLC is re-run so that the unblocked widgets are picked, and world 2 is then selected.
	/// The world screen is redrawn only from world selection, purchase, or loading, which includes
	/// connecting.
	/// </summary>
	public virtual void ActivateUnblockedWorldMenu() {
		//Activate that is unblocked
		this.CheckDLC();
	
		//Draw the unblocked one, in case user exit while the update is processing
		PlayerPrefs.SetInt("Level_2-1_Unblocked", 1);
		this.SetWorld02();

		if(currentState == EMenuState.eSTATE_WORLD_SELECTION || currentState == EMenuState.eSTATE_WORLD_PURCHASE || currentState == EMenuState.eSTATE_LOADING ) {
			// Called directly because ActivateWorldMenu skips everything, including the camera
			// move, when the menu is already on world selection.
			this.MoveToCurrentWorld();
			this.ActivateWorldMenu();
		}
	}	
	
	/// <summary>
	/// Shows the quit confirmation, which DoQuitApplication or CancelQuitApplication then answers.
	/// </summary>
	public virtual void ActivateQuitAndroid() {
		if(currentState != EMenuState.eSTATE_QUIT_ANDROID) {
			currentState = EMenuState.eSTATE_QUIT_ANDROID;
			mainMenuScreen.SetActiveRecursively(false);
			creditsScreen.SetActiveRecursively(false);			
			backgroundScreen.SetActiveRecursively(true);
			connectingScreen.SetActiveRecursively(false);
			loadingScreen.SetActiveRecursively(false);
			tipScreen.SetActiveRecursively(false);
			alertScreen.SetActiveRecursively(false);
			dragColliderZones.SetActiveRecursively(false);
			dragColliderLevels.SetActiveRecursively(false);
			sliderZones.SetActiveRecursively(false);
			sliderJungleFlicks.SetActiveRecursively(false);
			backButton.SetActiveRecursively(false);
			quitAndroid.SetActiveRecursively(true);
			greeLogin.SetActiveRecursively(false);
		}	
	}	
	
	/// <summary>
	/// previousState is recorded before the guard. A second call while the prompt is showing
	/// therefore stores eSTATE_GREE_LOGIN, and DeactivateGreeLogin has no case for that state.
	/// </summary>
	public virtual void ActivateGreeLogin() {
		this.previousState = currentState;
		
		if(currentState != EMenuState.eSTATE_GREE_LOGIN) {
			currentState = EMenuState.eSTATE_GREE_LOGIN;
			mainMenuScreen.SetActiveRecursively(false);
			creditsScreen.SetActiveRecursively(false);			
			backgroundScreen.SetActiveRecursively(true);
			connectingScreen.SetActiveRecursively(false);
			loadingScreen.SetActiveRecursively(false);
			tipScreen.SetActiveRecursively(false);
			alertScreen.SetActiveRecursively(false);
			dragColliderZones.SetActiveRecursively(false);
			dragColliderLevels.SetActiveRecursively(false);
			sliderZones.SetActiveRecursively(false);
			sliderJungleFlicks.SetActiveRecursively(false);
			backButton.SetActiveRecursively(false);
			greeLogin.SetActiveRecursively(true);
		}	
	}			
	
	/// <summary>
	/// Purchase returns to world selection, not to the zone screen that GoBack would open.
	/// </summary>
	public virtual void DeactivateGreeLogin() {
		// Quit, loading and tip states have no case and leave the login screen showing.
		switch(previousState) {
			case EMenuState.eSTATE_MAIN_MENU:
				this.ActivateMainMenu();
				break;
			case EMenuState.eSTATE_ZONE_SELECTION:
				this.ActivateZoneMenu();					
				break;
			case EMenuState.eSTATE_WORLD_SELECTION:
				this.ActivateWorldMenu();
				break;		
			case EMenuState.eSTATE_WORLD_PURCHASE:
				this.ActivateWorldMenu();
				break;					
			case EMenuState.eSTATE_INFO:
				this.ActivateInfoMenu();				
				break;					
			case EMenuState.eSTATE_CREDITS_MENU:
				this.ActivateCreditsMenu();
				break;
		}		
	}			
	
#endregion	

}
