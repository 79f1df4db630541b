using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	public static Ball Ball { get { return Game.Find<Ball>(); } }
	public static ScoreKeeper Score { get { return Game.Find<ScoreKeeper>(); } }

	/// <summary>From a fresh start through New Game, the Fairplay Cup and Play to the match, with
	/// the first-play tutorial and the count passed.</summary>
	public static Game ToMatch(int seed = 1, Game game = null)
	{
		game = game ?? new Game(seed);
		game.Click("New Game Button");
		game.Click("Fairplay Cup");
		game.Click("Play Button");
		game.Click("Play Button");
		game.WaitFor(() => game.Scene == "Match", 5);
		game.Step(2);
		game.Click("Tutorial Next Button");
		game.Click("Tutorial Done Button");
		game.WaitFor(() => Time.timeScale == 1);
		return game;
	}

	/// <summary>Waits for the next ball to be bowled and to reach the given percent of its path.</summary>
	public static void WaitForBall(Game game, float percent = 0)
	{
		game.WaitFor(() => Ball.isBowling && !Ball.isHit && Ball.GetPercent() >= percent);
	}

	/// <summary>Sends the next ball down the named path, as the bowler would after SetBall.</summary>
	public static void Deliver(Game game, string path, bool wide = false, bool noBall = false)
	{
		game.WaitFor(() => !Ball.isBowling);
		WaitForBall(game);
		Ball.ballType = path;
		Ball.GetBallLength();
		Ball.GetBallSide();
		Ball.isWideBall = wide;
		Ball.isNoBall = noBall;
		LBWCheck.LBenable = path.Contains("LB");
		Ball.Bowl();
	}

	[Fact]
	public void TutorialCountAndABallHitByTheKeyMovesTheScore()
	{
		Game game = new Game();
		game.Click("New Game Button");
		game.Click("Fairplay Cup");
		game.Click("Play Button");
		game.Click("Play Button");
		game.WaitFor(() => game.Scene == "Match", 5);
		game.Step(2);
		Assert.Equal(0, Game.Find("TutorialScreen").transform.position.x);
		Assert.Equal(0, Time.timeScale);
		game.Click("Tutorial Next Button");
		Assert.Equal(0, Game.Find("TutorialScreen2").transform.position.x);
		game.Click("Tutorial Done Button");
		Assert.Equal("3", Game.Find("321Counter").GetComponent<TextMesh>().text);
		WaitForBall(game);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("", Game.Find("321Counter").GetComponent<TextMesh>().text);

		WaitForBall(game, 94);
		game.Key(KeyCode.W);
		Assert.True(Ball.isHit);
		Assert.Contains("Helicopter", Ball.shotType);
		game.WaitFor(() => Score.Balls == 1);
		Assert.True(Score.Runs > 0 || Score.Wickets == 1);
	}
}

public class MatchPlayTests
{
	static Ball Ball { get { return MatchTests.Ball; } }
	static ScoreKeeper Score { get { return MatchTests.Score; } }

	[Fact]
	public void PauseStopsTheMatchAndResumeRestartsIt()
	{
		Game game = MatchTests.ToMatch();
		MatchTests.WaitForBall(game);
		game.Click("Pause Button");
		Assert.Equal(0, Game.Find("PauseScreen").transform.position.y);
		Assert.Equal(0, Time.timeScale);
		Assert.True(MopubAds.BannerShown);
		float percent = Ball.GetPercent();
		game.Wait(1);
		Assert.Equal(percent, Ball.GetPercent());
		game.Click("Resume Button");
		Assert.Equal(100, Game.Find("PauseScreen").transform.position.y);
		Assert.Equal(1, Time.timeScale);
		Assert.False(MopubAds.BannerShown);
	}

