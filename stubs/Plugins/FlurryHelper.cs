// Stand-in for the Flurry analytics helper: logs each event.
using UnityEngine;

public static class FlurryHelper
{
	public static void LogEvent(string eventName) { Engine.Print("Flurry event: " + eventName); }
	public static void LogEvent(string eventName, string[] parameters) { Engine.Print("Flurry event: " + eventName + " " + string.Join(" ", parameters)); }
}
