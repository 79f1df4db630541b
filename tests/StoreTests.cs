/*
 * Exercises the store panel against a local HTTP server: opening it over a paused match, the like,
 * video and survey rewards, the offline answers, and how the survey id read from the server
 * reopens a finished survey. The constructor picks a free port, starts the server there and points
 * the engine's web requests at it before starting the game. Every test therefore begins with the
 * server running and recording Answers, and Dispose stops it. Rewards are read back from
 * PowerShotbalance, which starts at 25.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using static Play;

public class StoreTests : IDisposable
{
	readonly StandInServer server;
	/// <summary>
	/// Created unstarted so that the web redirect and QUESTION_COUNT are set before the first
	/// Start.
	/// </summary>
	readonly Game game = new Game(start: false);

	public StoreTests()
	{
		// Binding port 0 lets the OS choose a free port; the listener is stopped at once so the
		// server can bind that same port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new StandInServer(port);
		Engine.WwwRedirect = "http://127.0.0.1:" + port;
		// QUESTION_COUNT is static, so it is reset here to clear any value left by an earlier
		// test.
		MatchManager.QUESTION_COUNT = 0;
		game.Start();
	}

	/// <summary>
	/// Stops the server after each test.
	/// </summary>
	public void Dispose() { server.Stop(); }

	static bool Shown(string name) { return Game.Find(name) != null; }

	/// <summary>Wins a match so that the level-end screen's Store button can be used.</summary>
	void ToLevelWin()
	{
		ToMatch(game);
		Win(game);
	}

	[Fact]
	public void StoreOpensOverAPausedMatchAndCloseRestoresCameraAndBanner()
	{
		ToMatch(game);
		game.Click("Pause Button");
		// The store opens over a paused match with Main Camera hidden and timeScale at 0. Close
		// brings back the camera and the ad banner and leaves the Match scene in place.
		game.Click("Store Button");
		Assert.True(Shown("Store"));
		Assert.False(Shown("Main Camera"));
		Assert.Equal(0, Time.timeScale);
		game.Click("Close Button");
		Assert.False(Shown("Store"));
		Assert.True(Shown("Main Camera"));
		Assert.True(MopubAds.BannerShown);
		Assert.Equal("Match", game.Scene);
	}

	[Fact]
	public void LikeRewardsFiveOpensThePageAndGreysTheButtonForGood()
	{
		ToLevelWin();
		game.Click("Store Button");
		// Like pays 5 (25 to 30) once. The button is swapped for Liked Button and stays swapped
		// when the store reopens.
		game.Click("Like Button");
		Assert.True(game.Logged("Alert: Reward!"));
		Assert.True(game.Logged("OpenURL https://www.facebook.com/examplesponsorpage"));
		Assert.Equal(30, PlayerPrefs.GetInt("PowerShotbalance"));
		Assert.False(Shown("Like Button"));
		Assert.True(Shown("Liked Button"));
		game.Click("Close Button");
		game.Click("Store Button");
		Assert.False(Shown("Like Button"));
		Assert.True(Shown("Liked Button"));
	}

	[Fact]
	public void VideoRewardsTenAfterTheVideosLengthEvenOverAPausedMatch()
	{
		ToMatch(game);
		game.Click("Pause Button");
		game.Click("Store Button");
		game.Click("Video Button");
		// The payout lands between Wait(73) and Wait(79): the balance is still 25 at the first and
		// 35 after six more.
		game.Wait(73);
		Assert.Equal(25, PlayerPrefs.GetInt("PowerShotbalance"));
		game.Wait(6);
		Assert.Equal(35, PlayerPrefs.GetInt("PowerShotbalance"));
		Assert.True(game.Logged("Congrats! You won 10 stamina shots"));

		// Leaving the app after the reward pays nothing more.
		GameObject store = Game.Find("Store");
		// Sleep(1100) puts over a second of real time between pause and resume, and the balance
		// stays 35.
		store.SendMessage("OnApplicationPause", true);
		Thread.Sleep(1100);
		store.SendMessage("OnApplicationPause", false);
		Assert.Equal(35, PlayerPrefs.GetInt("PowerShotbalance"));

		// A video closed early is refused, and its countdown pays nothing after.
		game.Click("Video Button");
		// A second DURATION line shows the second video has started before the app is paused and
		// at once resumed.
		game.WaitFor(() => Engine.Lines.Count(l => l.Contains("DURATION")) == 2);
		store.SendMessage("OnApplicationPause", true);
		store.SendMessage("OnApplicationPause", false);
		Assert.True(game.Logged("Watch the entire video"));
		// 78 runs past the 73–79 window in which the first video paid, so an unchanged 35 covers
		// the refused video's whole countdown.
		game.Wait(78);
		Assert.Equal(35, PlayerPrefs.GetInt("PowerShotbalance"));
	}

	[Fact]
	public void OfflineStoreAnswersNoNetwork()
	{
		ToLevelWin();
		game.Click("Store Button");
		// Going offline after the store has opened makes all three rewards answer with an alert;
		// nothing is paid and Like keeps its button.
		Engine.Reachability = NetworkReachability.NotReachable;
		game.Click("Like Button");
		game.Click("Video Button");
		game.Click("Survey Button");
		Assert.Equal(3, Engine.Lines.Count(l => l.Contains("Alert: No Network!")));
		Assert.Equal(25, PlayerPrefs.GetInt("PowerShotbalance"));
		Assert.True(Shown("Like Button"));
	}

	/// <summary>
	/// Picks one choice and moves on; used for the single-choice questions.
	/// </summary>
	void Answer(string option)
	{
		game.Click(option);
		game.Click("Survey Next Button");
	}

	[Fact]
	public void SurveyPostsEachAnswerAndDoneRewardsFifteenOnce()
	{
		ToLevelWin();
		game.Click("Store Button");
		game.Click("Survey Button");
		Assert.False(Shown("Store Panel"));
		Assert.Equal("Please answer 4 questions and win 15 powershots", Game.Find("Total Questions Text").GetComponent<UnityEngine.UI.Text>().text);
		game.Click("Survey Next Button");
		Assert.Equal("How often do you play cricket games?", Game.Find("Question Text").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("Rarely", Game.Find("Q1 Option 5 Label").GetComponent<UnityEngine.UI.Text>().text);
		Answer("Q1 Option 2");
		// Question 2 takes several choices. Clicking Option 4 twice leaves it unselected, so only
		// "Option 1, Option 3" is posted.
		game.Click("Q2 Option 1");
		game.Click("Q2 Option 4");
		game.Click("Q2 Option 3");
		game.Click("Q2 Option 4");
		game.Click("Survey Next Button");
		Answer("Q3 Option 3");
		Answer("Q4 Option 1");
		game.Click("Survey Done Button");

		// Posted answers are read back as question_id:response in the order they were sent.
		string[] responses = server.Answers.Select(a => a["question_id"] + ":" + a["response"]).ToArray();
		Assert.Equal(new[] { "1:A few times a week", "2:Option 1, Option 3", "3:Sweep", "4:Yes" }, responses);
		Assert.All(server.Answers, a => Assert.Equal("7", a["survey_id"]));
		// Done pays 15 once (25 to 40), sets SurveyDone and removes the Survey button, which stays
		// gone after the store reopens.
		Assert.Equal(40, PlayerPrefs.GetInt("PowerShotbalance"));
		Assert.Equal(1, PlayerPrefs.GetInt("SurveyDone"));
		Assert.False(Shown("Survey Button"));
		Assert.True(Shown("Store Panel"));

		game.Click("Close Button");
		game.Click("Store Button");
		Assert.False(Shown("Survey Button"));
	}

	[Fact]
	public void ANewSurveyIdOpensTheSurveyAgain()
	{
		// A saved QUESTION_ID of 3 differs from the server's 7, so the finished survey is
		// reopened. On the next start the saved id is 7 and SurveyDone stays 1.
		PlayerPrefs.SetInt("QUESTION_ID", 3);
		PlayerPrefs.SetInt("SurveyDone", 1);
		game.Start();
		game.Step();
		Assert.Equal(7, MatchManager.SAVED_QUESTION_ID);
		Assert.Equal(0, PlayerPrefs.GetInt("SurveyDone"));

		PlayerPrefs.SetInt("SurveyDone", 1);
		game.Start();
		game.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("SurveyDone"));
	}

	[Fact]
	public void WithNoSurveyTheStoreSaysServerBusy()
	{
		// With the server stopped, no questions arrive and QUESTION_COUNT stays 0. The Survey
		// button then answers Server Busy and the store panel stays up.
		server.Stop();
		MatchManager.QUESTION_COUNT = 0;
		game.Start();
		ToLevelWin();
		game.Click("Store Button");
		game.Click("Survey Button");
		Assert.True(game.Logged("Alert: Server Busy!"));
		Assert.True(Shown("Store Panel"));
	}
}
