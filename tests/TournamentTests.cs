/*
 * Walks the menus from the intro through cup choice, player and opponent selection, match-up,
 * loading, the semifinal and final screens, and Continue after a restart. ToOpponents and
 * ToMatchUp build the shared starting points, and Y reads a popup's height, where 0 means shown
 * and 100 hidden. Tests change Round, MatchNo and PlayerPrefs directly, then reload a screen with
 * a Load method and two Steps. The assertions therefore read what that screen sets up when it
 * loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TournamentTests
{
	static float Y(string name) { return Game.Find(name).transform.position.y; }

	/// <summary>From a fresh start to the Fairplay Cup's opponents screen.</summary>
	static Game ToOpponents()
	{
		Game game = new Game();
		game.Click("New Game Button");
		game.Click("Fairplay Cup");
		return game;
	}

	/// <summary>
	/// One step past ToOpponents: Play on the opponents screen reaches MatchUp with Round 1 and
	/// MatchNo 1 saved, which Continue and the confirm popups rely on.
	/// </summary>
	static Game ToMatchUp()
	{
		Game game = ToOpponents();
		game.Click("Play Button");
		return game;
	}

	[Fact]
	public void NewGameGoesStraightToCupsOrAsksFirstMidTournament()
	{
		Game game = ToMatchUp();
		// Restarting after a match-up has been reached makes New Game ask first; Yes clears Round
		// to 0.
		game.Start();
		game.Click("New Game Button");
		Assert.Equal("Intro", game.Scene);
		Assert.Equal(0, Y("ConfirmPopUp"));
		game.Click("Yes Button");
		Assert.Equal("TournamentSelection", game.Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("Round"));
	}

	[Fact]
	public void UnlockedCupOpensItsOpponentsAndArmsTheTutorialOnce()
	{
		Game game = ToOpponents();
		Assert.Equal("OpponentTeamSelection", game.Scene);
		Assert.Equal("Fairplay Cup", PlayerPrefs.GetString("CurrentTournament"));
		// prefsChek is read with a default of 5, so getting 0 back shows the key was written and
		// not just missing.
		Assert.Equal("Done", PlayerPrefs.GetString("FPOnce"));
		Assert.Equal(0, PlayerPrefs.GetInt("prefsChek", 5));
	}

	[Fact]
	public void LockedCupShowsItsPopupAndAnotherCupMidTournamentAsksToConfirm()
	{
		Game game = ToMatchUp();
		// Locked cups show the Locked sprite and open CCPopup, which OK hides; clicking the other
		// locked cup shows it again. Once Champions is unlocked mid-tournament, choosing it asks
		// to confirm, and Yes goes to its opponents with Round reset.
		PlayerPrefs.SetInt("Champions Cup", 0);
		PlayerPrefs.SetInt("Power Cup", 0);
		game.M.LoadTournamentSelection();
		game.Step(2);
		Assert.Equal("Champions Cup Locked", Game.Find("Champions Cup").GetComponent<SpriteRenderer>().sprite.name);
		game.Click("Champions Cup");
		Assert.Equal(0, Y("CCPopup"));
		game.Click("CCPopup OK Button");
		Assert.Equal(100, Y("CCPopup"));
		game.Click("Power Cup");
		Assert.Equal(0, Y("CCPopup"));

		PlayerPrefs.SetInt("Champions Cup", 1);
		game.M.LoadTournamentSelection();
		game.Step(2);
		game.Click("Champions Cup");
		Assert.Equal(0, Y("ConfirmPopUp"));
		Assert.Equal("OpponentSelectScreen", Game.Find("Yes Button").GetComponent<Button>().Action);
		game.Click("Yes Button");
		Assert.Equal("OpponentTeamSelection", game.Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("Round"));
		Assert.Equal("Champions Cup", PlayerPrefs.GetString("CurrentTournament"));
	}

	[Fact]
	public void TrophyCabinetSwapsWithTheCupsAndLightsWonCups()
	{
		Game game = new Game();
		// Champions Cup at 2 counts as won, so its trophy and spotlight show, while Fairplay,
		// still at 1, is drawn locked.
		PlayerPrefs.SetInt("Champions Cup", 2);
		game.Click("New Game Button");
		Assert.Equal("Champions Cup Trophy", Game.Find("Champions Cup Trophy").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Fairplay Cup Trophy Locked", Game.Find("Fairplay Cup Trophy").GetComponent<SpriteRenderer>().sprite.name);
		Assert.NotNull(Game.Find("Champions Cup Spotlight"));
		Assert.Null(Game.Find("Fairplay Cup Spotlight"));
		game.Click("Trophy Cabinet Button");
		// The cabinet and the cup screen swap by moving to x 0, and TrophyCabinetVisible follows
		// the swap.
		Assert.Equal(0, Game.Find("TrophyCabinet").transform.position.x);
		Assert.True(game.M.TrophyCabinetVisible);
		game.Click("Cabinet Back Button");
		Assert.Equal(0, Game.Find("TournamentSelectScreen").transform.position.x);
		Assert.False(game.M.TrophyCabinetVisible);

		// The Champions and Power Cups won without the Fairplay Cup.
		PlayerPrefs.SetInt("Power Cup", 2);
		// Each won trophy lights on its own, and Fairplay stays locked.
		game.M.LoadTournamentSelection();
		game.Step(2);
		Assert.Equal("Champions Cup Trophy", Game.Find("Champions Cup Trophy").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Power Cup Trophy", Game.Find("Power Cup Trophy").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Fairplay Cup Trophy Locked", Game.Find("Fairplay Cup Trophy").GetComponent<SpriteRenderer>().sprite.name);
		Assert.NotNull(Game.Find("Power Cup Spotlight"));
		Assert.Null(Game.Find("Fairplay Cup Spotlight"));
	}

	[Fact]
	public void PlayerTeamMarkerFollowsTheClickAndContinueGoesOn()
	{
		Game game = ToMatchUp();
		game.M.LoadPlayerSelectScene();
		game.Step(2);
		// TeamSelected is moved under the chosen team, India by default, and the label shows the
		// name in upper case.
		Assert.Equal(Game.Find("India").transform, Game.Find("TeamSelected").transform.parent);
		game.Click("Australia");
		Assert.Equal(Game.Find("Australia").transform, Game.Find("TeamSelected").transform.parent);
		Assert.Equal("AUSTRALIA", Game.Find("SelectedTeam").GetComponent<TextMesh>().text);
		game.Click("Continue Button");
		Assert.Equal("OpponentTeamSelection", game.Scene);

		// In round 3, changing team asks to confirm. Picking Australia again, the team already
		// chosen, goes straight to the semifinal screen.
		game.M.Round = 3;
		game.M.LoadPlayerSelectScene();
		game.Step(2);
		game.Click("England");
		game.Click("Continue Button");
		Assert.Equal(0, Y("ConfirmPopUp"));
		game.Click("Australia");
		game.Click("Continue Button");
		Assert.Equal("SemifinalFinalScreen", game.Scene);
	}

	[Fact]
	public void OpponentsAreEightOthersSavedWithTheCurrentOneSelected()
	{
		Game game = ToOpponents();
		// Eight distinct teams are saved as OTeam0 to OTeam7, and none is India. saved[0] is
		// current, unlocked and under Team1; saved[1] is next and locked.
		string[] saved = Enumerable.Range(0, 8).Select(i => PlayerPrefs.GetString("OTeam" + i)).ToArray();
		Assert.Equal(8, saved.Distinct().Count());
		Assert.DoesNotContain("India", saved);
		Assert.Equal(saved[0], game.M.OppositeTeam);
		Assert.Equal(saved[1], game.M.NextOpponentTeam);
		Assert.False(Game.Find(saved[0]).GetComponent<OppTeamSelect>().isLocked);
		Assert.True(Game.Find(saved[1]).GetComponent<OppTeamSelect>().isLocked);
		Assert.Equal(Game.Find(saved[0]).transform, Game.Find("TeamSelected").transform.parent);
		Assert.Equal(Game.Find("Team1").transform, Game.Find(saved[0]).transform.parent);

		// After a match-up, a beaten team is unlocked on the next visit and can be picked again.
		game.Click("Play Button");
		// Both the saved key and OpponentTeamsState mark saved[0] beaten, so the reload moves the
		// current team to saved[1]. Clicking saved[0] still picks it, and Play keeps MatchNo at 1.
		PlayerPrefs.SetInt(saved[0], 1);
		game.M.OpponentTeamsState[saved[0]] = 1;
		game.M.LoadOpponentSelectScene();
		game.Step(2);
		Assert.Equal(saved[1], game.M.OppositeTeam);
		game.Click(saved[0]);
		Assert.Equal(saved[0], game.M.OppositeTeam);
		game.Click("Play Button");
		Assert.Equal("MatchUp", game.Scene);
		Assert.Equal(1, game.M.MatchNo);
	}

	[Fact]
	public void MatchUpShowsBothTeamsAndATargetFromTheCupsRange()
	{
		Game game = ToMatchUp();
		Assert.Equal("MatchUp", game.Scene);
		Assert.Equal("India", Game.Find("PlayerTeam").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(game.M.OppositeTeam, Game.Find("OpponentTeam").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Fairplay Cup Trophy", Game.Find("Trophy").GetComponent<SpriteRenderer>().sprite.name);
		// The shown target is parsed back from its text and must equal TargetScore and fall in
		// Fairplay's round-one range of 30–40.
		int target = int.Parse(Game.Find("TargetScore").GetComponent<TextMesh>().text);
		Assert.Equal(game.M.TargetScore, target);
		Assert.InRange(target, 30, 40);
		Assert.Equal("Round 1: Match 1", PlayerPrefs.GetString("MatchType"));

		// In round 3, Back on the match-up leads to the semifinal screen instead.
		game.M.Round = 3;
		game.M.LoadMatchUpScreen();
		game.Step(2);
		Assert.Equal("LoadSemifinalFinalScreen", Game.Find("Back Button").GetComponent<Button>().Action);
	}

	[Fact]
	public void LoadingCountsUpThenLoadsTheMatch()
	{
		Game game = ToMatchUp();
		game.Click("Play Button");
		Assert.Equal("Loading", game.Scene);
		game.Step(4);
		// The label is split on spaces and '%' and token 1 is taken as the percent, so it must be
		// shaped like "word N%". The value must be above 0 after four Steps and higher after four
		// more.
		int first = int.Parse(Game.Find("Loading Label").GetComponent<TextMesh>().text.Split(' ', '%')[1]);
		game.Step(4);
		int later = int.Parse(Game.Find("Loading Label").GetComponent<TextMesh>().text.Split(' ', '%')[1]);
		Assert.True(later > first && first > 0);
		game.WaitFor(() => game.Scene == "Match", 5);
	}

	[Fact]
	public void SemifinalScreenLocksTheFinalUntilTheSemifinalIsWon()
	{
		Game game = ToMatchUp();
		game.M.Round = 3;
		// Round 3 with MatchNo 0 shows the semifinal opponent's "_Semi" sprite with the final
		// locked. Round 4 shows the final opponent, and Play sets Final Match.
		game.M.MatchNo = 0;
		game.M.LoadSemifinalFinalScreen();
		game.Step(2);
		string semi = PlayerPrefs.GetString("SemiFinalOppositeTeam");
		Assert.Equal(semi + "_Semi", Game.Find("SemifinalTeam").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Single_Team_locked_3", Game.Find("FinalTeam").GetComponent<SpriteRenderer>().sprite.name);
		game.Click("Play Button");
		Assert.Equal("MatchUp", game.Scene);
		Assert.Equal(semi, game.M.OppositeTeam);
		Assert.Equal("Semi-Final Match", game.M.MatchType);

		game.M.Round = 4;
		game.M.LoadSemifinalFinalScreen();
		game.Step(2);
		string final = PlayerPrefs.GetString("FinalOppositeTeam");
		Assert.Equal(final + "_Semi", Game.Find("FinalTeam").GetComponent<SpriteRenderer>().sprite.name);
		game.Click("Play Button");
		Assert.Equal(final, game.M.OppositeTeam);
		Assert.Equal("Final Match", game.M.MatchType);
	}

	[Fact]
	public void ContinueBringsBackTheSavedTournamentAfterARestart()
	{
		Game game = ToMatchUp();
		string opponent = game.M.OppositeTeam;
		string[] saved = Enumerable.Range(0, 8).Select(i => PlayerPrefs.GetString("OTeam" + i)).ToArray();
		// Continue after a restart must restore the cup, round, match, opponent and the saved
		// order of all eight teams, and draw a target from the same 30–40 range.
		game.Start();
		game.Click("Continue Button");
		Assert.Equal("MatchUp", game.Scene);
		Assert.Equal("Fairplay Cup", game.M.TournamentName);
		Assert.Equal(1, game.M.Round);
		Assert.Equal(1, game.M.MatchNo);
		Assert.Equal(opponent, game.M.OppositeTeam);
		Assert.Equal(saved, game.M.OpponentTeamsNames.ToArray());
		Assert.InRange(game.M.TargetScore, 30, 40);
	}

	[Fact]
	public void AMatchReachedThroughContinueShowsItsCupsTutorialAndPlaysTheMusic()
	{
		Game game = new Game();
		// With tutorialCount at 1, a Champions Cup match reached through restart and Continue must
		// open the second tutorial screen and switch to InGameSound, with no exception logged.
		PlayerPrefs.SetInt("tutorialCount", 1);
		game.Click("New Game Button");
		game.Click("Champions Cup");
		game.Click("Play Button");
		game.Start();
		MatchManager.CNDoneStatic = null; // as in a new process
		game.Click("Continue Button");
		game.Click("Play Button");
		game.WaitFor(() => game.Scene == "Match", 5);
		game.Step(2);
		Assert.Equal(0, Game.Find("TutorialScreen2").transform.position.x);
		game.Click("Tutorial Done Button");
		Assert.Equal("InGameSound", game.M.GetComponent<AudioSource>().clip.name);
		Assert.False(game.Logged("Exception"));
	}
}
