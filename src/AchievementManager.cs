using UnityEngine;

/// <summary>
/// Keeps the best stars of each level in PlayerPrefs (18 levels a cup, three cups) and sums them;
/// records achievements and reports them, and the stars total, when signed in to Play Games.
/// </summary>
public class AchievementManager : MonoBehaviour {

	public static int TotalStarsScored;
	public string LeaderboardId = "TotalStars";

	const int LevelCount = 54;

	public static void LogAchievement (string name) {
		PlayerPrefs.SetInt("Achievement " + name, 1);
		if(PlayGameServices.isSignedIn())
			PlayGameServices.unlockAchievement(name);
	}

	/// <summary>
	/// Only a better result replaces the stars saved for the level.
	/// </summary>
	public static void ReportStars (int level, int stars) {
		if(stars > PlayerPrefs.GetInt("Level" + level + "Stars", 0))
			PlayerPrefs.SetInt("Level" + level + "Stars", stars);
	}

	public static int CalculateTotalStarsScored () {
		int total = 0;
		for(int level = 1; level <= LevelCount; level++)
			total += PlayerPrefs.GetInt("Level" + level + "Stars", 0);
		return total;
	}

	public void submitForLeaderboard (int score) {
		if(PlayGameServices.isSignedIn())
			PlayGameServices.submitScore(LeaderboardId, score);
	}
}
