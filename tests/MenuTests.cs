/*
 * Drives the splash screen and main menu through the GameTest host, and checks menu states, shown
 * objects and saved preferences after clicks, keys and waits. Most tests call StartMenu and then
 * ToWorldMenu to reach the world selection of the JungleFlicks zone. Preferences set before
 * StartMenu decide what the menu shows there. One test runs the host as a separate process because
 * quitting ends it, and another restarts the host against a preference file to check what
 * survives. WithOverlays has to be registered before StartMenu so that its MainMenu scene builder
 * is the one that runs.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The splash screen and the main menu, as the host starts them.
public class MenuTests : GameTest
{
	/// <summary>
	/// Two clicks lead from the main menu through zone selection into the world selection of
	/// JungleFlicks; callers then assert eSTATE_WORLD_SELECTION or what the world screen shows.
	/// </summary>
	static void ToWorldMenu()
	{
		Player.Click("BtnPlay");
		Player.Click("Zone_JungleFlicks");
	}

	[Fact]
	public void TheSplashLeadsToTheMenuWhoseScreensSwitchAndGoBack()
	{
		// Two frames are enough for the splash to hand over to MainMenu, as the next assertion
		// checks.
		Load("Splash");
		Player.Frames(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		AudioSource music = Get<AudioController>("AudioManager").audioSources[0];
		Assert.True(music.isPlaying);
		Assert.Equal("MainTheme", music.clip.name);
		// On a first start the sign-in prompt covers the menu, so it is cancelled before any menu
		// button is used.
		Player.Click("BtnGreeCancel");

		Player.Click("BtnInfo");
		Assert.Equal(EMenuState.eSTATE_INFO, Menu.currentState);
		Assert.False(Shown("MainMenuScreen"));
		Player.Click("BtnCredits");
		Assert.Equal(EMenuState.eSTATE_CREDITS_MENU, Menu.currentState);
		// After one second the credits have scrolled up past a local y of -300.
		Player.Wait(1);
		Assert.True(Find("CreditsScroll").transform.localPosition.y > -300);
		Player.Key(KeyCode.Escape);
		Assert.Equal(EMenuState.eSTATE_MAIN_MENU, Menu.currentState);

		Player.Click("BtnPlay");
		Assert.Equal(EMenuState.eSTATE_ZONE_SELECTION, Menu.currentState);
		Player.Click("BtnBack");
		Assert.True(Shown("MainMenuScreen"));
		// Escape on the main menu opens the Android quit prompt instead of leaving, and BtnQuitNo
		// returns to the main menu with the prompt hidden.
		Player.Key(KeyCode.Escape);
		Assert.Equal(EMenuState.eSTATE_QUIT_ANDROID, Menu.currentState);
		Assert.True(Shown("BtnQuitYes"));
		Player.Click("BtnQuitNo");
		Assert.Equal(EMenuState.eSTATE_MAIN_MENU, Menu.currentState);
		Assert.False(Shown("QuitAndroid"));

		ToWorldMenu();
		Assert.Equal(EMenuState.eSTATE_WORLD_SELECTION, Menu.currentState);
		// The Menu key goes from world selection straight back to the main menu, and the blocked
		// world slider is hidden again.
		Player.Key(KeyCode.Menu);
		Assert.Equal(EMenuState.eSTATE_MAIN_MENU, Menu.currentState);
		Assert.False(Shown("SliderJungleFlicksBlocked"));
	}

	// Quitting ends the process, so the host runs apart and the file is read after it has gone.
	[Fact]
	public void QuittingKeepsTheSignInAndTheSoundChoice()
	{
		// The random file name keeps parallel runs apart; the child process writes its preferences
		// to this path when it quits.
		string prefs = Path.Combine(Path.GetTempPath(), "quit-prefs-" + Path.GetRandomFileName());
		System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		start.ArgumentList.Add(typeof(Program).Assembly.Location);
		start.ArgumentList.Add("--prefs");
		start.ArgumentList.Add(prefs);
		using (System.Diagnostics.Process host = System.Diagnostics.Process.Start(start))
		{
			// Output is drained without awaiting so the child does not stall on a full output pipe
			// while it runs the script.
			host.StandardOutput.ReadToEndAsync();
			// Each line is one host command: sign in, wait a second, turn the sound off, press
			// Escape for the quit prompt, then confirm, which ends the process.
			host.StandardInput.Write("click BtnGreeLogin\nwait 1\nclick BtnSound\nkey Escape\nclick BtnQuitYes\n");
			host.StandardInput.Flush();
			// The child gets 30 seconds to exit, and the file is read only afterwards; its lines
			// hold key=value pairs such as isAudioOn=0.
			Assert.True(host.WaitForExit(30000));
		}
		string[] saved = File.ReadAllLines(prefs);
		File.Delete(prefs);
		Assert.Contains("LoggedInGree=1", saved);
		Assert.Contains("isAudioOn=0", saved);
	}

	[Fact]
	public void TheWorldMenuOpensOnTheSavedWorldAndHighlightsAndScrollsToTheChosenOne()
	{
		// HighWorld 2 makes the world menu open on world 2: World02 gets the on sprite and the
		// larger 58 by 63 scale, and the blocked scroller stands 0.4 to the right of its second
		// waypoint.
		PlayerPrefs.SetInt("HighWorld", 2);
		StartMenu();
		ToWorldMenu();

		Assert.Equal("JungleFlicks", Game.zoneID);
		Assert.Equal(2, Game.worldID);
		Assert.Equal("Btn_WorldSelectOn", Get<UISprite>("World02").spriteName);
		Assert.Equal(new Vector3(58, 63, 1), Find("World02").transform.localScale);
		UIDraggableCamera scroll = Get<UIDraggableCamera>("LevelsScrollBlocked");
		// Waypoints are zero-based while world ids start at 1, so worldID 2 maps to waypoints[1].
		Assert.Equal(scroll.waypoints[1].position.x + 0.4f, scroll.transform.position.x, 3);
		Assert.True(Shown("BtnLeaderboardWorldBlocked"));
		Assert.False(Shown("BtnLeaderboardWorld"));
		Assert.False(Shown("BtnTip"));

		// Choosing world 1 reverts World02 to the off sprite and the 46 by 50 scale, and moves the
		// scroller onto waypoints[0]; LastWorld holds the zero-based index 0.
		Player.Click("World01");
		Assert.Equal(1, Game.worldID);
		Assert.Equal("Btn_WorldSelectOff", Get<UISprite>("World02").spriteName);
		Assert.Equal(new Vector3(46, 50, 1), Find("World02").transform.localScale);
		Assert.Equal(scroll.waypoints[0].position.x, scroll.transform.position.x, 3);
		Assert.Equal(0, scroll.LastWorld);
	}

	[Fact]
	public void WithThePackAllThreeWorldsTheTipAndTheLeaderboardShow()
	{
		// Owning the pack switches the zone to the unblocked slider and leaderboard, and world 3
		// can then be chosen on that scroller.
		PlayerPrefs.SetInt("Has" + GameUtils.PRODUCT_IDENTIFIERS, 1);
		StartMenu();
		ToWorldMenu();

		Assert.True(Shown("SliderJungleFlicksUnblocked"));
		Assert.True(Shown("BtnLeaderboardWorld"));
		Player.Click("World03");
		UIDraggableCamera scroll = Get<UIDraggableCamera>("LevelsScrollUnblocked");
		Assert.Equal(scroll.waypoints[2].position.x, scroll.transform.position.x, 3);
		Assert.Equal("Btn_WorldSelectOn", Get<UISprite>("World03").spriteName);

		// The collider is captured before the click because opening the tip disables it and
		// closing the tip enables it again.
		Collider tip = Find("BtnTip").collider;
		Player.Click("BtnTip");
		Assert.Equal(EMenuState.eSTATE_TIP, Menu.currentState);
		Assert.False(tip.enabled);
		Player.Click("BtnTipClose");
		Assert.Equal(EMenuState.eSTATE_WORLD_SELECTION, Menu.currentState);
		Assert.True(tip.enabled);

		// After the 1-18 unblock key is set, the test calls CheckTipButton to re-evaluate the
		// button, which then hides the tip.
		PlayerPrefs.SetInt("Level_1-18_Unblocked", 1);
		Menu.CheckTipButton();
		Assert.False(Shown("BtnTip"));
	}

	[Fact]
	public void LockedLevelsShowTheLockAndCannotBeClickedUnlockedOnesTheirStarsAndScores()
	{
		// Level 1-2 is unlocked with 2 stars and a score of 1234, so its button shows Btn_stars_2,
		// its label and "Score: 1234"; 1-3 has no unblock key, so it shows Btn_Lock with its label
		// off.
		PlayerPrefs.SetInt("Level_1-2_Unblocked", 1);
		PlayerPrefs.SetInt("1-2Stars", 2);
		PlayerPrefs.SetInt("1-2HighScore", 1234);
		PlayerPrefs.SetInt("World-1HighScore", 5678);
		PlayerPrefs.SetInt("JungleFlicksStars", 9);
		StartMenu();
		ToWorldMenu();

		Transform open = Find("1-2").transform, locked = Find("1-3").transform;
		Assert.Equal("Btn_stars_2", ((UISprite)open.FindChild("Background").GetComponent(typeof(UISprite))).spriteName);
		UILabel name = (UILabel)open.FindChild("Label").GetComponent(typeof(UILabel));
		Assert.True(name.enabled);
		Assert.Equal("1-2", name.text);
		Assert.Equal("Score: 1234", ((UILabel)open.FindChild("Score").GetComponent(typeof(UILabel))).text);
		Assert.Equal("5678", Get<UILabel>("World1Score").text);
		Assert.Equal("Btn_Lock", ((UISprite)locked.FindChild("Background").GetComponent(typeof(UISprite))).spriteName);
		Assert.False(((UILabel)locked.FindChild("Label").GetComponent(typeof(UILabel))).enabled);

		// A locked level only logs that it can't be clicked, and the menu stays on world
		// selection.
		Player.Click("1-3");
		Assert.Contains("1-3 can't be clicked", log.ToString());
		Assert.Equal(EMenuState.eSTATE_WORLD_SELECTION, Menu.currentState);

		Player.Click("BtnBack");
		// Back on zone selection, the zone star count before the slash is the saved
		// JungleFlicksStars value of 9.
		Assert.Equal("9 / 189", Get<UILabel>("ZoneStars").text);
	}

	[Fact]
	public void InDebugModeEveryLevelIsOpen()
	{
		// With debugMenu set before StartMenu, even 1-21 is open, with zero stars and an enabled
		// collider.
		Game.debugMenu = true;
		StartMenu();
		ToWorldMenu();

		Assert.Equal("Btn_stars_0", ((UISprite)Find("1-21").transform.FindChild("Background").GetComponent(typeof(UISprite))).spriteName);
		Assert.True(Find("1-21").collider.enabled);
	}

	[Fact]
	public void AnUnlockedLevelLoadsBehindTheLoadingScene()
	{
		StartMenu();
		ToWorldMenu();

		// Clicking 1-1 sets levelToLoad and shows the loading background while MainMenu is still
		// the loaded level; the level replaces it after about a second.
		Player.Click("1-1");
		Assert.Equal("1-1", Game.levelToLoad);
		Assert.Equal(EMenuState.eSTATE_LOADING, Menu.currentState);
		Assert.True(Shown("LoadingBackground"));
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Player.Wait(1.1f);
		Assert.Equal("1-1", Application.loadedLevelName);
		Assert.True(Shown("Launcher"));
		Assert.False(Shown("LoadingBackground"));
	}

	[Fact]
	public void NoLevelLoadsWhileTheGreeLoginIsUp()
	{
		Load("Splash");
		Player.Frames(2);
		Assert.Equal(EMenuState.eSTATE_GREE_LOGIN, Menu.currentState);

		// A level request made while the sign-in prompt is up is dropped: levelToLoad stays empty
		// and no LoadMenuController is shown.
		Director.PrepareLoadLevel(new GameObject("1-1"));
		Player.Frames(2);

		Assert.Equal(string.Empty, Game.levelToLoad);
		Assert.False(Shown("LoadMenuController"));
	}

	[Fact]
	public void TheSoundSettingSilencesTheMusicAndIsKeptAcrossARestart()
	{
		string file = Path.GetTempFileName();
		// Backing PlayerPrefs with a file lets Save and Restart carry the sound choice into a
		// fresh host; the same file is attached again after Restart and before the menu starts.
		PlayerPrefs.UseFile(file);
		StartMenu();
		AudioController audio = Get<AudioController>("AudioManager");

		// Turning the sound off stops the music, sets AudioListener.volume to 0, hides the on
		// sprite and silences button sounds on later screens.
		Player.Click("BtnSound");
		Assert.False(audio.isAudioOn);
		Assert.False(audio.audioSources[0].isPlaying);
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Get<UISprite>("BtnSoundOn").enabled);
		Player.Click("BtnPlay");
		Assert.Equal(0, Get<UIButtonSound>("Zone_JungleFlicks").volume);

		PlayerPrefs.Save();
		Restart();
		PlayerPrefs.UseFile(file);
		StartMenu();
		Assert.False(Get<AudioController>("AudioManager").isAudioOn);
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Get<UISprite>("BtnSoundOn").enabled);

		// Turning it back on restores a volume of 1 and restarts the music.
		Player.Click("BtnSound");
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Get<AudioController>("AudioManager").audioSources[0].isPlaying);
		File.Delete(file);
	}

	// The development overlays a development scene adds to the main menu.
	static void WithOverlays()
	{
		// Replaces the MainMenu scene builder with one that builds the normal menu, then adds a
		// DevelopmentOverlays object with DebugManager and FramesPerSecond and a BuildID label
		// whose id is 42.
		Engine.RegisterScene("MainMenu", () =>
		{
			Scenes.MainMenu();
			GameObject overlays = new GameObject("DevelopmentOverlays");
			overlays.AddComponent(typeof(DebugManager));
			overlays.AddComponent(typeof(FramesPerSecond));
			GameObject build = new GameObject("BuildID");
			build.AddComponent(typeof(UILabel));
			((BuildID)build.AddComponent(typeof(BuildID))).buildID = "42";
		});
	}

	[Fact]
	public void TheOverlaysResetTheProgressSwitchDebugModeAndShowFramesAndBuild()
	{
		// The debug build flag is set before the scene starts, and the 1-9 unblock key is saved so
		// the test can see what Reset removes.
		Debug.isDebugBuild = true;
		WithOverlays();
		PlayerPrefs.SetInt("Level_1-9_Unblocked", 1);
		StartMenu();
		Player.Wait(1);
		// After a second the frame counter draws 30.00, and the build label puts "Dev. Build: "
		// before the id.
		Assert.Contains("30.00", GUI.drawn);
		Assert.Equal("Dev. Build: 42", Get<UILabel>("BuildID").text);
		Debug.Log("a line for the debug log");
		// The newest line comes first in debugLog.
		Assert.StartsWith("a line for the debug log\n", DebugManager.debugLog);

		// Reset deletes saved progress but leaves the overlays in place; two frames let the click
		// take effect.
		GUI.Click("Reset");
		Player.Frames(2);
		Assert.False(PlayerPrefs.HasKey("Level_1-9_Unblocked"));
		Assert.True(Shown("DevelopmentOverlays"));

		// The debug button's caption switches between Debug ON and Debug OFF along with
		// Game.debugMenu.
		GUI.Click("Debug ON");
		Player.Frames(2);
		Assert.True(Game.debugMenu);
		Assert.Contains("[Debug OFF]", GUI.drawn);
		GUI.Click("Debug OFF");
		Player.Frames(2);
		Assert.False(Game.debugMenu);
	}

	[Fact]
	public void TheScreenHelpersFitTheScreenWhereTheScenesHoldThem()
	{
		StartMenu();
		// The menu scene fixes the GUI camera at an orthographic size of 1 and the UI root at a
		// manual height of 550.
		Assert.Equal(1f, Get<Camera>("GUICamera").orthographicSize, 3);
		UIRoot root = Get<UIRoot>("UI Root");
		Assert.False(root.automatic);
		Assert.Equal(550, root.manualHeight);
		Assert.True(Get<MenuCameraController>("Main Camera").enabled);

		GameObject kept = new GameObject("Kept");
		// The DontDestroyOnLoad component keeps Kept alive across Application.LoadLevel, and the
		// loading background is scaled to 1.2 one frame after a level is picked.
		kept.AddComponent(typeof(DontDestroyOnLoad));
		ToWorldMenu();
		Player.Click("1-1");
		Player.Frames(1);
		Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), Find("LoadingBackground").transform.localScale);
		Application.LoadLevel("1-1");
		Player.Frames(1);
		Assert.True(Shown("Kept"));
	}
}
