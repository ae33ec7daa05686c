/*
 * Covers sign-in, leaderboards, buying the level pack and the social platform through the test
 * host, reading most results from the log and the AlertText label. Sign-in and ownership of the
 * pack are saved as preferences, so the restart in StartAgain shows what is remembered. The
 * store's answer is chosen with IABAndroid.AnswerForTest before a purchase is made.
 */
using UnityEngine;
using Xunit;

// Gree sign-in and leaderboards, buying the level pack, and the social platform.
public class ServicesTests : GameTest
{
	/// <summary>
	/// Restarts the host and runs the splash for two frames, the same path as a cold start, so
	/// whatever is still present afterwards has survived the restart.
	/// </summary>
	static void StartAgain()
	{
		Restart();
		Load("Splash");
		Player.Frames(2);
	}

	[Fact]
	public void TheFirstStartAsksToSignInAndTheSignInIsRemembered()
	{
		Load("Splash");
		Player.Frames(2);
		// With no saved sign-in, the splash opens on the sign-in prompt and hides the main menu.
		Assert.Equal(EMenuState.eSTATE_GREE_LOGIN, Menu.currentState);
		Assert.False(Shown("MainMenuScreen"));

		Player.Click("BtnGreeLogin");
		Assert.True(Gree.Authorizer.IsAuthorized());
		Assert.Equal(EMenuState.eSTATE_MAIN_MENU, Menu.currentState);

		// After a restart the prompt is skipped and the authorizer still reports a signed-in user.
		StartAgain();
		Assert.Equal(EMenuState.eSTATE_MAIN_MENU, Menu.currentState);
		Assert.True(Gree.Authorizer.IsAuthorized());
	}

	[Fact]
	public void CancellingTheSignInReturnsToTheScreenBeforeAndWithoutNetworkNothingIsAsked()
	{
		StartMenu();
		Player.Click("BtnPlay");
		// Without sign-in, a leaderboard button opens the prompt instead of the dashboard;
		// cancelling returns to the state that asked, zone selection here and info below.
		Player.Click("BtnLeaderboardZone");
		Assert.Equal(EMenuState.eSTATE_GREE_LOGIN, Menu.currentState);
		Assert.DoesNotContain("Gree dashboard", log.ToString());

		Player.Click("BtnGreeCancel");
		Assert.Equal(EMenuState.eSTATE_ZONE_SELECTION, Menu.currentState);
		Player.Click("BtnBack");
		Player.Click("BtnInfo");
		Director.greeManager.SendMessage("ShowLeaderboardGree", GameUtils.LEADERBOARD_GENERAL);
		Player.Click("BtnGreeCancel");
		Assert.Equal(EMenuState.eSTATE_INFO, Menu.currentState);

		// With no network, the splash skips the prompt and lands on the main menu.
		Application.internetReachability = NetworkReachability.NotReachable;
		StartAgain();
		Assert.Equal(EMenuState.eSTATE_MAIN_MENU, Menu.currentState);
	}

	[Fact]
	public void TheLeaderboardButtonsOpenTheDashboardOnTheMappedLeaderboardWithItsScores()
	{
		PlayerPrefs.SetInt("LoggedInGree", 1);
		StartMenu();
		// The message has the form "score|leaderboard": a known name is reported, here 1500 to the
		// world 1 leaderboard, and an unknown one is dropped without a report.
		Director.greeManager.SendMessage("UpdateScoreGree", "1500|" + GameUtils.LEADERBOARD_WORLD + "1");
		Director.greeManager.SendMessage("UpdateScoreGree", "900|NoSuchLeaderboard");
		Assert.Contains("ReportScore(point) = 1500 True", log.ToString());
		Assert.DoesNotContain("ReportScore(point) = 900", log.ToString());

		Player.Click("BtnPlay");
		Player.Click("BtnLeaderboardZone");
		// The zone button opens leaderboard 1002, and the world button opens leaderboard 1003
		// showing the reported 1500.
		Assert.Contains("Gree dashboard: leaderboard 1002", log.ToString());
		Player.Click("Zone_JungleFlicks");
		Player.Click("BtnLeaderboardWorldBlocked");
		Assert.Contains("Gree dashboard: leaderboard 1003: 1500", log.ToString());
	}

	[Fact]
	public void ABeatenHighScoreGoesToTheWorldZoneAndGeneralLeaderboards()
	{
		PlayerPrefs.SetInt("LoggedInGree", 1);
		StartMenu();
		Player.Click("BtnPlay");
		Player.Click("Zone_JungleFlicks");
		Player.Click("1-1");
		Player.Wait(1.2f);
		// Clearing the tutorial steps of 1-1 lets the level be completed without going through its
		// pages.
		Get<TutorialController>("GameDirector").StepList.Clear();
		Director.AddScore(4000);

		Director.LevelCompleted();
		int score = Director.levelCurrentScore;
		Player.Click("BtnLeaderboard");

		// After the level ends, the beaten score appears on the world (1003), zone (1002) and
		// general (1001) leaderboards.
		Assert.Contains("Gree dashboard: leaderboard 1003: " + score, log.ToString());
		Director.ShowZoneLeaderboard();
		Assert.Contains("Gree dashboard: leaderboard 1002: " + score, log.ToString());
		Director.ShowGeneralLeaderboard();
		Assert.Contains("Gree dashboard: leaderboard 1001: " + score, log.ToString());
	}

