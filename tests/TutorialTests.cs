/*
 * Plays the tutorial of level 1-1 and the help pages of the pause panel through the host. Level
 * 1-1 opens on three pages during which touches do nothing. Tips follow, and selecting a bungee,
 * touching the origin and pulling clear them in turn before normal play starts. Levels without
 * pages start playing at once. Tutorial looks up the controller on GameDirector each time it is
 * used.
 */
using UnityEngine;
using Xunit;

// The tutorial pages and tips of level 1-1, and the help pages of the pause panel.
public class TutorialTests : GameTest
{
	static TutorialController Tutorial { get { return Get<TutorialController>("GameDirector"); } }

	/// <summary>
	/// Three clicks pass all the pages of 1-1.
	/// </summary>
	static void ThroughThePages()
	{
		for (int i = 0; i < 3; i++) Player.Click("BtnTutorialNext");
	}

	[Fact]
	public void LevelOneOneOpensOnItsFirstPageWhereTouchesDoNothingAndTipsFollowThePages()
	{
		Load("1-1");
		Assert.Equal(GameManager.GameStates.eSTATE_TUTORIAL, Game.gameState);
		Assert.Equal(ECameraState.eSTATE_TUTORIAL, View.currentState);
		Assert.True(Shown("TutorialPage1"));
		Assert.True(Shown("TutorialGUI"));
		Player.Wait(3);
		// Even after three seconds, a tap leaves the bungee idle and the camera in its tutorial
		// state.
		TapOn("Bungee_Purple");
		Assert.Equal(EBungeeState.eSTATE_IDLE, Get<BungeeController>("Bungee_Purple").currentState);
		Assert.Equal(ECameraState.eSTATE_TUTORIAL, View.currentState);

		Player.Click("BtnTutorialNext");
		Assert.False(Shown("TutorialPage1"));
		Assert.True(Shown("TutorialPage2"));
		Player.Click("BtnTutorialNext");
		Assert.True(Shown("TutorialPage3"));
		// Index counts pages from 1 and stays at 0 in a level with no pages.
		Assert.Equal(3, Tutorial.Index);
		Player.Click("BtnTutorialNext");
		Assert.False(Shown("TutorialPage3"));
		Assert.False(Shown("TutorialGUI"));
		Assert.Equal(GameManager.GameStates.eSTATE_TIPS, Game.gameState);

		// After the last page the camera starts its preview on the next frame and switches to
		// selection 3.5 s later.
		Player.Frames(1);
		Assert.Equal(ECameraState.eSTATE_PREVIEW, View.currentState);
		Player.Wait(3.5f);
		Assert.Equal(ECameraState.eSTATE_SELECTION, View.currentState);
	}

	[Fact]
	public void SelectingPullingAndShootingHideTheirTipsThenTheLevelPlaysNormally()
	{
		Load("1-1");
		ThroughThePages();
		Player.Wait(3.5f);

		LoadBungee("Purple");
		Assert.False(Shown(GameUtils.BUNGEE_SELECTED));
		Assert.True(Shown(GameUtils.SLINGSHOT_DRAG));
		Vector3 origin = Camera.main.WorldToScreenPoint(Find("OriginPositionLocator").transform.position);
		// A one-tap touch at the screen point of the origin locator hides the drag tip and shows
		// the shot tip; the game stays in the tips state until the pull.
		Input.SetTouches(new Touch { position = origin, phase = TouchPhase.Began, tapCount = 1 });
		Engine.Frame();
		Assert.False(Shown(GameUtils.SLINGSHOT_DRAG));
		Assert.True(Shown(GameUtils.SHOT_BUNGEE));
		Assert.Equal(GameManager.GameStates.eSTATE_TIPS, Game.gameState);

		Pull(45, 100);
		Assert.False(Shown(GameUtils.SHOT_BUNGEE));
		Assert.Equal(GameManager.GameStates.eSTATE_PLAYING, Game.gameState);
	}

	[Fact]
	public void ALevelWithoutPagesPlaysAtOnce()
	{
		Load("1-2");

		Assert.Equal(GameManager.GameStates.eSTATE_PLAYING, Game.gameState);
		Assert.Equal(ECameraState.eSTATE_PREVIEW, View.currentState);
		Assert.False(Shown("TutorialGUI"));
		Assert.Equal(0, Tutorial.Index);
	}

	[Fact]
	public void HelpShowsItsPagesOneByOneAndPastTheLastReturnsToThePause()
	{
		StartLevel("1-2");
		Player.Click("BtnPause");
		Player.Click("BtnHelp");
		Assert.Equal(GameManager.GameStates.eSTATE_TUTORIAL, Game.gameState);
		Assert.False(Shown("Pause"));
		Assert.True(Shown("HelpPage1"));
		Assert.False(Shown("HelpPage2"));

		// Prev on page 1 stays on page 1, and Next past page 3 closes help and returns to the
		// pause, with the game held at a time scale of 0.
		Player.Click("BtnHelpPrev");
		Assert.True(Shown("HelpPage1"));
		Player.Click("BtnHelpNext");
		Assert.False(Shown("HelpPage1"));
		Assert.True(Shown("HelpPage2"));
		Player.Click("BtnHelpNext");
		Player.Click("BtnHelpPrev");
		Assert.True(Shown("HelpPage2"));
		Assert.False(Shown("HelpPage3"));

		Player.Click("BtnHelpNext");
		Player.Click("BtnHelpNext");
		Assert.False(Shown("HelpGUI"));
		Assert.True(Shown("Pause"));
		Assert.Equal(GameManager.GameStates.eSTATE_PAUSED, Game.gameState);
		Assert.Equal(0, Time.timeScale);
	}
}
