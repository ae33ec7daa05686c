using UnityEngine;
using Xunit;

// Playing a level of the host's layout: the slingshot at (-200, 140), the purple target at
// (400, 290), which a full pull at 45 degrees reaches.
public class LevelTests : GameTest
{
	/// <summary>
	/// Speed and X look the object up through Find, so they fail the test once the object is gone
	/// rather than returning a default; Shown is the check for absence.
	/// </summary>
	static Vector3 Speed(string name) { return Find(name).rigidbody.velocity; }
	static float X(string name) { return Find(name).transform.position.x; }
	static bool InSelection() { return View.currentState == ECameraState.eSTATE_SELECTION; }

	[Fact]
	public void TheCameraFitsTheLevelPreviewsZoomsToTheQueueAndADoubleTapTogglesThatView()
	{
		Load("1-2");
		Assert.Equal(ECameraState.eSTATE_PREVIEW, View.currentState);
		// The preview fits the level's width: the stub's 960 by 640 screen gives an aspect of 1.5,
		// and a half width of 1000 (the left boundary sits 1000 left of the camera) needs an
		// orthographic size of 1000 / 1.5 ≈ 666.7.
		Assert.Equal(2000 / 2f / 1.5f, Camera.main.orthographicSize, 1);
		Assert.Equal(Camera.main.transform.position.x - 1000, LevelAttributes.GetInstance().leftBoundaryPosX, 1);

		// StartLevel waits the same 3.5 s, which is what brings every other test to the selection
		// view.
		Player.Wait(3.5f);
		Assert.True(InSelection());
		Assert.Equal(150, Camera.main.orthographicSize, 1);

		// A double tap high on the screen switches from the selection view (size 150) to the drag
		// view (size 500); the second one switches back.
		Player.DoubleTap(480, 600);
		Player.Wait(1.2f);
		Assert.Equal(ECameraState.eSTATE_DRAG, View.currentState);
		Assert.Equal(500, Camera.main.orthographicSize, 1);
		Assert.True(Find("Launcher").collider.enabled);

		Player.DoubleTap(480, 600);
		Player.Wait(1.2f);
		Assert.True(InSelection());

		BungeeController orange = Shoot("Orange", 45);
		// Double-tapped at the left edge during a flight, the camera goes to auto zoom while the
		// bungee keeps flying; selection follows within 2 s.
		Player.DoubleTap(10, 600);
		Assert.Equal(ECameraState.eSTATE_AUTO_ZOOM, View.currentState);
		Assert.Equal(EBungeeState.eSTATE_FLYING, orange.currentState);
		WaitFor(InSelection, 2);
	}

	[Fact]
	public void SwipesPanAndCoastTheEdgeSpringsBackAndAPinchZooms()
	{
		StartLevel("1-2");
		Player.DoubleTap(480, 600);
		Player.Wait(1.2f);
		float start = Camera.main.transform.position.x;

		// The finger moves 200 px to the left, so the camera moves right, and after release it
		// keeps coasting in auto move.
		Player.Drag(700, 300, 500, 300);
		float released = Camera.main.transform.position.x;
		Assert.True(released > start);
		Assert.Equal(ECameraState.eSTATE_AUTO_MOVE, View.currentState);
		Player.Wait(0.5f);
		Assert.True(Camera.main.transform.position.x > released);

		// Six full-width swipes push past the right edge; 4 s later the camera's right edge (x
		// plus orthographic size times aspect) has sprung back onto the level's right boundary.
		for (int i = 0; i < 6; i++) Player.Drag(900, 300, 100, 300);
		Player.Wait(4);
		float halfWidth = Camera.main.orthographicSize * Camera.main.aspect;
		Assert.Equal(LevelAttributes.GetInstance().rightBoundaryPosX, Camera.main.transform.position.x + halfWidth, 0);

		// From the drag view's size of 500, a pinch of 300 px must zoom in below 450.
		Player.Pinch(300);
		Assert.True(Camera.main.orthographicSize < 450);
	}