	[Fact]
	public void BuyingThePackFailsUnpaidAndWorldsTwoAndThreeStayLocked()
	{
		StartMenu();
		// Billing support is only known after the half-second wait.
		Player.Wait(0.5f);
		Assert.True(Game.billingSupported);
		Player.Click("BtnPlay");
		Player.Click("Zone_JungleFlicks");
		Player.Click("World02");

		Player.Click("JungleFlicks_Pack");
		// ConnectingScreen covers the wait for the store; after it the alert shows the failure,
		// and neither the pack key nor the 2-1 unblock is written.
		Assert.True(Shown("ConnectingScreen"));
		Player.Wait(0.5f);
		Assert.False(Shown("ConnectingScreen"));
		Assert.Equal(GameUtils.PURCHASE_FAILED, Get<UILabel>("AlertText").text);
		Assert.False(PlayerPrefs.HasKey("Has" + GameUtils.PRODUCT_IDENTIFIERS));
		Assert.False(PlayerPrefs.HasKey("Level_2-1_Unblocked"));

		Player.Click("BtnAlertOk");
		Assert.True(Shown("SliderJungleFlicksBlocked"));
	}

	[Fact]
	public void ThePurchaseManagerAsksTheStoreAndAnUnpaidPurchaseFails()
	{
		StartMenu();
		Get<PurchaseManager>("Billing").BuyProductAndroid(GameUtils.PRODUCT_IDENTIFIERS);
		Player.Wait(0.5f);
		Assert.Equal(GameUtils.PURCHASE_FAILED, Get<UILabel>("AlertText").text);
		Assert.False(PlayerPrefs.HasKey("Has" + GameUtils.PRODUCT_IDENTIFIERS));
	}

	[Fact]
	public void APaidPurchaseUnlocksThePackAndACancelledOneSaysSo()
	{
		// The cancelled answer is set before the menu starts, so the first purchase ends with the
		// cancelled message.
		IABAndroid.AnswerForTest(GameUtils.PRODUCT_IDENTIFIERS, IABAndroid.TestAnswer.Cancelled);
		StartMenu();
		Player.Wait(0.5f);
		Player.Click("BtnPlay");
		Player.Click("Zone_JungleFlicks");
		Player.Click("World02");
		Player.Click("JungleFlicks_Pack");
		Player.Wait(0.5f);
		Assert.Equal(GameUtils.PURCHASE_CANCELLED_ANDROID, Get<UILabel>("AlertText").text);
		Player.Click("BtnAlertOk");

		// A bought answer writes the pack key and unblocks 2-1, and the menu moves to the
		// unblocked slider on world 2, where LastWorld 1 is the zero-based index of that world.
		IABAndroid.AnswerForTest(GameUtils.PRODUCT_IDENTIFIERS, IABAndroid.TestAnswer.Bought);
		Player.Click("JungleFlicks_Pack");
		Player.Wait(0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("Has" + GameUtils.PRODUCT_IDENTIFIERS));
		Assert.Equal(1, PlayerPrefs.GetInt("Level_2-1_Unblocked"));
		Assert.Equal(EMenuState.eSTATE_WORLD_SELECTION, Menu.currentState);
		Assert.True(Shown("SliderJungleFlicksUnblocked"));
		Assert.Equal(EWorld.eWORLD_02, Menu.currentWorld);
		Assert.Equal(1, Get<UIDraggableCamera>("LevelsScrollUnblocked").LastWorld);
		Assert.True(Find("2-1").collider.enabled);
	}

	[Fact]
	public void TheSocialPlatformSignsInAndFindsWhatWasReported()
	{
		// Init signs in a local user with id 0; a score and an achievement, once reported, are
		// each found a single time when loaded.
		SocialGaming.Init();
		Assert.Contains("Username: Local User\nUser ID: 0", log.ToString());

		SocialGaming.ReportScore("Leaderboard_General", 1200);
		SocialGaming.LoadScores("Leaderboard_General");
		Assert.Contains("Successfully reported score", log.ToString());
		Assert.Contains("Got 1 scores", log.ToString());

		SocialGaming.ReportAchievement("FirstTarget");
		SocialGaming.LoadAchievements();
		Assert.Contains("Got 1 achievements", log.ToString());
	}
}
