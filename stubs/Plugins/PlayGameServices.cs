// Stand-in for the Google Play Games sign-in service: signed out, unless a test's own call to
// authenticate signs in; achievements and scores are only printed.
using UnityEngine;

public class GPGPlayerInfo
{
	public string playerId;
}

public static class PlayGameServices
{
	static bool signedIn;

	public static void authenticate() { signedIn = true; }
	public static bool isSignedIn() { return signedIn; }
	public static GPGPlayerInfo getLocalPlayerInfo() { return new GPGPlayerInfo { playerId = "stand-in-player" }; }
	public static void unlockAchievement(string achievementId) { Engine.Print("Achievement unlocked: " + achievementId); }
	public static void submitScore(string leaderboardId, long score) { Engine.Print("Leaderboard " + leaderboardId + ": " + score); }
}