	[Fact]
	public void TappingAnIdleBungeeLoadsItAndTappingAnotherSwapsThem()
	{
		StartLevel("1-2");
		BungeeController purple = Get<BungeeController>("Bungee_Purple");

		// The bungee counts as loaded on the tap itself, but only 0.6 s later is it parented to
		// the Launcher.
		TapOn("Bungee_Purple");
		Assert.Equal(EBungeeState.eSTATE_LOADED, purple.currentState);
		Player.Wait(0.6f);
		Assert.Equal(Find("Launcher").transform, purple.transform.parent);
		Assert.Equal(ECameraState.eSTATE_AUTO_ZOOM, View.currentState);
		Player.Wait(1);

		// Tapping a second bungee unloads the first, which is idle at its original position 0.6 s
		// later, and loads the tapped one.
		TapOn("Bungee_Green");
		Assert.Equal(EBungeeState.eSTATE_UNLOADING, purple.currentState);
		Player.Wait(0.6f);
		Assert.Equal(EBungeeState.eSTATE_IDLE, purple.currentState);
		Assert.Equal(purple.originalPosition, purple.transform.position);
		Assert.Equal(Find("Bungee_Green"), Get<SlingshotController>("Launcher").loadedBungee);
	}

	[Fact]
	public void APullAimsAndShootsWithItsSpeedAndTheQueueMovesUpAShortOneCancels()
	{
		StartLevel("1-2");
		BungeeController purple = LoadBungee("Purple");
		SlingshotController slingshot = Get<SlingshotController>("Launcher");

		// A 30-unit pull is too short to shoot: the bungee and the slingshot both stay loaded.
		Pull(45, 30);
		Player.Wait(0.2f);
		Assert.Equal(EBungeeState.eSTATE_LOADED, purple.currentState);
		Assert.Equal(ESlingshotState.eSTATE_LOADED, slingshot.currentState);
		Player.Wait(1.1f);

		Vector3 origin = Find("OriginPositionLocator").transform.position;
		Vector3 from = Camera.main.WorldToScreenPoint(origin);
		Vector3 to = Camera.main.WorldToScreenPoint(origin - new Vector3(60, 60, 0));
		// Touches are fed by hand here, not by Player.Drag, so the aim can be checked while the
		// finger is still down.
		Input.SetTouches(new Touch { position = from, phase = TouchPhase.Began, tapCount = 1 });
		Engine.Frame();
		for (int i = 0; i < 2; i++)
		{
			Input.SetTouches(new Touch { position = to, phase = TouchPhase.Moved, tapCount = 1, deltaPosition = to - from });
			Engine.Frame();
		}
		Assert.Equal(ESlingshotState.eSTATE_DRAG, slingshot.currentState);
		Assert.Equal(45, Find("Launcher").transform.eulerAngles.z, 1);
		Assert.Equal((Vector2)(origin - new Vector3(60, 60, 0)), (Vector2)Find("Launcher_base_puller").transform.position);
		// The pull is 60√2 ≈ 84.85 long, so the blue line's x scale is (84.85 − 25) × 23 / 15 ≈
		// 91.77.
		Assert.Equal((60 * Mathf.Sqrt(2) - 25) * 23 / 15, slingshot.blueLine.scale.x, 2);
		Assert.Equal(11, Count("PredictionMark(Clone)"));

		Input.SetTouches(new Touch { position = to, phase = TouchPhase.Ended, tapCount = 1 });
		Player.Wait(0.2f);
		Assert.Equal(EBungeeState.eSTATE_FLYING, purple.currentState);
		// The shot's horizontal speed is 400 cos 45° ≈ 282.8.
		Assert.Equal(400 * Mathf.Cos(45 * Mathf.Deg2Rad), Speed("Bungee_Purple").x, 1);
		Assert.Equal(ECameraState.eSTATE_FLIGHT, View.currentState);
		Assert.Equal(0, Count("PredictionMark(Clone)"));

		float camera = X("Main Camera"), background = X("ParallaxCamera_Background");
		Player.Wait(0.6f);
		Assert.True(Mathf.Abs(X("Main Camera") - camera) > 10);
		// The background camera moves a tenth of the main camera's movement.
		Assert.Equal((X("Main Camera") - camera) * 0.1f, X("ParallaxCamera_Background") - background, 2);
		// Once the purple is shot, the green bungee has moved up to x = −290 in the queue.
		Assert.Equal(-290, X("Bungee_Green"), 1);
		Assert.True(Count("TrailMark(Clone)") > 3);
	}

