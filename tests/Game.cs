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
