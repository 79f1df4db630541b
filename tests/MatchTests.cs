/*
 * Plays the Match scene through the Play helpers and checks its rules: the tutorial and 3-2-1
 * count, hits by key inside the shot window, pause, power shots, catches, bowled and LBW outs,
 * wides and no-balls, how a chase ends and how many stars a win earns. Each test builds its own
 * Game, so each starts on a fresh PlayerPrefs file, while Engine.Reset clears the shared static
 * engine. Deliver fixes the next ball's path and extras before bowling it, and WaitForBall with a
 * percent holds until the ball has travelled that far, so a key press lands at a known point.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MatchTests
{
	[Fact]
	public void TutorialCountAndABallHitByTheKeyMovesTheScore()
	{
		Game game = ToTutorial();
		// The tutorial is expected on screen at x 0 with time stopped until Tutorial Done is
		// clicked.
		Assert.Equal(0, Game.Find("TutorialScreen").transform.position.x);
		Assert.Equal(0, Time.timeScale);
		game.Click("Tutorial Next Button");
		Assert.Equal(0, Game.Find("TutorialScreen2").transform.position.x);
		game.Click("Tutorial Done Button");
		Assert.Equal("3", Game.Find("321Counter").GetComponent<TextMesh>().text);
		WaitForBall(game);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("", Game.Find("321Counter").GetComponent<TextMesh>().text);
		Assert.True(Game.Find("BallBounce").GetComponent<SpriteRenderer>().enabled);

		// At 94 percent of its path the ball is inside the shot window, unlike at 60 percent, as
		// AHitNeedsTheShotsWindowAndAMatchingSide shows.
		WaitForBall(game, 94);
		game.Key(KeyCode.W);
		Assert.True(BallInPlay.isHit);
		Assert.Contains("Helicopter", BallInPlay.shotType);
		game.WaitFor(() => Score.Balls == 1);
		// The shot may score or be caught, so either result is accepted once the ball is counted.
		Assert.True(Score.Runs > 0 || Score.Wickets == 1);
	}

	[Fact]
	public void WithNoTutorialToShowTheCountRunsAndBallsCome()
	{
		Game game = ToMatch();
		// Both tutorials seen, then another cup's first open arms the check again.
		PlayerPrefs.SetString("FP", "FP");
		PlayerPrefs.SetInt("prefsChek", 0);
		// Reloading the match with these prefs should bring the count and a bowled ball without
		// any tutorial clicks.
		game.M.LoadMatch();
		game.WaitFor(() => game.Scene == "Match", 5);
		game.WaitFor(() => BallInPlay != null && BallInPlay.isBowling);
		Assert.Equal(1, Time.timeScale);
	}
}

public class MatchPlayTests
{

	[Fact]
	public void PauseStopsTheMatchAndResumeRestartsIt()
	{
		Game game = ToMatch();
		WaitForBall(game);
		game.Click("Pause Button");
		// The pause screen sits at y 0 when shown and at y 100 when hidden.
		Assert.Equal(0, Game.Find("PauseScreen").transform.position.y);
		Assert.Equal(0, Time.timeScale);
		Assert.True(MopubAds.BannerShown);
		float percent = BallInPlay.GetPercent();
		// With timeScale 0, a second of waiting must leave the ball where it was.
		game.Wait(1);
		Assert.Equal(percent, BallInPlay.GetPercent());
		game.Click("Resume Button");
		Assert.Equal(100, Game.Find("PauseScreen").transform.position.y);
		Assert.Equal(1, Time.timeScale);
		Assert.False(MopubAds.BannerShown);
	}

	[Fact]
	public void APowerShotIsPlayedAndSpentFromTheBalance()
	{
		Game game = ToMatch();
		game.Click("PowerShotButton");
		Assert.True(Game.Find<BatsmanControl>().PowerMode);
		WaitForBall(game, 94);
		game.Key(KeyCode.W);
		Assert.True(BallInPlay.isHit);
		Assert.DoesNotContain("Run", BallInPlay.shotType);
		game.WaitFor(() => !BallInPlay.isBowling);
		Assert.False(Game.Find<BatsmanControl>().PowerMode);
		// One power shot leaves 24, both in PlayerPrefs and on the PowerShotBalance label.
		Assert.Equal(24, PlayerPrefs.GetInt("PowerShotbalance"));
		Assert.Equal("24", Game.Find("PowerShotBalance").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ACatchShotReachingAFielderIsOut()
	{
		Game game = ToMatch();
		Game.Find<BatsmanControl>().catchProbability = 100;
		Deliver(game, "GoodOffBall1");
		WaitForBall(game, 94);
		game.Key(KeyCode.W);
		Assert.Contains("Catch", BallInPlay.shotType);
		game.WaitFor(() => FielderControl.isCaught);
		// Deliver first waits until the caught ball is no longer bowling, so the score below is
		// read after the catch is counted.
		Deliver(game, "GoodOffBall1");
		Assert.Equal(1, Score.Wickets);
		Assert.Equal(0, Score.Runs);
		Assert.Equal(1, Score.Balls);
	}

	[Fact]
	public void NoPowerModeWithoutABalance()
	{
		Game game = ToMatch();
		game.M.PowerShotBalance = 0;
		game.Click("PowerShotButton");
		Assert.False(Game.Find<BatsmanControl>().PowerMode);
	}

	[Fact]
	public void AHitNeedsTheShotsWindowAndAMatchingSide()
	{
		Game game = ToMatch();
		Deliver(game, "GoodOffBall1");
		WaitForBall(game, 60);
		game.Key(KeyCode.W);
		Assert.False(BallInPlay.isHit);

		// A leg-side ball is missed with D and hit with A, so the key must match the ball's side.
		Deliver(game, "GoodLegBall1");
		WaitForBall(game, 94);
		game.Key(KeyCode.D);
		Assert.False(BallInPlay.isHit);

		Deliver(game, "GoodLegBall1");
		WaitForBall(game, 94);
		game.Key(KeyCode.A);
		Assert.True(BallInPlay.isHit);

		// A variant of a shot, with its own paths, has the default window too.
		BatsmanControl batsman = Game.Find<BatsmanControl>();
		batsman.GetComponent<Animator>().Clips.First(c => c.Trigger == "UpShot").Tag = "StraightUp";
		// Turning each renamed path off and on calls OnDisable and OnEnable where iTweenPath is an
		// awoken MonoBehaviour on an active object (see Behaviour.enabled), so it can take up its
		// new name.
		foreach (iTweenPath path in batsman.shotTypes.GetComponents<iTweenPath>().Concat(batsman.CatchShottypes.GetComponents<iTweenPath>()))
		{
			path.pathName = path.pathName.Replace("Helicopter", "StraightUp");
			path.enabled = false;
			path.enabled = true;
		}
		Deliver(game, "GoodLegBall1");
		WaitForBall(game, 94);
		game.Key(KeyCode.W);
		Assert.True(BallInPlay.isHit);
		Assert.Contains("StraightUp", BallInPlay.shotType);
	}

	[Fact]
	public void WideAndNoBallScoreARunWithoutCountingInTheOverAndANoBallBringsAFreeHit()
	{
		Game game = ToMatch();
		Deliver(game, "GoodOffWide", wide: true);
		game.WaitFor(() => !BallInPlay.isBowling);
		Assert.Equal(1, Score.Runs);
		Deliver(game, "GoodOffBall1", noBall: true);
		game.WaitFor(() => !BallInPlay.isBowling);
		// Each extra adds one run, yet Balls stays 0, and the no-ball makes the next delivery a
		// free hit.
		Assert.Equal(2, Score.Runs);
		WaitForBall(game);
		Assert.Equal(0, Score.Balls);
		Assert.True(BallInPlay.isFreeHit);
		Assert.Equal("FREE HIT", Game.Find("ScoreLabel").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void BowledIsOutButNotOffAFreeHit()
	{
		Game game = ToMatch();
		Deliver(game, "GoodMiddleBall1");
		game.WaitFor(() => StumpControl.isBowled);
		game.WaitFor(() => Score.Wickets == 1);

		Deliver(game, "GoodMiddleBall1");
		// Marking this delivery as a free hit means its bowled stumps must not add a second
		// wicket, though it still counts as a ball.
		BallInPlay.isFreeHit = true;
		game.WaitFor(() => StumpControl.isBowled);
		Deliver(game, "GoodOffBall1");
		Assert.Equal(1, Score.Wickets);
		Assert.Equal(2, Score.Balls);
	}

	[Theory]
	[InlineData("GoodMiddleBall1LB", 1)]
	[InlineData("GoodOffBall1LB", 0)]
	public void AnLbwAppealIsOutOnlyWhenTheBallIsInLine(string path, int wickets)
	{
		Game game = ToMatch();
		Deliver(game, path);
		game.WaitFor(() => LBWCheck.LegHit);
		Deliver(game, "GoodOffBall1");
		Assert.Equal(wickets, Score.Wickets);
		Assert.Equal(1, Score.Balls);
	}

	[Fact]
	public void TheChaseIsWonOnTheTargetAndLostOnTenWicketsOrTheLastOver()
	{
		Game game = ToMatch();
		Score.UpdateOver();
		Score.UpdateScore(game.M.TargetScore);
		Assert.True(Score.isDecided);
		game.WaitFor(() => game.Scene == "LevelWin", 3);
		// Winning with no wicket lost is a win by all 10 wickets.
		Assert.Equal(10, game.M.byWickets);
		Assert.Equal(game.M.TargetScore * 3f, game.M.RRate);

		game = ToMatch();
		for (int i = 0; i < 9; i++) Score.UpdateWickets();
		Assert.False(Score.isDecided);
		Score.UpdateScore(5);
		Score.UpdateWickets();
		game.WaitFor(() => game.Scene == "LevelLose", 3);
		// Ten wickets at 5 runs loses by the target minus 5.
		Assert.Equal(game.M.TargetScore - 5, game.M.byRuns);

		game = ToMatch();
		game.M.TotalOvers = 2;
		for (int i = 0; i < 11; i++) Score.UpdateOver();
		Assert.False(Score.isDecided);
		// With 2 overs, 11 balls are 1 over and 5 balls, shown as "1.5"; the twelfth ends the
		// innings.
		Assert.Equal("1.5", Game.Find("Overs").GetComponent<TextMesh>().text);
		Score.UpdateOver();
		Assert.True(Score.isDecided);
		game.WaitFor(() => game.Scene == "LevelLose", 3);
	}

	[Fact]
	public void EachOverBringsOnTheOtherBowler()
	{
		Game game = ToMatch();
		BowlerChanger changer = Game.Find<BowlerChanger>();
		Assert.Equal(BowlerControl.Type.Fast, changer.CurrentBowler.BowlerType);
		// Six balls make one over, which hands the ball from the fast bowler to the spinner.
		for (int i = 0; i < 6; i++) Score.UpdateOver();
		Assert.Equal(BowlerControl.Type.Spin, changer.CurrentBowler.BowlerType);
	}

	[Theory]
	[InlineData(2, 8, 7, 1)]
	[InlineData(2, 9, 7, 2)]
	[InlineData(5, 7, 7, 2)]
	[InlineData(5, 9, 7, 3)]
	[InlineData(9, 7.5f, 7, 2)]
	[InlineData(9, 8, 7, 3)]
	[InlineData(0, 20, 7, 1)]
	public void WinStarsFollowTheWicketsInHandAndTheRate(int wickets, float rate, float required, int stars)
	{
		Game game = new Game();
		game.M.byWickets = wickets;
		game.M.RRate = rate;
		game.M.ReqRate = required;
		Assert.Equal(stars, game.M.GetWinStars());
	}
}