	[Fact]
	public void BlueSpeedsAheadAndYellowStopsAndGoesOnWithATap()
	{
		StartLevel("1-2");
		Shoot("Blue", 45);
		Player.Wait(1.2f);
		Player.Tap(10, 600);
		// A tap sets the blue bungee's velocity to exactly (1000, 0, 0); a second tap leaves it
		// there.
		Assert.Equal(new Vector3(1000, 0, 0), Speed("Bungee_Blue"));
		Player.Tap(10, 600);
		Assert.True(Speed("Bungee_Blue").x == 1000);

		WaitFor(InSelection, 6);
		Shoot("Yellow", 45);
		// The first tap holds the yellow bungee still with zero speed, the second sends it on
		// faster than 250 in x, and 0.2 s after a third it is more than 50 beyond where it was
		// held.
		Player.Tap(10, 600);
		Vector3 held = Find("Bungee_Yellow").transform.position;
		Player.Wait(1);
		Assert.Equal(held, Find("Bungee_Yellow").transform.position);
		Assert.Equal(Vector3.zero, Speed("Bungee_Yellow"));
		Player.Tap(10, 600);
		Assert.True(Speed("Bungee_Yellow").x > 250);
		Player.Tap(10, 600);
		Player.Wait(0.2f);
		Assert.True(X("Bungee_Yellow") > held.x + 50);
	}

	[Fact]
	public void GreenExplodesOnceAndPushesTheBodiesAroundIt()
	{
		StartLevel("1-2");
		Shoot("Green", 30);
		Player.Wait(1.5f);

		// Two taps make only one explosion, and it pushes the ice past x = 600.
		Player.Tap(10, 600);
		Player.Tap(10, 600);

		Assert.Equal(1, Count("CircularExplosion(Clone)"));
		Assert.True(X("Ice") > 600);
	}

	[Fact]
	public void WaterLiftsEveryColourButOrange()
	{
		StartLevel("1-2");
		BungeeController green = Shoot("Green", 70);
		WaitFor(() => green.isInWater, 5);
		// The drag read while in the water is 0.15 above the drag after leaving it, and while in
		// it the green bungee rises.
		float drag = green.rigidbody.drag;
		Player.Wait(0.2f);
		Assert.True(Speed("Bungee_Green").y > 0);
		WaitFor(() => !green.isInWater, 3);
		Assert.Equal(drag - 0.15f, green.rigidbody.drag, 3);

		WaitFor(InSelection, 8);
		BungeeController yellow = Shoot("Yellow", 70);
		WaitFor(() => yellow.isInWater, 5);
		// The yellow bungee is stopped and released in the water; once out, its upward speed
		// falls, so the lift ends with the water.
		Player.Tap(10, 600);
		Player.Tap(10, 600);
		WaitFor(() => !yellow.isInWater, 3);
		float rising = Speed("Bungee_Yellow").y;
		Player.Wait(0.2f);
		Assert.True(Speed("Bungee_Yellow").y < rising);

		WaitFor(InSelection, 8);
		BungeeController orange = Shoot("Orange", 70);
		WaitFor(() => orange.isInWater, 5);
		Player.Wait(0.2f);
		// Orange gets no lift: its vertical speed is not positive 0.2 s after entering the water.
		Assert.True(Speed("Bungee_Orange").y <= 0);
	}

	[Fact]
	public void ARedShotTakesTheCoinOnceBreaksThroughIceAndWoodAndSetsTheNextWoodOnFire()
	{
		StartLevel("1-2");
		// At 36 degrees the red bungee takes the coin, breaks the ice, still passes x = 620 and
		// breaks Wood1, which sets Wood2 burning.
		Shoot("Red", 36);
		WaitFor(() => !Shown("Coin"), 2);
		Assert.Equal(GameUtils.COIN_SCORE, Director.levelCurrentScore);
		WaitFor(() => !Shown("Ice"), 2);
		Assert.Equal(GameUtils.COIN_SCORE + GameUtils.ICEBLOCK_SCORE, Director.levelCurrentScore);
		Player.Wait(0.2f);
		Assert.True(X("Bungee_Red") > 620);

		WaitFor(() => !Shown("Wood1"), 2);
		WoodBlockController next = Get<WoodBlockController>("Wood2");
		Assert.True(next.isBurning);
		Assert.Equal(1, Count("FireParticles(Clone)"));
		// The burning block lasts more than 1.5 s but is gone by 2.1 s, and each broken wood block
		// scores.
		Player.Wait(1.5f);
		Assert.True(Shown("Wood2"));
		Player.Wait(0.6f);
		Assert.False(Shown("Wood2"));
		Assert.Equal(GameUtils.COIN_SCORE + GameUtils.ICEBLOCK_SCORE + 2 * GameUtils.WOODBLOCK_SCORE, Director.levelCurrentScore);
	}

