/*
 * Checks that reporting stars keeps each level's best: level 1 reported 2 then 1 keeps 2, level 18
 * reported 1 then 3 keeps 3, and the total over levels 1, 18 and 54 is 2 + 3 + 2 = 7.
 */
using UnityEngine;
using Xunit;

public class AchievementTests
{
	[Fact]
	public void BestStarsAreKeptPerLevelAndSummedOverLevels()
	{
		new Game();
		AchievementManager.ReportStars(1, 2);
		AchievementManager.ReportStars(1, 1);
		AchievementManager.ReportStars(18, 1);
		AchievementManager.ReportStars(18, 3);
		AchievementManager.ReportStars(54, 2);
		Assert.Equal(2, PlayerPrefs.GetInt("Level1Stars"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level18Stars"));
		Assert.Equal(7, AchievementManager.CalculateTotalStarsScored());
	}
}
