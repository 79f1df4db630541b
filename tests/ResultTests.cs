/*
 * Drives a match to its end through the shared Play helpers and checks what the level-end screens
 * show and save: stars and margin text on a win, runs short on a loss, the round moving on after
 * match eight, the Next, Replay and team-change buttons, the final's trophy and cup unlocks, and
 * the share buttons online and offline. Each test starts from ToMatch and reads results back
 * through PlayerPrefs, Game.Find and the log lines that Game.Logged searches. The assertions
 * therefore depend on the saved keys and object names staying exactly as written here.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ResultTests
{
	/// <summary>
	/// Reads a found object's height; the popup checks below treat 0 as shown and 100 as moved
	/// away, and a name that Game.Find cannot find makes this throw.
	/// </summary>
	static float Y(string name) { return Game.Find(name).transform.position.y; }

	[Fact]
	public void AWinShowsStarsAndMarginAndSavesTheOpponentAndStars()
	{
		Game game = ToMatch();
		string opponent = game.M.OppositeTeam;
		// Authentication is called before Win, ahead of the leaderboard line checked at the end.
		PlayGameServices.authenticate();
		Win(game);
		int stars = game.M.GetWinStars();
		// A win by 10 wickets earns the top rating: Star3 exists and Star1 does not, and 3 is also
		// what Level1Stars and TotalStarsScored hold after this first level.
		Assert.Equal(3, stars);
		Assert.NotNull(Game.Find("Star3"));
		Assert.Null(Game.Find("Star1"));
		Assert.Equal(" BY 10 WICKETS", Game.Find("Match Status").GetComponent<TextMesh>().text);
		// A win saves the opponent's state as 1, while the loss test expects 2 for the same key;
		// TournamentRulesTests treats 1 as beaten when it picks the next opponent.
		Assert.Equal(1, PlayerPrefs.GetInt(opponent));
		Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
		Assert.Equal(3, PlayerPrefs.GetInt("TotalStarsScored"));
		Assert.True(game.Logged("Leaderboard TotalStars: 3"));
		// Round stays 1 after an ordinary win; only a win in match 8 moves it to 2, as the next
		// test shows.
		Assert.Equal(1, PlayerPrefs.GetInt("Round"));
	}

	[Fact]
	public void ALossOnTheLastOverShowsTheRunsShortAndSavesTheOpponent()
	{
		Game game = ToMatch();
		string opponent = game.M.OppositeTeam;
		// With one over there are six deliveries. The runs-short text equals the full TargetScore,
		// so these balls score nothing.
		game.M.TotalOvers = 1;
		for (int i = 0; i < 6; i++) Deliver(game, "GoodOffBall1");
		// One more Step runs after LevelLose loads, before its texts are read.
		game.WaitFor(() => game.Scene == "LevelLose", 10);
		game.Step();
		// The loss text breaks the line after BY, unlike the win's single-line text; for example,
		// a target of 35 reads " BY\n 35 RUNS".
		Assert.Equal(" BY\n " + game.M.TargetScore + " RUNS", Game.Find("Match Status").GetComponent<TextMesh>().text);
		Assert.Equal(2, PlayerPrefs.GetInt(opponent));
	}

	[Fact]
	public void WinningTheEighthMatchMovesTheRoundOnAndItsReplayKeepsATarget()
	{
		Game game = ToMatch();
		// MatchNo 8 makes this win the last of the round, so Round goes from 1 to 2 and MatchNo
		// resets to 0.
		game.M.MatchNo = 8;
		Win(game);
		Assert.Equal(2, PlayerPrefs.GetInt("Round"));
		Assert.Equal(0, PlayerPrefs.GetInt("MatchNo"));

		game.Click("Replay Button");
		game.Click("Replay Yes Button");
		Assert.Equal("MatchUp", game.Scene);
		// The replay gets a target in 65–75, which TournamentRulesTests shows as the Fairplay
		// Cup's range for round 2, match 0.
		Assert.InRange(game.M.TargetScore, 65, 75);
	}

	[Fact]
	public void NextReplayAndTeamChangeFromTheLevelEnd()
	{
		Game game = ToMatch();
		// These are read before the win: Next must move to exactly this team and take MatchNo from
		// 1 to 2.
		string next = game.M.NextOpponentTeam;
		string played = game.M.OppositeTeam;
		Win(game);
		game.Click("Next Button");
		Assert.Equal("MatchUp", game.Scene);
		Assert.Equal(next, game.M.OppositeTeam);
		Assert.Equal(2, game.M.MatchNo);

		// LoadMatch and WaitFor bring the test back into a match from MatchUp, so the level end
		// can be reached again.
		game.M.LoadMatch();
		game.WaitFor(() => game.Scene == "Match", 5);
		Win(game);
		game.Click("Replay Button");
		// Replay asks first. Its popup moves to y 0, and No sends it back to 100 without leaving
		// the screen; Yes then replays the opponent already moved to by Next.
		Assert.Equal(0, Y("Replay"));
		game.Click("Replay No Button");
		Assert.Equal(100, Y("Replay"));
		game.Click("Replay Button");
		game.Click("Replay Yes Button");
		Assert.Equal("MatchUp", game.Scene);
		Assert.Equal(next, game.M.OppositeTeam);

		game.M.LoadMatch();
		game.WaitFor(() => game.Scene == "Match", 5);
		Win(game);
		game.Click("TeamSelect Button");
		game.Click("TeamSelect Yes Button");
		Assert.Equal("PlayerTeamSelection", game.Scene);
		// The team played first differs from the next one, so the Next check above proved a real
		// change of opponent.
		Assert.NotEqual(played, next);
	}

	[Fact]
	public void ThePickedTeamIsSavedShownAndWornAndKeptOverARestart()
	{
		Game game = ToMatch();
		Win(game);
		game.Click("TeamSelect Button");
		game.Click("TeamSelect Yes Button");
		game.Click("England");
		game.Click("Continue Button");
		// The choice is saved as PlayerTeam, shown on the match-up sprite, and worn in the match
		// through TeamChanger, checked two Steps after the scene loads.
		Assert.Equal("England", PlayerPrefs.GetString("PlayerTeam"));
		game.Click("Play Button");
		Assert.Equal("England", Game.Find("PlayerTeam").GetComponent<SpriteRenderer>().sprite.name);
		game.Click("Play Button");
		game.WaitFor(() => game.Scene == "Match", 5);
		game.Step(2);
		Assert.Equal("England", Game.Find<TeamChanger>().CurrentTeamName);

		// A restart and a new Fairplay tournament keep the saved team, and neither knockout
		// opponent may be that team.
		game.Start();
		game.Click("New Game Button");
		game.Click("Yes Button");
		game.Click("Fairplay Cup");
		Assert.Equal("England", PlayerPrefs.GetString("PlayerTeam"));
		Assert.DoesNotContain("England", new[] { game.M.SemiFinalOppTeam, game.M.FinalOppTeam });
	}

	[Fact]
	public void NextAfterReplayingABeatenOpponentGoesToTheFirstUnbeatenAfterIt()
	{
		Game game = ToMatch();
		// The opponent list is copied before anything changes, so its indexes stay fixed for the
		// checks below.
		string[] saved = game.M.OpponentTeamsNames.ToArray();
		Win(game);
		game.M.LoadOpponentSelectScene();
		game.Step(2);
		// After saved[0] is beaten, the opponent screen preselects saved[1]. Replaying saved[0]
		// and winning again must not push Next past saved[1], and MatchNo must still become 2.
		Assert.Equal(saved[1], game.M.OppositeTeam);
		game.Click(saved[0]);
		game.Click("Play Button");
		game.M.LoadMatch();
		game.WaitFor(() => game.Scene == "Match", 5);
		Win(game);
		game.Click("Next Button");
		Assert.Equal(saved[1], game.M.OppositeTeam);
		Assert.Equal(2, game.M.MatchNo);
	}

	[Fact]
	public void WinningTheFinalShowsTheTrophyAndUnlocksTheNextCup()
	{
		Game game = new Game();
		// Champions Cup is set to 0 (locked) first, so the test can see the final win set it to 1.
		PlayerPrefs.SetInt("Champions Cup", 0);
		game.Click("New Game Button");
		game.Click("Fairplay Cup");
		// Round 4 makes the match-up a Final Match; TournamentTests uses round 3 for the
		// semifinal.
		game.M.Round = 4;
		game.M.LoadMatchUpScreen();
		game.Step(2);
		Assert.Equal("Final Match", game.M.MatchType);
		game.Click("Play Button");
		game.WaitFor(() => game.Scene == "Match", 5);
		game.Step(2);
		game.Click("Tutorial Next Button");
		game.Click("Tutorial Done Button");
		// A target of 1 lets a single wide decide the final.
		game.M.TargetScore = 1;
		Deliver(game, "GoodOffWide", wide: true);
		game.WaitFor(() => game.Scene == "WinningScreen", 10);
		game.Step();
		// After the final, the India crest and the Fairplay trophy (not the Power one) are shown.
		// Fairplay Cup becomes 2 (won) and Champions Cup 1 (unlocked), the starting balance of 25
		// rises to 30, and Round resets to 0.
		Assert.Equal("India", Game.Find("Winning Team").GetComponent<SpriteRenderer>().sprite.name);
		Assert.NotNull(Game.Find("Fairplay Trophy"));
		Assert.Null(Game.Find("Power Trophy"));
		Assert.Equal(2, PlayerPrefs.GetInt("Fairplay Cup"));
		Assert.Equal(1, PlayerPrefs.GetInt("Champions Cup"));
		Assert.Equal(30, PlayerPrefs.GetInt("PowerShotbalance"));
		Assert.Equal(0, PlayerPrefs.GetInt("Round"));
		game.Click("Continue Button");
		Assert.Equal("TournamentSelection", game.Scene);
	}

	[Fact]
	public void ShareButtonsLogAndOpenTheirPagesOrAlertOffline()
	{
		Game game = ToMatch();
		Win(game);
		game.Click("Facebook Button");
		game.Click("Twitter Button");
		game.Click("Mail Button");
		Assert.True(game.Logged("Flurry event: Facebook Ace Striker Cup -Round 1 -Level 1 -LevelWin"));
		Assert.True(game.Logged("feed=FB"));
		Assert.True(game.Logged("feed=Tweet"));
		Assert.True(game.Logged("Email composer: Ready to bat for your country?"));

		// Going offline and clearing the collected lines means the count of two covers only these
		// two clicks, one No Network alert each.
		Engine.Reachability = NetworkReachability.NotReachable;
		Engine.Lines.Clear();
		game.Click("Facebook Button");
		game.Click("Mail Button");
		Assert.Equal(2, Engine.Lines.Count(l => l.Contains("Alert: No Network!")));
	}
}
