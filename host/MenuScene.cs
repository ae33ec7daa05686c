// "MainMenu": the GameDirector, the menu controller and every screen it switches, laid out in
// screen pixels from the centre. Only the main menu screen and its background start active.
using UnityEngine;

public static partial class Scenes
{
	public static void MainMenu()
	{
		// scrolled maps each level-page container to its scroll camera for Player.OnScreen.
		// Clearing it first leaves only this build's containers in it.
		scrolled.Clear();
		Kit.AudioManager();
		GameObject director = Kit.Director().gameObject;

		// Size 320 is the half-height, so the main camera sees from y = -320 to 320 around the
		// origin.
		Camera main = Kit.ViewCamera("Main Camera", 0, 0, 320);
		main.gameObject.tag = "MainCamera";
		Kit.Add<MenuCameraController>(main.gameObject);
		Kit.ViewCamera("ParallaxCamera_Background", 0, 0, 320);
		Kit.ViewCamera("ParallaxCamera_Clouds", 0, 0, 320);
		Kit.ViewCamera("ParallaxCamera_Midground", 0, 0, 320);

		Transform root = Kit.Root("UI Root");
		GameObject menuObject = Kit.Obj("MainMenuController", null, 0, 0);
		MainMenuController menu = Kit.Add<MainMenuController>(menuObject);

		// The background, with its credits and web buttons, stays active while the screens over it
		// switch.
		GameObject background = Kit.Sprite("BackgroundScreen", root, 0, 0, "Background").gameObject;
		Kit.Button("BtnCredits", background.transform, 400, -180, menuObject, "GoCredits");
		Kit.Button("BtnWeb", background.transform, 400, -250, menuObject, "GoWeb");

		GameObject mainScreen = Kit.Obj("MainMenuScreen", root, 0, 0);
		Kit.Sprite("Title", mainScreen.transform, 0, 180, "Title");
		Kit.Button("BtnPlay", mainScreen.transform, 0, 0, menuObject, "ActivateZoneMenu");
		Kit.Button("BtnLeaderboard", mainScreen.transform, 0, -100, director, "ShowGeneralLeaderboard");
		GameObject info = Kit.Button("BtnInfo", mainScreen.transform, -400, -250, menuObject, "ActivateInfoMenu");
		Kit.Tween<TweenScale>(info, 0.3f);
		Kit.Tween<TweenColor>(info, 0.3f);
		// Two pairs are passed here. ToggleAudio goes to the director, and ToggleSoundSprite has a
		// null target, which the cast in Kit.Button lets through.
		GameObject sound = Kit.Button("BtnSound", mainScreen.transform, -300, -250, director, "ToggleAudio", null, "ToggleSoundSprite");
		Kit.Add<SoundButtonController>(sound);
		Kit.Tween<TweenScale>(sound, 0.3f);
		// Both sound sprites sit on the button's centre, one over the other. The menu gets each
		// one as a field below.
		GameObject soundOn = Kit.Sprite("BtnSoundOn", sound.transform, 0, 0, "SoundOn").gameObject;
		Kit.Tween<TweenScale>(soundOn, 0.3f);
		Kit.Tween<TweenColor>(soundOn, 0.3f);
		GameObject soundOff = Kit.Sprite("BtnSoundOff", sound.transform, 0, 0, "SoundOff").gameObject;
		Kit.Tween<TweenScale>(soundOff, 0.3f);
		Kit.Tween<TweenColor>(soundOff, 0.3f);

		GameObject back = Kit.Button("BtnBack", root, -400, 260, menuObject, "GoBack");

		GameObject sliderZones = Kit.Obj("SliderZones", root, 0, 0);
		Kit.Button("Zone_JungleFlicks", sliderZones.transform, 0, 60, menuObject, "GoWorld");
		Kit.Button("BtnLeaderboardZone", sliderZones.transform, 0, -200, menuObject, "GoLeaderboardZone");
		ZoneScores zoneScores = Kit.Add<ZoneScores>(sliderZones);
		zoneScores.Zone = "JungleFlicks";
		zoneScores.ScoreText = Kit.Label("ZoneScore", sliderZones.transform, -150, -80, string.Empty);
		zoneScores.StarsText = Kit.Label("ZoneStars", sliderZones.transform, 0, -80, string.Empty);
		zoneScores.CaptivesText = Kit.Label("ZoneCaptives", sliderZones.transform, 150, -80, string.Empty);
		GameObject dragZones = DragArea("DragColliderZones", root);

		// The blocked scroll always has two stops and the unblocked one has Worlds. The fields set
		// below read blockedGroups[0..1] and unblockedGroups[0..2], so a Worlds below 3 throws
		// IndexOutOfRangeException.
		UIDraggableCamera scrollBlocked = Scroll("LevelsScrollBlocked", root, 2);
		UIDraggableCamera scrollUnblocked = Scroll("LevelsScrollUnblocked", root, Worlds);
		UISprite[] blockedGroups;
		UISprite[] unblockedGroups;
		// WorldSlider sizes its out array from the scroll's waypoints, one world button per stop.
		GameObject sliderBlocked = WorldSlider("SliderJungleFlicksBlocked", root, scrollBlocked, menuObject, director, true, out blockedGroups);
		GameObject sliderUnblocked = WorldSlider("SliderJungleFlicksUnblocked", root, scrollUnblocked, menuObject, director, false, out unblockedGroups);
		GameObject dragBlocked = DragArea("DragColliderLevelsBlocked", root);
		GameObject dragUnblocked = DragArea("DragColliderLevelsUnblocked", root);

		// The tip button turns its own collider off while the tip shows; closing the tip turns it on.
		GameObject tipButton = Kit.Button("BtnTip", root, 400, 180, null, "ToggleButton", menuObject, "ShowTip");
		Kit.Add<ToggleButtonCollider>(tipButton);
		// Both world-leaderboard buttons share the spot (400, 260) and the GoLeaderboardWorld
		// message, and both start hidden.
		GameObject leaderboardUnblock = Kit.Button("BtnLeaderboardWorld", root, 400, 260, menuObject, "GoLeaderboardWorld");
		GameObject leaderboardBlock = Kit.Button("BtnLeaderboardWorldBlocked", root, 400, 260, menuObject, "GoLeaderboardWorld");

		GameObject tipScreen = Kit.Obj("TipScreen", root, 0, 0);
		Kit.Label("TipText", tipScreen.transform, 0, 60, "Tip: finish level 1-17 to open the next levels.");
		Kit.Button("BtnTipClose", tipScreen.transform, 0, -100, menuObject, "ActivateWorldMenu", tipButton, "ToggleButton");

		GameObject alertScreen = Kit.Obj("AlertScreen", root, 0, 0);
		// Left empty; the menu gets it as alertScreenText.
		UILabel alertText = Kit.Label("AlertText", alertScreen.transform, 0, 60, string.Empty);
		Kit.Button("BtnAlertOk", alertScreen.transform, 0, -100, menuObject, "ActivateWorldMenu");

		GameObject connecting = Kit.Obj("ConnectingScreen", root, 0, 0);
		Kit.Label("ConnectingText", connecting.transform, 0, 0, "Connecting...");
		GameObject loading = Kit.Obj("LoadingScreen", root, 0, 0);
		Kit.Label("LoadingText", loading.transform, 0, 0, "Loading...");

		GameObject credits = Kit.Obj("CreditsScreen", root, 0, 0);
		GameObject creditsScroll = Kit.Label("CreditsScroll", credits.transform, 0, -300, "Credits").gameObject;
		// An 8-second tween from y = -300 to 300 moves the credits 600 pixels, 75 a second.
		// Kit.Tween leaves it disabled.
		TweenPosition creditsTween = Kit.Tween<TweenPosition>(creditsScroll, 8);
		creditsTween.from = new Vector3(0, -300, 0);
		creditsTween.to = new Vector3(0, 300, 0);

		GameObject greeLogin = Kit.Obj("GreeLogin", root, 0, 0);
		Kit.Label("GreeLoginText", greeLogin.transform, 0, 80, "Sign in to GREE to keep your scores on the leaderboards.");
		Kit.Button("BtnGreeLogin", greeLogin.transform, -100, -80, menuObject, "GoLoginGree");
		Kit.Button("BtnGreeCancel", greeLogin.transform, 100, -80, menuObject, "CancelLoginGree");

		GameObject quit = Kit.Obj("QuitAndroid", root, 0, 0);
		Kit.Label("QuitText", quit.transform, 0, 80, "Quit the game?");
		Kit.Button("BtnQuitYes", quit.transform, -100, -80, menuObject, "DoQuitApplication");
		Kit.Button("BtnQuitNo", quit.transform, 100, -80, menuObject, "CancelQuitApplication");

		// From here on, the controller reaches every screen through these fields.
		menu.mainMenuScreen = mainScreen;
		menu.connectingScreen = connecting;
		menu.loadingScreen = loading;
		menu.tipScreen = tipScreen;
		menu.alertScreen = alertScreen;
		menu.creditsScreen = credits;
		menu.creditsScroll = creditsScroll;
		menu.backgroundScreen = background;
		menu.tipButton = tipButton;
		menu.backButton = back;
		menu.alertScreenText = alertText;
		menu.soundOnButton = soundOn;
		menu.soundOffButton = soundOff;
		menu.soundButton = sound;
		menu.infoButton = info;
		menu.leaderboardUnblockButton = leaderboardUnblock;
		menu.leaderboardBlockButton = leaderboardBlock;
		menu.quitAndroid = quit;
		menu.greeLogin = greeLogin;
		menu.sliderZones = sliderZones;
		menu.sliderJungleFlicksBlocked = sliderBlocked;
		menu.sliderJungleFlicksUnblocked = sliderUnblocked;
		menu.dragColliderZones = dragZones;
		menu.dragColliderLevelsBlocked = dragBlocked;
		menu.dragColliderLevelsUnblocked = dragUnblocked;
		menu.levelGroupBlocked1 = blockedGroups[0];
		menu.levelGroupBlocked2 = blockedGroups[1];
		menu.levelGroupUnblocked1 = unblockedGroups[0];
		menu.levelGroupUnblocked2 = unblockedGroups[1];
		menu.levelGroupUnblocked3 = unblockedGroups[2];
		menu.levelsScrollBlocked = scrollBlocked;
		menu.levelsScrollUnblocked = scrollUnblocked;

		// Seventeen objects are hidden, after their fields are set. The background and the main
		// menu screen are left out of this list.
		foreach (GameObject hidden in new GameObject[] { back, sliderZones, dragZones, sliderBlocked, sliderUnblocked, dragBlocked,
			dragUnblocked, tipButton, leaderboardUnblock, leaderboardBlock, tipScreen, alertScreen, connecting, loading, credits, greeLogin, quit })
			hidden.SetActiveRecursively(false);
	}