	[Fact]
	public void WoodAndIceBreakOnHardImpactsAndTheStoneStopsABungee()
	{
		StartLevel("1-2");
		// Wood1, dropped at 300 down from (600, 300), breaks itself and the ice: one score label
		// and one particle object each, the particles gone within 1 s and the labels within 3 s.
		Find("Wood1").transform.position = new Vector3(600, 300, 0);
		Find("Wood1").rigidbody.velocity = new Vector3(0, -300, 0);
		Player.Wait(0.5f);
		Assert.False(Shown("Wood1"));
		Assert.False(Shown("Ice"));
		Assert.Equal(GameUtils.WOODBLOCK_SCORE + GameUtils.ICEBLOCK_SCORE, Director.levelCurrentScore);
		Assert.Equal(1, Count("WoodParticles(Clone)"));
		Assert.Equal(1, Count("IceParticles(Clone)"));
		Assert.Equal(2, Count("ScoreLabel"));
		Assert.Equal(0, Count("New Game Object"));
		Player.Wait(1);
		Assert.Equal(0, Count("WoodParticles(Clone)"));
		Player.Wait(2);
		Assert.Equal(0, Count("ScoreLabel"));

		Shoot("Orange", 25);
		Player.Wait(3);
		// Shot at 25 degrees, the orange bungee comes to rest at x = 444.
		Assert.Equal(460 - 16, X("Bungee_Orange"), 0);
	}

	[Fact]
	public void TheTargetScoresItsColourDoubleLocksItsSwitchAndBreaksItsLockAndTheLastStopsTheTimer()
	{
		StartLevel("1-2");
		Shoot("Green", 45);
		// A green bungee in the purple target scores the different-colour amount with no bonus and
		// stops the timer; the switch shows its purple sprite and loses its collider.
		WaitFor(() => Get<TargetController>("Target_Purple").snapped, 3);
		Assert.Equal(GameUtils.TARGET_SCORE_DIFF_COLOR, Director.levelCurrentScore);
		Assert.False(Director.targetBonus);
		Assert.True(Director.stopTimer);
		float stopped = Director.GetPlayingTime();
		Assert.Equal(GameUtils.SWITCH_PURPLE_SPRITE_ID, Get<tk2dSprite>("Switch_Purple").spriteId);
		Assert.False(Find("Switch_Purple").collider.enabled);

		// The target is gone after 3.2 s; its lock shows, then hides 2 s later, while the stopped
		// playing time holds.
		Player.Wait(3.2f);
		Assert.False(Shown("Target_Purple"));
		Assert.True(Get<Renderer>("Lock_Purple").enabled);
		Player.Wait(2);
		Assert.False(Get<Renderer>("Lock_Purple").enabled);
		Assert.Equal(stopped, Director.GetPlayingTime());
	}

	[Fact]
	public void TheSameColourScoresFourThousandAndTheFakeTargetNothing()
	{
		StartLevel("1-2");
		// The purple shot at 76 degrees snaps yet scores nothing, and the purple target is still
		// there for the green shot that follows.
		BungeeController purple = Shoot("Purple", 76);
		WaitFor(() => purple.currentState == EBungeeState.eSTATE_SNAPPED, 3);
		Assert.Equal(0, Director.levelCurrentScore);
		WaitFor(InSelection, 6);

		Shoot("Green", 45);
		Player.Wait(3);
		Assert.Equal(GameUtils.TARGET_SCORE_DIFF_COLOR, Director.levelCurrentScore);
		Assert.True(Get<TargetController>("Target_Purple").snapped);
	}

