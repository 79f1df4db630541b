// The host example: plays the Unity player's part. It loads Intro, then reads commands from stdin:
//   click NAME     click the active object of that name, then run two frames
//   key KEY        hold a key (A, D, W, Escape) for a frame, then release it for a frame
//   wait SECONDS   run frames of 1/30 s
//   look           list the active objects with their positions, texts and sprites
//   quit           end
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public const float FrameTime = 1f / 30;

	public static void Main()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.LoadFirstScene("Intro");
		Engine.Step(FrameTime);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "click":
					if (!Engine.Click(argument)) Console.WriteLine("nothing to click named '" + argument + "'");
					Engine.Step(FrameTime);
					Engine.Step(FrameTime);
					break;
				case "key":
					KeyCode key;
					if (!Enum.TryParse(argument, true, out key)) { Console.WriteLine("unknown key " + argument); break; }
					Engine.HoldKeys(key);
					Engine.Step(FrameTime);
					Engine.Step(FrameTime);
					break;
				case "wait":
					Wait(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "look":
					Look();
					break;
				case "quit":
					Engine.QuitRequested = true;
					break;
				case "":
					break;
				default:
					Console.WriteLine("commands: click NAME, key KEY, wait SECONDS, look, quit");
					break;
			}
		}
		PlayerPrefs.Save();
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.QuitRequested; i++) Engine.Step(FrameTime);
	}

	static void Look()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
		foreach (GameObject go in Scenes.ActiveObjects())
		{
			string line = "  " + go.name + " " + go.transform.position;
			TextMesh mesh = go.GetComponent<TextMesh>();
			UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
			UnityEngine.UI.Toggle toggle = go.GetComponent<UnityEngine.UI.Toggle>();
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (mesh != null && mesh.text != "") line += " text \"" + mesh.text + "\"";
			if (text != null) line += " text \"" + text.text + "\"";
			if (toggle != null) line += toggle.isOn ? " [x]" : " [ ]";
			if (sprite != null && sprite.sprite != null && sprite.enabled) line += " sprite " + sprite.sprite.name;
			Console.WriteLine(line);
		}
	}
}