	// The area a finger drags the menu pages with.
	static GameObject DragArea(string name, Transform root)
	{
		// 960 wide, the same as the spacing of the level pages and of the scroll stops.
		GameObject area = Kit.Obj(name, root, 0, 0);
		Kit.Add<BoxCollider>(area).size = new Vector3(960, 400, 1);
		return area;
	}

	// The scroll camera of the level pages, with a stop per world one screen apart.
	static UIDraggableCamera Scroll(string name, Transform root, int worlds)
	{
		// Stop w sits at x = w * 960 in the root's space: with 3 worlds, at 0, 960 and 1920.
		UIDraggableCamera scroll = Kit.Add<UIDraggableCamera>(Kit.Obj(name, root, 0, 0));
		Kit.Add<Camera>(scroll.gameObject);
		scroll.waypoints = new Transform[worlds];
		for (int w = 0; w < worlds; w++) scroll.waypoints[w] = Kit.Obj(name + "_Waypoint" + (w + 1), root, w * 960, 0).transform;
		return scroll;
	}

	// The world buttons and, on a page per world, its scores and level buttons; without the pack
	// the second page offers it instead.
	static GameObject WorldSlider(string name, Transform root, UIDraggableCamera scroll, GameObject menu, GameObject director, bool blocked, out UISprite[] worldButtons)
	{
		// The world count comes from the scroll's stops, so a slider always has as many world
		// buttons and pages as its scroll has stops.
		int worlds = scroll.waypoints.Length;
		GameObject slider = Kit.Obj(name, root, 0, 0);
		worldButtons = new UISprite[worlds];
		// World buttons go at x = (w - 2) * 100, so -100, 0 and 100 for three worlds. Each sends
		// SetWorld0w and MoveToCurrentWorld to the menu. The fixed "World0" prefix suits numbers
		// below 10.
		for (int w = 1; w <= worlds; w++)
			worldButtons[w - 1] = (UISprite)Kit.Button("World0" + w, slider.transform, (w - 2) * 100, -260, menu, "SetWorld0" + w, menu, "MoveToCurrentWorld").GetComponent(typeof(UISprite));
		GameObject pages = Kit.Obj("Pages", slider.transform, 0, 0);
		// Player.OnScreen walks each object's parents up to this key and measures the object
		// against the scroll camera's position. It reports the object off the screen when x leaves
		// 0 to Screen.width.
		scrolled[pages] = scroll;
		for (int w = 1; w <= worlds; w++)
		{
			// Page w is at (w - 1) * 960, the x of scroll stop w, so each stop centres one page.
			Transform page = Kit.Obj("World" + w + "Page", pages.transform, (w - 1) * 960, 0).transform;
			// On the blocked slider, which has two stops, page 2 offers the pack and gets neither
			// scores nor level buttons. Page 1 is its only page of levels.
			if (blocked && w == 2)
			{
				Kit.Label("PackText", page, 0, 60, "Worlds 2 and 3 come with the Jungle Flicks pack.");
				Kit.Button("JungleFlicks_Pack", page, 0, -60, menu, "GoPurchase");
				continue;
			}
			WorldScores scores = Kit.Add<WorldScores>(page.gameObject);
			scores.World = w;
			scores.ScoresText = Kit.Label("World" + w + "Score", page, -300, 230, string.Empty);
			scores.StarsText = Kit.Label("World" + w + "Stars", page, -100, 230, string.Empty);
			scores.CaptivesText = Kit.Label("World" + w + "Captives", page, 100, 230, string.Empty);
			Kit.Add<WorldHighScore>(Kit.Label("World" + w + "HighScore", page, 300, 230, string.Empty).gameObject).worldID = w;
			// Levels buttons per page, laid out by LevelButton seven to a row.
			for (int l = 1; l <= Levels; l++) LevelButton(page, w, l, director, menu);
		}
		return slider;
	}