	[Fact]
	public void ABungeeAtRestForTwoSecondsOrOffTheSidesExplodesAndTheNextSelectionFollows()
	{
		StartLevel("1-2");
		BungeeController orange = Shoot("Orange", 25);
		// After 2.5 s the orange bungee is still flying; it dies within the next 2.5 s, is
		// removed, and the camera goes through auto zoom back to selection.
		Player.Wait(2.5f);
		Assert.Equal(EBungeeState.eSTATE_FLYING, orange.currentState);
		WaitFor(() => orange.currentState == EBungeeState.eSTATE_DEAD, 2.5f);
		Player.Wait(1.2f);
		Assert.False(Shown("Bungee_Orange"));
		Assert.Equal(ECameraState.eSTATE_AUTO_ZOOM, View.currentState);
		WaitFor(InSelection, 2);

		BungeeController blue = Shoot("Blue", 45);
		Player.Wait(1.2f);
		// The tapped blue bungee leaves the flying state past the level's right boundary.
		Player.Tap(10, 600);
		WaitFor(() => blue.currentState != EBungeeState.eSTATE_FLYING, 3);
		Assert.True(X("Bungee_Blue") > LevelAttributes.GetInstance().rightBoundaryPosX);
	}

	[Fact]
	public void TheLastTargetFinishesTheLevelWithTheCageCaptivesAndBungeesLeft()
	{
		// The login and the zone are set before the level loads; the test later expects a reported
		// score in the log.
		Gree.Authorizer.Login(user => { });
		Game.zoneID = "JungleFlicks";
		StartLevel("1-2");
		Shoot("Purple", 45);
		WaitFor(() => View.currentState == ECameraState.eSTATE_AFTERMATH, 6);
		Player.Wait(2.1f);
		Assert.False(Shown("cage"));
		Assert.Equal(GameUtils.TARGET_SCORE_SAME_COLOR, Director.levelCurrentScore);
		Player.Wait(4);
		// One of six bungees is shot, so five are left, and four captives are freed.
		Assert.Equal(GameUtils.TARGET_SCORE_SAME_COLOR + 5 * GameUtils.BUNGEE_LEFT_SCORE + 4 * GameUtils.CAPTIVE_RESCUED_SCORE, Director.levelCurrentScore);

		WaitFor(() => Shown("LevelCompleted"), 6);
		Assert.Equal(GameManager.GameStates.eSTATE_STAGE_FINISHED, Game.gameState);
		Assert.False(Shown("InGameGUI"));
		Player.Frames(1);
		Assert.Equal("Star01", Get<UISprite>("Star2").spriteName);
		Assert.Equal("Star02", Get<UISprite>("Star3").spriteName);
		Assert.Equal(Director.levelCurrentScore.ToString(), Get<UILabel>("LevelHighScore").text);
		Assert.Equal(Director.GetBonusScore().ToString(), Get<UILabel>("LevelBonus").text);
		Assert.True(Shown("W_NewHiScore"));
		// A first finish saves the score as the high score and unlocks 1-3.
		Assert.Equal(Director.levelCurrentScore, PlayerPrefs.GetInt("1-2HighScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level_1-3_Unblocked"));
		Assert.Contains("ReportScore(point) = " + Director.levelCurrentScore + " True", log.ToString());
	}

	// With skip, the fifth shot rolls on after a double tap while the last flies off to the left.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheLevelFailsWhenNoBungeeIsLeft(bool skip)
	{
		StartLevel("1-2");
		foreach (string colour in new string[] { "Purple", "Green", "Blue", "Yellow", "Red", "Orange" })
		{
			// With skip, red is shot nearly straight up and passed over with a double tap, and
			// orange is shot at 180 degrees, to the left; the other shots point at −90 degrees,
			// straight down, and each waits for its bungee to become a corpse.
			if (skip && colour == "Red")
			{
				Shoot(colour, 86);
				Player.DoubleTap(10, 600);
				WaitFor(InSelection, 3);
				continue;
			}
			BungeeController bungee = Shoot(colour, skip && colour == "Orange" ? 180 : -90);
			WaitFor(() => bungee.currentState == EBungeeState.eSTATE_CORPSE, 5);
			// After the orange, the last shot, no selection view is awaited.
			if (colour != "Orange") WaitFor(InSelection, 3);
		}
		if (skip) Assert.Equal(EBungeeState.eSTATE_FLYING, Get<BungeeController>("Bungee_Red").currentState);

		// Failing gives no completed screen and does not unlock 1-3; with skip the red bungee is
		// still flying, so more time is allowed.
		WaitFor(() => Shown("LevelFailed"), skip ? 5 : 3);
		Assert.False(Shown("LevelCompleted"));
		Assert.False(PlayerPrefs.HasKey("Level_1-3_Unblocked"));
	}

