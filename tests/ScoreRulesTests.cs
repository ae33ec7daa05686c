/*
 * Checks the level-end rules of the GameDirector on a started level: stars for finishing, for the
 * coin and for the target bonus, the time bonus, high scores carried into the world, zone and
 * global totals, and unblocking the next level. Each test saves preferences before StartLevel and
 * reads them back after the director call.
 */
using UnityEngine;
using Xunit;

// The level-end score rules of the GameDirector.
public class ScoreRulesTests : GameTest
{
	/// <summary>
	/// One star comes for finishing, one for the target bonus and one for taking the coin: no coin
	/// and no bonus give 1, the bonus alone gives 2, and both give 3. In all three cases the
	/// captive count is saved as MAX_CAPTIVES.
	/// </summary>
	[Theory]
	[InlineData(false, true, 2)]
	[InlineData(true, true, 3)]
	[InlineData(false, false, 1)]
	public void AStarForFinishingForNoCoinLeftAndForTheTargetBonus(bool coinTaken, bool targetBonus, int stars)
	{
		StartLevel("1-3");
		// Passing the bungee's collider to the coin's trigger takes the coin without playing the
		// level.
		if (coinTaken) Get<CoinController>("Coin").OnTriggerEnter(Find("Bungee_Purple").collider);
		Director.targetBonus = targetBonus;

		Director.UpdateScores();

		Assert.Equal(stars, Director.levelCurrentStars);
		Assert.Equal(stars, PlayerPrefs.GetInt("1-3Stars"));
		Assert.Equal(GameUtils.MAX_CAPTIVES, PlayerPrefs.GetInt("1-3Captives"));
	}

	[Fact]
	public void TheTimeBonusFallsATenthOfAPointAMillisecondDownToNothing()
	{
		StartLevel("1-3");
		Player.Wait(10);
		float played = Director.GetPlayingTime();
		Assert.InRange(played, 10f, 12f);

		Director.UpdateScores();

		// The bonus is (80000 minus the milliseconds played) divided by 10, rounded: 10.5 s played
		// gives (80000 − 10500) / 10 = 6950. After 75 more seconds over 80 s have passed, and the
		// bonus is 0, not negative.
		Assert.Equal((int)Mathf.Round((80000 - played * 1000) / 10), Director.GetBonusScore());
		Assert.Equal(Director.GetBonusScore(), Director.levelCurrentScore);

		Player.Wait(75);
		Director.AddBonusScore();
		Assert.Equal(0, Director.GetBonusScore());
	}

	[Fact]
	public void ABeatenHighScoreAddsItsGainToTheWorldZoneAndGlobalScores()
	{
		PlayerPrefs.SetInt("1-3HighScore", 100);
		PlayerPrefs.SetInt("World-1HighScore", 500);
		PlayerPrefs.SetInt("JungleFlicksHighScore", 700);
		PlayerPrefs.SetInt("GlobalHighScore", 900);
		Game.zoneID = "JungleFlicks";
		StartLevel("1-3");
		Director.AddScore(4000);

		Director.LevelCompleted();

		int score = Director.levelCurrentScore;
		Assert.Equal(score, PlayerPrefs.GetInt("1-3HighScore"));
		// Only the gain over the old 1-3 best is added: with a score of 4100 the gain is 4000, so
		// the world total becomes 4500, the zone total 4700 and the global total 4900.
		Assert.Equal(500 + score - 100, PlayerPrefs.GetInt("World-1HighScore"));
		Assert.Equal(700 + score - 100, PlayerPrefs.GetInt("JungleFlicksHighScore"));
		Assert.Equal(900 + score - 100, PlayerPrefs.GetInt("GlobalHighScore"));
		Assert.Equal(2, PlayerPrefs.GetInt("World-1Stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("HighWorld"));
		Assert.True(Shown("W_NewHiScore"));
	}

	[Fact]
	public void TheDebugCompletionAddsTheGainAloneToTheGlobalScore()
	{
		PlayerPrefs.SetInt("JungleFlicksHighScore", 700);
		PlayerPrefs.SetInt("GlobalHighScore", 900);
		Game.zoneID = "JungleFlicks";
		StartLevel("1-3");

		// With no earlier 1-3 best, the whole score counts as the gain and is added to the zone
		// and global totals.
		Director.LevelCompletedDebug();

		int score = PlayerPrefs.GetInt("1-3HighScore");
		Assert.True(score > 0);
		Assert.Equal(700 + score, PlayerPrefs.GetInt("JungleFlicksHighScore"));
		Assert.Equal(900 + score, PlayerPrefs.GetInt("GlobalHighScore"));
	}

	[Fact]
	public void ScoresNotBeatenAreKept()
	{
		PlayerPrefs.SetInt("2-3HighScore", 99999);
		PlayerPrefs.SetInt("2-3Stars", 3);
		PlayerPrefs.SetInt("World-2HighScore", 99999);
		PlayerPrefs.SetInt("World-2Stars", 3);
		PlayerPrefs.SetInt("HighWorld", 3);
		StartLevel("2-3");

		Director.LevelCompleted();

		Assert.Equal(99999, PlayerPrefs.GetInt("2-3HighScore"));
		Assert.Equal(99999, PlayerPrefs.GetInt("World-2HighScore"));
		Assert.Equal(3, PlayerPrefs.GetInt("World-2Stars"));
		Assert.Equal(3, PlayerPrefs.GetInt("HighWorld"));
		// An unbeaten score changes nothing: HighWorld stays at 3 even though the level is in
		// world 2, and no GlobalHighScore is written.
		Assert.False(PlayerPrefs.HasKey("GlobalHighScore"));
		Assert.False(Shown("W_NewHiScore"));
	}

	[Theory]
	[InlineData("1-5", "Level_1-6_Unblocked")]
	[InlineData("1-21", "Level_2-1_Unblocked")]
	[InlineData("2-21", "Level_3-1_Unblocked")]
	public void FinishingALevelUnblocksTheNextOneAndLevel21TheNextWorld(string level, string unblocked)
	{
		StartLevel(level);

		// Level n unblocks level n+1, and level 21 unblocks level 1 of the next world.
		Director.UnblockNextLevel();

		Assert.Equal(1, PlayerPrefs.GetInt(unblocked));
	}

	[Fact]
	public void TheLastLevelOfTheLastWorldUnblocksNothing()
	{
		StartLevel("3-21");
		int saved = 0;
		// Counting every preference entry before and after the call shows that 3-21 writes no key.
		foreach (var pair in PlayerPrefs.All) saved++;

		Director.UnblockNextLevel();

		int now = 0;
		foreach (var pair in PlayerPrefs.All) now++;
		Assert.Equal(saved, now);
	}
}
