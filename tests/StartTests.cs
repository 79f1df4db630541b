/*
 * Covers the intro screen from a fresh launch: the values saved on first run, when Continue is
 * shown, the sound toggle, the rate and more-games links online and offline, the back key, and the
 * screen-size device check. Tests restart with game.Start and read state back through PlayerPrefs,
 * Game.Find and the engine's collected lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstRunSavesTheCupsAndBalanceHidesContinueAndPlaysMusic()
	{
		Game game = new Game();
		// A first run leaves every cup at 1 and the balance at 25; other tests treat 0 as locked
		// and 2 as won.
		Assert.Equal(1, PlayerPrefs.GetInt("Fairplay Cup"));
		Assert.Equal(1, PlayerPrefs.GetInt("Champions Cup"));
		Assert.Equal(1, PlayerPrefs.GetInt("Power Cup"));
		Assert.Equal(25, PlayerPrefs.GetInt("PowerShotbalance"));
		Assert.Null(Game.Find("Continue Button"));
		AudioSource music = game.M.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("IntroWinSound", music.clip.name);
		Assert.False(music.mute);

		// The first instance is kept because going to TournamentSelection and back must not create
		// a second MatchManager, and the balance must still read 25.
		MatchManager first = game.M;
		game.Click("New Game Button");
		Assert.Equal("TournamentSelection", game.Scene);
		game.Click("Back Button");
		Assert.Equal("Intro", game.Scene);
		Assert.Same(first, Assert.Single(Object.FindObjectsOfType(typeof(MatchManager))));
		Assert.Equal(25, PlayerPrefs.GetInt("PowerShotbalance"));
	}

	[Fact]
	public void ALaterRunWithATournamentInProgressShowsContinue()
	{
		Game game = new Game();
		// Round 1 saved before a restart counts as a tournament in progress, so Continue appears.
		PlayerPrefs.SetInt("Round", 1);
		game.Start();
		Assert.NotNull(Game.Find("Continue Button"));
	}

	[Fact]
	public void SoundButtonFlipsSpriteSavedStateAndEveryAudioSource()
	{
		Game game = new Game();
		game.Click("Sound Button");
		Assert.Equal("SoundOff", Game.Find("Sound Button").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		// Muting reaches every AudioSource found, not just the music, and SoundOn 0 still mutes
		// after a restart until clicked again.
		Assert.All((AudioSource[])Object.FindObjectsOfType(typeof(AudioSource)), a => Assert.True(a.mute));

		game.Start();
		Assert.True(game.M.GetComponent<AudioSource>().mute);
		game.Click("Sound Button");
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
		Assert.False(game.M.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void RateAndMoreGamesOpenTheirPagesOnlineAndAlertOffline()
	{
		Game game = new Game();
		game.Click("Rate Button");
		game.Click("More Games Button");
		Assert.True(game.Logged("Flurry event: Rate Us"));
		Assert.True(game.Logged("OpenURL market://details?id=com.ralnovan.powerboost"));
		Assert.True(game.Logged("OpenURL http://www.ralnovan.example/"));
		// Using the links sets isBadgeCleared to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("isBadgeCleared"));

		Engine.Lines.Clear();
		Engine.Reachability = NetworkReachability.NotReachable;
		game.Click("Rate Button");
		game.Click("More Games Button");
		Assert.Equal(2, Engine.Lines.Count(l => l.Contains("Alert: No Network!")));
		// Offline, each click raises one alert and no URL is opened at all.
		Assert.False(game.Logged("OpenURL"));
	}

	[Fact]
	public void BackKeyQuitsWhenNoAdTakesIt()
	{
		Game game = new Game();
		game.Key(KeyCode.Escape);
		// With no ad taking the back key, Escape asks the engine to quit.
		Assert.True(Engine.QuitRequested);
	}

	[Theory]
	[InlineData(1080, 1920, 420, "androidPhone", true)]
	[InlineData(800, 1280, 213, "androidTAB7inches", false)]
	[InlineData(1600, 2560, 300, "androidTAB10inches", false)]
	[InlineData(2560, 1600, 200, "checkforkindle", false)]
	public void DeviceCheckTellsTheDeviceFromTheScreenSize(int width, int height, float dpi, string type, bool phone)
	{
		// A 1080×1920 screen at 420 dpi is a phone, and the two larger portrait sizes are 7 and 10
		// inch tablets. Landscape 2560×1600 at 200 dpi falls to checkforkindle. Only the first
		// case counts as a phone, and the device name comes straight from SystemInfo.deviceModel.
		Screen.width = width;
		Screen.height = height;
		Screen.dpi = dpi;
		Assert.Equal(type, AndroidDeviceCheck.androidDevType());
		Assert.Equal(phone, AndroidDeviceCheck.isAndroidPhone());
		Assert.Equal(SystemInfo.deviceModel, AndroidDeviceCheck.chekDeviceName());
	}
}