	[Fact]
	public void TheInGameLabelsCountAndThePauseButtonsPauseContinueSoundAndTheWeb()
	{
		PlayerPrefs.SetInt("LoggedInGree", 1);
		StartLevel("1-2");
		Director.AddScore(250);
		Player.Wait(1);
		Assert.Equal("250", Get<UILabel>("Score").text);
		Assert.Equal("00:02", Get<UILabel>("Timer").text);
		Assert.Equal("1-2", Get<UILabel>("LevelName").text);

		// Pausing sets the time scale to 0 and hides the in-game GUI, and the playing time does
		// not move during the wait.
		Player.Click("BtnPause");
		Assert.Equal(GameManager.GameStates.eSTATE_PAUSED, Game.gameState);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("InGameGUI"));
		float played = Director.GetPlayingTime();
		Player.Wait(1);
		Assert.Equal(played, Director.GetPlayingTime());
		// The audio button mutes the listener, and the web button's URL shows in the captured log
		// through OpenURL.
		Player.Click("BtnAudio");
		Assert.Equal(0, AudioListener.volume);
		Player.Click("BtnWeb");
		Assert.Contains("Open URL: " + GameUtils.BUNGEE_WEBSITE, log.ToString());

		Player.Click("BtnContinue");
		Assert.Equal(GameManager.GameStates.eSTATE_PLAYING, Game.gameState);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("Timer"));
		// The first Escape pauses; the second leaves for the main menu's world selection.
		Player.Key(KeyCode.Escape);
		Assert.True(Shown("Pause"));
		Player.Key(KeyCode.Escape);
		Player.Wait(1.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(EMenuState.eSTATE_WORLD_SELECTION, Menu.currentState);
	}

	[Fact]
	public void RestartLoadsTheLevelAgainAndNextTheFollowingOne()
	{
		StartLevel("1-2");
		Director.AddScore(250);
		Player.Click("BtnPause");
		// Restart shows the loading background at once; 1.2 s later the level is loaded again with
		// a score of 0 and the time scale back at 1.
		Player.Click("BtnRestart");
		Assert.True(Shown("LoadingBackground"));
		Player.Wait(1.2f);
		Assert.Equal("1-2", Application.loadedLevelName);
		Assert.Equal(0, Director.levelCurrentScore);
		Assert.Equal(1, Time.timeScale);

		Director.LevelCompleted();
		Player.Click("BtnNext");
		Player.Wait(1.2f);
		Assert.Equal("1-3", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("1-21", false, "MainMenu", EMenuState.eSTATE_WORLD_SELECTION)]
	[InlineData("1-21", true, "2-1", EMenuState.eSTATE_MAIN_MENU)]
	[InlineData("3-21", true, "MainMenu", EMenuState.eSTATE_CREDITS_MENU)]
	public void AfterLevel21TheWorldIsCompletedAndTheNextWorldFollowsThePack(string level, bool pack, string next, EMenuState menu)
	{
		// With the pack bought, 1-21 leads on to 2-1; without it, to world selection; 3-21 leads
		// to the credits.
		PlayerPrefs.SetInt("LoggedInGree", 1);
		if (pack) PlayerPrefs.SetInt("Has" + GameUtils.PRODUCT_IDENTIFIERS, 1);
		StartLevel(level);
		Director.LevelCompleted();

		Player.Click("BtnNext");
		Assert.False(Shown("LevelCompleted"));
		// The world-completed panel needs one frame before its label reads "WORLD n COMPLETED",
		// where n is the level name's first character.
		Player.Frames(1);
		Assert.Equal("WORLD " + level[0] + " COMPLETED", Get<UILabel>("WorldCompletedText").text);

		Player.Click("BtnNextWorld");
		Player.Wait(1.2f);
		Assert.Equal(next, Application.loadedLevelName);
		if (next == "MainMenu") Assert.Equal(menu, Menu.currentState);
	}
}
