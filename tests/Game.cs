using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host's scenes on a fresh PlayerPrefs file of the test's own and drives
/// them as the host's commands do.</summary>
public class Game
{
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "cricket-test-" + Guid.NewGuid() + ".json");

	public Game(int seed = 1, bool start = true)
	{
		Engine.PrefsFile = Prefs;
		Engine.WwwRedirect = "http://127.0.0.1:9";
		Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Engine.Output = line => { };
		UnityEngine.Random.seed = seed;
		if (start) Start();
	}

	/// <summary>Starts (or starts again, as a second run would) on the same PlayerPrefs file.</summary>
	public void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.LoadFirstScene("Intro");
		Step();
	}

	public MatchManager M { get { return (MatchManager)UnityEngine.Object.FindObjectOfType(typeof(MatchManager)); } }
	public string Scene { get { return Application.loadedLevelName; } }
	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
	public bool Logged(string text) { return Engine.Lines.Any(l => l.Contains(text)); }

	public void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++) Engine.Step(Program.FrameTime);
	}

	public void Click(string name)
	{
		Assert.True(Engine.Click(name), "nothing to click named " + name);
		Step(2);
	}

	public void Key(KeyCode key)
	{
		Engine.HoldKeys(key);
		Step(2);
	}

	public void Wait(float seconds) { Program.Wait(seconds); }

	/// <summary>Runs frames until the condition holds; fails after the given game-play seconds.</summary>
	public void WaitFor(Func<bool> condition, float seconds = 30)
	{
		for (int i = 0; i < seconds * 30 && !condition(); i++) Step();
		Assert.True(condition(), "condition not met in time; scene " + Scene);
	}
}

/// <summary>Plays the Match scene as a player would.</summary>
public static class Play
{
	public static Ball BallInPlay { get { return Game.Find<Ball>(); } }
	public static ScoreKeeper Score { get { return Game.Find<ScoreKeeper>(); } }

	/// <summary>From a fresh start through New Game, the Fairplay Cup and Play to the match's
	/// first-play tutorial.</summary>
	public static Game ToTutorial(Game game = null)
	{
		game = game ?? new Game();
		game.Click("New Game Button");
		game.Click("Fairplay Cup");
		game.Click("Play Button");
		game.Click("Play Button");
		game.WaitFor(() => game.Scene == "Match", 5);
		game.Step(2);
		return game;
	}

	/// <summary>To the match, with the first-play tutorial and the count passed.</summary>
	public static Game ToMatch(Game game = null)
	{
		game = ToTutorial(game);
		game.Click("Tutorial Next Button");
		game.Click("Tutorial Done Button");
		game.WaitFor(() => Time.timeScale == 1);
		return game;
	}

	/// <summary>Waits for the next ball to be bowled and to reach the given percent of its path.</summary>
	public static void WaitForBall(Game game, float percent = 0)
	{
		game.WaitFor(() => BallInPlay.isBowling && !BallInPlay.isHit && BallInPlay.GetPercent() >= percent);
	}

	/// <summary>Sends the next ball down the named path, as the bowler would after SetBall.</summary>
	public static void Deliver(Game game, string path, bool wide = false, bool noBall = false)
	{
		game.WaitFor(() => !BallInPlay.isBowling);
		WaitForBall(game);
		BallInPlay.ballType = path;
		BallInPlay.GetBallLength();
		BallInPlay.GetBallSide();
		BallInPlay.isWideBall = wide;
		BallInPlay.isNoBall = noBall;
		LBWCheck.LBenable = path.Contains("LB");
		BallInPlay.Bowl();
	}

	/// <summary>Wins the match under way off a wide, with the target set to one run.</summary>
	public static void Win(Game game)
	{
		game.M.TargetScore = 1;
		Deliver(game, "GoodOffWide", wide: true);
		game.WaitFor(() => game.Scene == "LevelWin", 10);
		game.Step();
	}
}