	[Fact]
	public void APowerShotIsPlayedAndSpentFromTheBalance()
	{
		Game game = MatchTests.ToMatch();
		game.Click("PowerShotButton");
		Assert.True(Game.Find<BatsmanControl>().PowerMode);
		MatchTests.WaitForBall(game, 94);
		game.Key(KeyCode.W);
		Assert.True(Ball.isHit);
		Assert.DoesNotContain("Run", Ball.shotType);
		game.WaitFor(() => !Ball.isBowling);
		Assert.False(Game.Find<BatsmanControl>().PowerMode);
		Assert.Equal(24, PlayerPrefs.GetInt("PowerShotbalance"));
		Assert.Equal("24", Game.Find("PowerShotBalance").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void NoPowerModeWithoutABalance()
	{
		Game game = MatchTests.ToMatch();
		game.M.PowerShotBalance = 0;
		game.Click("PowerShotButton");
		Assert.False(Game.Find<BatsmanControl>().PowerMode);
	}

	[Fact]
	public void AHitNeedsTheShotsWindowAndAMatchingSide()
	{
		Game game = MatchTests.ToMatch();
		MatchTests.Deliver(game, "GoodOffBall1");
		MatchTests.WaitForBall(game, 60);
		game.Key(KeyCode.W);
		Assert.False(Ball.isHit);

		MatchTests.Deliver(game, "GoodLegBall1");
		MatchTests.WaitForBall(game, 94);
		game.Key(KeyCode.D);
		Assert.False(Ball.isHit);

		MatchTests.Deliver(game, "GoodLegBall1");
		MatchTests.WaitForBall(game, 94);
		game.Key(KeyCode.A);
		Assert.True(Ball.isHit);
	}

	[Fact]
	public void WideAndNoBallScoreARunWithoutCountingInTheOverAndANoBallBringsAFreeHit()
	{
		Game game = MatchTests.ToMatch();
		MatchTests.Deliver(game, "GoodOffWide", wide: true);
		game.WaitFor(() => !Ball.isBowling);
		Assert.Equal(1, Score.Runs);
		MatchTests.Deliver(game, "GoodOffBall1", noBall: true);
		game.WaitFor(() => !Ball.isBowling);
		Assert.Equal(2, Score.Runs);
		MatchTests.WaitForBall(game);
		Assert.Equal(0, Score.Balls);
		Assert.True(Ball.isFreeHit);
		Assert.Equal("FREE HIT", Game.Find("ScoreLabel").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void BowledIsOutButNotOffAFreeHit()
	{
		Game game = MatchTests.ToMatch();
		MatchTests.Deliver(game, "GoodMiddleBall1");
		game.WaitFor(() => StumpControl.isBowled);
		game.WaitFor(() => Score.Wickets == 1);

		MatchTests.Deliver(game, "GoodMiddleBall1");
		Ball.isFreeHit = true;
		game.WaitFor(() => StumpControl.isBowled);
		MatchTests.Deliver(game, "GoodOffBall1");
		Assert.Equal(1, Score.Wickets);
		Assert.Equal(2, Score.Balls);
	}

	[Theory]
	[InlineData("GoodMiddleBall1LB", 1)]
	[InlineData("GoodOffBall1LB", 0)]
	public void AnLbwAppealIsOutOnlyWhenTheBallIsInLine(string path, int wickets)
	{
		Game game = MatchTests.ToMatch();
		MatchTests.Deliver(game, path);
		game.WaitFor(() => LBWCheck.LegHit);
		MatchTests.Deliver(game, "GoodOffBall1");
		Assert.Equal(wickets, Score.Wickets);
		Assert.Equal(1, Score.Balls);
	}

	[Fact]
	public void TheChaseIsWonOnTheTargetAndLostOnTenWicketsOrTheLastOver()
	{
		Game game = MatchTests.ToMatch();
		Score.UpdateOver();
		Score.UpdateScore(game.M.TargetScore);
		Assert.True(Score.isDecided);
		game.WaitFor(() => game.Scene == "LevelWin", 3);
		Assert.Equal(10, game.M.byWickets);
		Assert.Equal(game.M.TargetScore * 3f, game.M.RRate);

		game = MatchTests.ToMatch();
		for (int i = 0; i < 9; i++) Score.UpdateWickets();
		Assert.False(Score.isDecided);
		Score.UpdateScore(5);
		Score.UpdateWickets();
		game.WaitFor(() => game.Scene == "LevelLose", 3);
		Assert.Equal(game.M.TargetScore - 5, game.M.byRuns);

		game = MatchTests.ToMatch();
		game.M.TotalOvers = 2;
		for (int i = 0; i < 11; i++) Score.UpdateOver();
		Assert.False(Score.isDecided);
		Assert.Equal("1.5", Game.Find("Overs").GetComponent<TextMesh>().text);
		Score.UpdateOver();
		Assert.True(Score.isDecided);
		game.WaitFor(() => game.Scene == "LevelLose", 3);
	}

	[Fact]
	public void EachOverBringsOnTheOtherBowler()
	{
		Game game = MatchTests.ToMatch();
		BowlerChanger changer = Game.Find<BowlerChanger>();
		Assert.Equal(BowlerControl.Type.Fast, changer.CurrentBowler.BowlerType);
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
