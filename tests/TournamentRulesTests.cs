/*
 * Checks the tournament rules without playing matches: which opponent is current or next given
 * each team's saved state, the random semifinal and final draw, and the target-score ranges by
 * cup, round and match. WithStates builds an eight-team list A to H and saves one state per team
 * under its name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TournamentRulesTests
{
	static readonly string[] Opponents = { "A", "B", "C", "D", "E", "F", "G", "H" };

	/// <summary>
	/// states needs at least eight values; a state of 1 marks a beaten team that the opponent
	/// searches skip.
	/// </summary>
	static MatchManager WithStates(Game game, params int[] states)
	{
		MatchManager m = game.M;
		m.OpponentTeamsNames = new List<string>(Opponents);
		for (int i = 0; i < 8; i++) PlayerPrefs.SetInt(Opponents[i], states[i]);
		return m;
	}

	[Fact]
	public void CurrentAndNextOpponentSkipTeamsBeatenAndWrapAround()
	{
		Game game = new Game();
		// With A and B beaten, C is both current and next after B. In the second case only A and H
		// are open, so next after H wraps to A and next after A is H. With every team beaten, next
		// returns the given team D.
		MatchManager m = WithStates(game, 1, 1, 2, 0, 0, 0, 0, 0);
		Assert.Equal("C", m.GetCurrentOpponentTeam());
		m.OppositeTeam = "B";
		Assert.Equal("C", m.GetNextOpponentTeam());

		m = WithStates(game, 0, 1, 1, 1, 1, 1, 1, 0);
		m.OppositeTeam = "H";
		Assert.Equal("A", m.GetNextOpponentTeam());
		m.OppositeTeam = "A";
		Assert.Equal("H", m.GetNextOpponentTeam());

		m = WithStates(game, 1, 1, 1, 1, 1, 1, 1, 1);
		m.OppositeTeam = "D";
		Assert.Equal("D", m.GetNextOpponentTeam());
	}

	[Fact]
	public void SemifinalAndFinalOpponentsAreDistinctAndNeverThePlayer()
	{
		Game game = new Game();
		// The draw is random, so it runs twenty times; each draw must avoid the player, keep the
		// two opponents apart and save the final one.
		for (int i = 0; i < 20; i++)
		{
			game.M.PlayerTeam = "Australia";
			game.M.SetSemiFinalTeams();
			Assert.NotEqual("Australia", game.M.SemiFinalOppTeam);
			Assert.NotEqual("Australia", game.M.FinalOppTeam);
			Assert.NotEqual(game.M.SemiFinalOppTeam, game.M.FinalOppTeam);
			Assert.Equal(game.M.FinalOppTeam, PlayerPrefs.GetString("FinalOppositeTeam"));
		}
	}

	/// <summary>
	/// Fairplay spans 30–40 in round 1 match 1 and 80–90 in round 2 match 3; an unknown cup gives
	/// (0, 0).
	/// </summary>
	[Theory]
	[InlineData("Fairplay Cup", 1, 1, 30, 40)]
	[InlineData("Fairplay Cup", 2, 3, 80, 90)]
	[InlineData("Champions Cup", 1, 8, 85, 95)]
	[InlineData("Power Cup", 3, 1, 155, 165)]
	[InlineData("Power Cup", 4, 1, 165, 175)]
	[InlineData("Other Cup", 1, 1, 0, 0)]
	public void TargetRangeIsLookedUpByCupRoundAndMatch(string cup, int round, int match, float low, float high)
	{
		new Game();
		Vector2 range = Game.Find<TargetScoreSettings>().GetScoreRange(cup, round, match);
		Assert.Equal(low, range.x);
		Assert.Equal(high, range.y);
	}

	[Theory]
	[InlineData("Fairplay Cup", 65)]
	[InlineData("Champions Cup", 85)]
	[InlineData("Power Cup", 105)]
	public void RoundTwoBeforeItsFirstMatchTakesRoundOnesLastRangeAndShowsTheBounce(string cup, float low)
	{
		new Game();
		// ShowBBB is cleared first so the test can see GetScoreRange set it. Match 0 of round 2
		// gets a range 10 wide, starting at round one's last low value: for example, 65–75 for
		// Fairplay.
		MatchManager.ShowBBB = false;
		Vector2 range = Game.Find<TargetScoreSettings>().GetScoreRange(cup, 2, 0);
		Assert.Equal(low, range.x);
		Assert.Equal(low + 10, range.y);
		Assert.True(MatchManager.ShowBBB);
	}
}