	// Named after its level: the name is what the scripts read and what loads.
	static void LevelButton(Transform page, int world, int level, GameObject director, GameObject menu)
	{
		// Seven buttons go to a row, 120 apart from x = -360, with rows 110 apart from y = 120.
		// Level 9 has (9 - 1) % 7 = 1 and (9 - 1) / 7 = 1, so it sits at (-240, 10) and, on world
		// 1, is named "1-9".
		GameObject button = Kit.Obj(world + "-" + level, page, -360 + (level - 1) % 7 * 120, 120 - (level - 1) / 7 * 110);
		// Unlike a Kit.Button, the button object carries no UISprite; its art is the Background
		// child. Its 100 by 90 box leaves 20 free between neighbours in the 120 by 110 grid.
		Kit.Add<BoxCollider>(button).size = new Vector3(100, 90, 1);
		UIButtonMessage load = Kit.Add<UIButtonMessage>(button);
		load.target = director;
		load.functionName = "PrepareLoadLevel";
		UIButtonMessage show = Kit.Add<UIButtonMessage>(button);
		show.target = menu;
		show.functionName = "ActivateLoadingMenu";
		Kit.Add<UIButtonSound>(button).audioClip = Kit.Clip("Click", 0.2f);
		Kit.Add<GUIButtonSound>(button);
		Kit.Add<ButtonBackgroundController>(Kit.Sprite("Background", button.transform, 0, 0, string.Empty).gameObject);
		Kit.Add<LevelID>(Kit.Label("Label", button.transform, 0, 0, string.Empty).gameObject);
		// Only the score label is given the world and level as numbers; the other two children get
		// neither.
		LevelHighScore score = Kit.Add<LevelHighScore>(Kit.Label("Score", button.transform, 0, -35, string.Empty).gameObject);
		score.worldID = world;
		score.levelID = level;
	}
}
