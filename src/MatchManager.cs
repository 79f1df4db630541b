/*
 * Keeps one persistent MonoBehaviour that steers the cricket tournament from scene to scene: it
 * survives scene loads, reacts to each newly loaded scene in OnLevelWasLoaded (music, banners,
 * tutorials, result bookkeeping) and moves between scenes through public methods that UI buttons
 * call by name. Tournament progress lives in PlayerPrefs: Round (0 none, 1 and 2 league rounds of
 * eight matches, 3 semi-final, 4 final), MatchNo, MatchType, the eight opponent names under
 * OTeam0..OTeam7 and each team's result stored under its own name, so ContinueGame can rebuild the
 * in-memory lists after a restart. The win and lose coroutines record a result first, and the load
 * of the LevelWin screen then advances Round and MatchNo. It also keeps the power-shot balance,
 * star ratings, sound muting, analytics events and share links.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SimpleJSON;

public class MatchManager : MonoBehaviour {

	public int TotalOvers = 10;

	public int byWickets;
	public int byRuns;
	/// <summary>
	/// RRate and ReqRate are compared through GetWinStars: their difference against RateDiff adds
	/// or removes one star.
	/// </summary>
	public float RRate;
	public float ReqRate;
	public float RateDiff;

    public string WinningTeam;
	public string LosingTeam;

	/// <summary>
	/// Mirrored in PlayerPrefs under "PowerShotbalance" (lower-case b); most writers read the
	/// stored value first and then change it, so the stored value wins over this field.
	/// </summary>
	public int PowerShotBalance = 25;
	
	public bool paused;

    /// <summary>
    /// SetSemiFinalTeams draws both knockout opponents from these four slots by index 0..3.
    /// </summary>
    public string[] SemifinalTeams = new string[4];
	private TargetScoreSettings TS;
	//Loading progress
	public GameObject LoadingBG;
	//Sound
	public AudioClip IntroWinSound; 
	public AudioClip LoseSound;
	public AudioClip InGameSound;
	public AudioSource AS;

	/// <summary>
	/// StoreVisible is true between StoreMenu and CloseStoreMenu.
	/// </summary>
	public bool TrophyCabinetVisible = false;
	public bool StoreVisible = false;

	private bool PlayMatchClicked = false;


	/// <summary>
	/// The single surviving MatchManager; Awake sets it once and removes any later copy.
	/// </summary>
	private static MatchManager instance = null;

	/// <summary>
	/// Persisted survey id, kept apart from the static QUESTION_ID, which holds the id from the
	/// latest fetch; LoadSurvey compares the two to decide whether to reopen the survey.
	/// </summary>
	public static int SAVED_QUESTION_ID
	{
		get { return PlayerPrefs.GetInt("QUESTION_ID", 0); }
		set { PlayerPrefs.SetInt("QUESTION_ID", value); }
	}
	
	/// <summary>
	/// A MatchManager that wakes in a reloaded scene while another one is alive destroys its whole
	/// GameObject and returns at once, so the persistent instance keeps its fields across scenes.
	/// </summary>
	private void Awake() 
	{
		if (instance != null && instance != this) 
		{
			Destroy(gameObject);
			return;
		} 
		else 
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		
		// Reached only by the kept instance, because the duplicate returns early.
		Input.multiTouchEnabled = false;
	}
	
	/// <summary>
	/// Created by the load coroutine and polled by Update to drive the loading label;
	/// ActivateMatchScene needs it non-null.
	/// </summary>
	AsyncOperation LoadMatchOp;
	TextMesh LoadingLabel;
	
	float LoadingProgress;
	/// <summary>
	/// Last real progress value below 0.9, used as the start point of the eased last step in
	/// Update.
	/// </summary>
	float DelayedProgress;
	
	public string PreviousScreen;
	
	/// <summary>
	/// The three tournament names also serve as PlayerPrefs keys: 1 once unlocked, 2 after the
	/// final is won on WinningScreen.
	/// </summary>
	public string TournamentName="Fairplay Cup";
	public bool isMatchOver = false;
	public bool isMatchRunning =false;
	
	/// <summary>
	/// Holds "Round N: Match M", "Semi-Final Match" or "Final Match", as written by
	/// LoadMatchUpScreen; GetLevelNo and LoadWinScene compare it against these exact strings.
	/// </summary>
	public string MatchType = "Match No.0";
	public int TargetScore;
	public int TargetWickets;
	public int MatchNo = 1;
	
	public bool isOppTeamLoaded = false;
	
	int FirstTimePlay;
	
	/// <summary>
	/// Eight opponents in play order; a team's position plus one becomes MatchNo in
	/// LoadMatchUpScreen.
	/// </summary>
	public List <string> OpponentTeamsNames = new List <string> (8);
	/// <summary>
	/// Keyed by team name and kept in step with the PlayerPrefs int under the same name;
	/// ContinueGame refills it and each result updates it.
	/// </summary>
	public Dictionary <string,int> OpponentTeamsState = new Dictionary <string,int>(8);
	
	
	/// <summary>
	/// Set by FlurryTournaments from TournamentName; a name it does not know leaves the previous
	/// value in place.
	/// </summary>
	public static string FlurryTournamentName;
	
	
	public string PlayerTeam;
	public string OppositeTeam;
	public string NextOpponentTeam;
	public string SemiFinalOppTeam;
	public string FinalOppTeam;
	
	public int Round;
	public static string LoadedTextureTeam;
	
	public AchievementManager achievementsmanager;
	public  int MN,RN;
	
	public static int QUESTION_COUNT = 0;
	public static int QUESTION_ID = 0;
	public static bool ShowBBB = false;

	/// <summary>
	/// Start runs for the first scene only; later scene changes go through OnLevelWasLoaded, which
	/// is why the Continue button and MatchUp setup are handled in both places.
	/// </summary>
	public void Start () {
		GetComponent<MopubAds>().enabled = false;
		achievementsmanager= this.GetComponent<AchievementManager>();
		Debug.Log("BANNER STOP MATCHMANAGER START");
		MopubAds.StopBanner();

        // Caching TargetScoreSettings object
        TS = FindObjectOfType(typeof(TargetScoreSettings)) as TargetScoreSettings;

        // Loading settings
        AS = GetComponent<AudioSource>();
        AS.clip = this.IntroWinSound;
		//load PowerShot balance
		PlayerPrefs.Save();
		// The default of 25 applies only when the key has never been written; the first-run branch
		// below also writes 25.
		PowerShotBalance = PlayerPrefs.GetInt("PowerShotbalance",25);
		// Runs alongside the rest of Start; nothing here waits for the survey.
		StartCoroutine("LoadSurvey");
	
		Debug.Log("Power Shot Balance" + PowerShotBalance+" "+PlayerPrefs.GetInt("PowerShotbalance"));



		// SoundOn defaults to 1, so sound is on until SoundControl stores 0.
		if (PlayerPrefs.GetInt("SoundOn", 1) == 1) {
			AS.mute = false;
		}
		else { 
			AS.mute = true;
		}

		AS.volume = 1;
        AS.Play();
        AS.loop = true;
		
		// On the first launch all three tournament keys are set to 1 and FirstTimePlay becomes 1,
		// so this block runs once; Continue is hidden because no Round is saved yet.
		FirstTimePlay = PlayerPrefs.GetInt ("FirstTimePlay",0);
		
		//init postion of buttons when you start the game
		if(FirstTimePlay == 0)
		{
			PlayerPrefs.SetInt("Fairplay Cup",1);
			PlayerPrefs.SetInt("Champions Cup",1);
			PlayerPrefs.SetInt("Power Cup", 1);
           
			PlayerPrefs.SetInt("FirstTimePlay",1);

			GameObject.Find("Continue Button").SetActive(false);
			
			PlayerPrefs.SetInt("PowerShotbalance",25);

		}
		else if(Application.loadedLevelName == "Intro" && GameObject.Find("Continue Button") != null)
		{
			if(PlayerPrefs.GetInt("Round",0) != 0)
			{
				GameObject.Find("Continue Button").SetActive(true);
			}
			else
				GameObject.Find("Continue Button").SetActive(false);
		}
		
		
		if(Application.loadedLevelName == "Match")
		{
			// tutorialCount stays 0 until HideTutorial writes 1, so the first tutorial shows until
			// it has been dismissed once.
			if(PlayerPrefs.GetInt ("tutorialCount",0)==0){
				ShowTutorial();
			}
		}
		else if(Application.loadedLevelName == "MatchUp")
			SetMatchUpScene();
		
	}
	
	// Fetches the survey for the store; a new survey id makes the survey open again.
	IEnumerator LoadSurvey()
	{
		WWW www = new WWW("http://s01.surveys.example/surveys/get?game_id=pct20_boost");
		yield return www;
		// On any network error the coroutine ends before writing anything, so the survey stored
		// earlier stays in place.
		if(www.error != null)
			yield break;
		JSONNode survey = JSON.Parse(www.text);
		string[] questions = StringArray(survey["questions"]);
		PlayerPrefsX.SetStringArray("questionArray", questions);
		for(int i = 0; i < questions.Length; i++)
			PlayerPrefsX.SetStringArray("question" + (i + 1) + "Array", StringArray(survey["options"][i]));
		// int.Parse throws on a non-numeric id, which ends the coroutine before the count and
		// saved id are updated.
		QUESTION_ID = int.Parse((string)survey["survey_id"]);
		QUESTION_COUNT = questions.Length;
		// A new survey id clears SurveyDone, so a player who finished the last survey is asked
		// again.
		if(QUESTION_ID != SAVED_QUESTION_ID)
		{
			PlayerPrefs.SetInt("SurveyDone", 0);
			SAVED_QUESTION_ID = QUESTION_ID;
		}
	}

	/// <summary>
	/// Reads node[0], node[1], … and stops at the first index whose string cast is null, so only
	/// the leading run of non-null items is returned.
	/// </summary>
	static string[] StringArray(JSONNode node)
	{
		List<string> items = new List<string>();
		for(int i = 0; (string)node[i] != null; i++)
			items.Add((string)node[i]);
		return items.ToArray();
	}

	void Update () {
		// LoadingLabel is found in OnLevelWasLoaded for the Loading scene before StartLoadingMatch
		// runs, so it is set by the time LoadMatchOp exists.
		if(LoadMatchOp != null){
			if(!LoadMatchOp.isDone){
				if(LoadMatchOp.progress < 0.9f){ // loading till 90%
					LoadingProgress = LoadMatchOp.progress;
					DelayedProgress = LoadingProgress;
				}
				else{ // 90% to 100%
					// Mathf.Lerp clamps its factor to 0..1, so with Time.time * 0.5 the shown
					// value reaches 1 once two seconds of game time have passed since startup.
					LoadingProgress = Mathf.Lerp(DelayedProgress, 1, Time.time * 0.5f);
				}
				
				// Truncated to a whole percent, e.g. a progress of 0.456 shows "Loading 45%...".
				LoadingLabel.text = "Loading " + (int)(LoadingProgress * 100) + "%..."; //update label
			}
		}
	}
	
	/// <summary>
	/// Maps progress onto 18 matches (8 + 8 league matches, semi-final, final): league-one match 4
	/// gives 4*100/18 ≈ 22.2, a league-two match M gives (8+M)*100/18, the semi-final 17/18 ≈ 94.44
	/// and the final 100; any other round gives 0.
	/// </summary>
	float GetTournamentProgress(){
		int round = PlayerPrefs.GetInt("Round");
		int matchno = PlayerPrefs.GetInt("MatchNo");
		float x =0;
		
		if(round==1)
			x = matchno*100/18f;
		else if(Round==2)
			x = (8 + matchno)*100/18f;
		else if(round==3)
			x = 94.44444f;
		else if(round == 4)
			x =100;
		
		return x;	
	}
	
	/// <summary>
	/// Gives a level number across all three tournaments, 18 per tournament: Fairplay Cup 1–18,
	/// Champions Cup 19–36, any other name 37–54. Example: Champions Cup, round 2, MatchNo 3 gives
	/// 8+3+18 = 29; a Power Cup semi-final gives 17+36 = 53. If no branch matches, the base stays
	/// 1.
	/// </summary>
	int GetLevelNo(){
		int no=1;
		int round = PlayerPrefs.GetInt("Round");
		int matchno = PlayerPrefs.GetInt("MatchNo");
		int lastlevelscount=0;
		if(TournamentName=="Fairplay Cup")
			lastlevelscount=0;
		else if(TournamentName=="Champions Cup")
			lastlevelscount=18;
		else
			lastlevelscount=36;
		
		if(round==1)
			no = MatchNo;
		else if(Round==2)
			no = 8 + MatchNo;
		else if(MatchType=="Semi-Final Match")
			no = 17;
		else if(MatchType=="Final Match")
			no = 18;
		
		return no+lastlevelscount;	
	}
	
	public string GetNextOpponentTeam(){
		string x =OppositeTeam;
		// Searches forward from the current opponent, wrapping from index 7 back to 0, and stops
		// at the first team whose saved state is not 1. State 1 is set on a win, 2 on a loss, and
		// 0 and 3 also stop the search. If the current team is at index 7, i starts at 8 and wraps
		// straight to 0. When every other team is beaten, the search comes back to the current one.
		for(int i=OpponentTeamsNames.IndexOf(OppositeTeam)+1;i<=8;i++){
			if(i>=8)
				i=0;
			// Reads PlayerPrefs rather than OpponentTeamsState, so a result just saved by
			// LoadWinScene or LoadLoseScene is seen at once.
			int state = PlayerPrefs.GetInt(OpponentTeamsNames[i]);
			x = OpponentTeamsNames[i];
			if(state == 1 && x != OppositeTeam)
				continue;
			else if(state == 2)
				break;
			else if(state == 0 || state == 3)
				break;
			else if(x == OppositeTeam)
				break;
		}
		
		return x;
	}
	
	/// <summary>
	/// Scans from index 0 and returns the first team whose state is 0, 2 or 3; any other state is
	/// skipped like a win. Example: states 1,1,2,… return index 2. If all eight are skipped, the
	/// loop ends on index 7 and that team is returned.
	/// </summary>
	public string GetCurrentOpponentTeam(){
		
		string x = OpponentTeamsNames[0];
		for(int i=0;i<8;i++){
			
			int state = PlayerPrefs.GetInt(OpponentTeamsNames[i]);
			x = OpponentTeamsNames[i];
			if(state == 1)
				continue;
			else if(state == 2)
				break;
			else if(state == 0 || state == 3)
				break;
		}
		
		
		return x;
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so when a tutorial has set Time.timeScale to 0 the
	/// in-game track starts only once time moves again (HideTutorial sets 0.1).
	/// </summary>
	IEnumerator PlayInGameSound()
    {
		yield return new WaitForSeconds(1f/1000);
						AS.clip = InGameSound;
				AS.volume = 0.3f;
				AS.Play();
				AS.loop =true;
    }



	void OnLevelWasLoaded(){
		// Banners are stopped on every load of these four scenes; other branches below show or
		// stop them per scene.
		if(Application.loadedLevelName == "Intro" || Application.loadedLevelName == "Loading" || Application.loadedLevelName == "Match" || Application.loadedLevelName == "Leaderboard")
		{
			Debug.Log("BANNER STOP MATCHMANAGER ONLEVELWASLOADED");
			MopubAds.StopBanner();
		}

		if(Application.loadedLevelName == "Match")
		{

			// The second tutorial is reached only while prefsChek is still 0 and tutorialCount is
			// already non-zero; once the first tutorial has set prefsChek to 1, neither branch
			// runs again.
			if(PlayerPrefs.GetInt("prefsChek",0)==0)
			{

				if(PlayerPrefs.GetInt ("tutorialCount",0)==0){

					Debug.Log ("BANNER STOP MATCHMANAGER ONLEVELWASLOADED INSIDE MATCH");
					MopubAds.StopBanner();


					PlayerPrefs.SetInt("prefsChek",1);
					ShowTutorial();
					Debug.Log ("Firest ........!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					}
				
				
				
				else if(!PlayerPrefs.HasKey(CNDoneStatic) ){

					Debug.Log (" cheking keys   .............................."+ PlayerPrefs.HasKey(CNDoneStatic)+"   "+ CNDoneStatic);


			
					Debug.Log ("BANNER STOP MATCHMANAGER ONLEVELWASLOADED CNDONESTATIC");

					MopubAds.StopBanner();

					PlayerPrefs.SetString(CNDoneStatic,CNDoneStatic);


					Debug.Log ("Second ........!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");



					Time.timeScale = 0f;
					ShowTutorial2();


				}
				
			}
			
			////music
			AS.Stop();
			StartCoroutine("PlayInGameSound");
			
		}
		else if(Application.loadedLevelName == "Loading")
		{
			// The first TextMesh found in the Loading scene becomes the label that Update writes
			// the percentage into.
			LoadingLabel = FindObjectOfType(typeof(TextMesh)) as TextMesh;
			StartLoadingMatch();
			
		}
		else if(Application.loadedLevelName == "MatchUp")
		{

			GetComponent<MopubAds>().enabled = true;

			// Muted whenever SoundOn is anything other than 1.
			AS.mute = PlayerPrefs.GetInt("SoundOn",1) == 1 ?false:true;

			if(MopubAds.InterstitFreq == 1)
			{
				MopubAds.interstitialCounter = -1;
				MopubAds.InterstitialEventOccurred(string.Empty);
			}
			// Cleared on each MatchUp load; LoadMatch sets it again.
			PlayMatchClicked = false;
			Debug.Log ("BANNER SHOW ONLEVELWASLOADED MatchUp");
			MopubAds.ShowBanner();
			// Each MatchUp load rolls a fresh target score, including the loads started by
			// ReplayMatch.
			SetMatchUpScene();
		}
		else if(Application.loadedLevelName == "Intro")
		{
			GetComponent<MopubAds>().enabled = false;
			Debug.Log("BANNER STOP MATCHMANAGER ONLEVELWASLOADED INTRO");
			MopubAds.StopBanner();

			
			if(GameObject.Find("Continue Button") != null)
			{
				if(PlayerPrefs.GetInt("Round",0) != 0)
				{
					GameObject.Find("Continue Button").SetActive(true);
				}
				else
					GameObject.Find("Continue Button").SetActive(false);
			}
		}
		else if(Application.loadedLevelName == "TournamentSelection")
		{
			GetComponent<MopubAds>().enabled = true;
			AS.mute = PlayerPrefs.GetInt("SoundOn",1) == 1 ?false:true;
			

			Debug.Log ("BANNER SHOW ONLEVELWASLOADED TournamentSelection");
			MopubAds.ShowBanner();
		}
		else if(Application.loadedLevelName == "PlayerTeamSelection")
		{
			AS.mute = PlayerPrefs.GetInt("SoundOn",1) == 1 ?false:true;
			
			Button b = GameObject.Find("Continue Button").GetComponent<Button>();
			// In the knockout rounds the Continue button leads to the semi-final/final screen
			// instead of opponent selection.
			if(Round == 3 || Round == 4)
			{
				b.Action = "LoadSemifinalFinalScreen";
			}
			else
			{
				b.Action = "LoadOpponentSelectScene";
			}
		}
		else if(Application.loadedLevelName == "OpponentTeamSelection")
		{


			Debug.Log ("BANNER SHOW ONLEVELWASLOADED OpponentTeamSelection");
			MopubAds.ShowBanner();
		}
		else if(Application.loadedLevelName == "SemifinalFinalScreen")
		{
			AS.mute = PlayerPrefs.GetInt("SoundOn",1) == 1 ?false:true;
			// MatchNo is 0 right after the round-2 win that set Round 3, so the knockout opponents
			// are taken on as the current and next teams.
			if(Round==3 && MatchNo == 0)
			{
				OppositeTeam = SemiFinalOppTeam;
				NextOpponentTeam = FinalOppTeam;
			}
		}
		else if(Application.loadedLevelName == "WinningScreen")
		{

			AS.mute = PlayerPrefs.GetInt("SoundOn",1) == 1 ?false:true;
			isMatchOver =true;
			isMatchRunning = false;
			Debug.Log("BANNER STOP MATCHMANAGER ONLEVELWASLOADED WINNING SCREEN");

			MopubAds.StopBanner();
			FlurryHelper.LogEvent("End screen");
			FlurryTournaments(TournamentName);
			FlurryHelper.LogEvent(FlurryTournamentName + " Level "+MatchType+" Win",new string[]{"Stars- ",""+GetWinStars()});
			// Winning the final marks the tournament with 2 and adds five power shots to the
			// stored balance, e.g. 25 becomes 30.
			PlayerPrefs.SetInt(TournamentName,2);
			
			PowerShotBalance = PlayerPrefs.GetInt("PowerShotbalance");
			PowerShotBalance += 5;
			PlayerPrefs.SetInt("PowerShotbalance",PowerShotBalance);
		}
		else if(Application.loadedLevelName == "LevelWin" || Application.loadedLevelName == "LevelLose")
		{


			Debug.Log("BANNER SHOW ONLEVELWASLOADED LEVELWINLOSE");
			MopubAds.ShowBanner();
			
			FlurryHelper.LogEvent("End screen");

			AS.mute = PlayerPrefs.GetInt("SoundOn",1) == 1 ?true:false;

			ShowBBB = false;
			AS.mute = true;
			
			// isMatchOver makes the result bookkeeping below run once per match; LoadMatch clears
			// it, so a second result-screen load without a new match skips it.
			if(!isMatchOver)
			{
				isMatchOver = true;
				isMatchRunning = false;
				
				if(MopubAds.isInterstitialGonnaShow())
				{
					new WaitForSeconds(0.5f);
				}
				
				MopubAds.InterstitialEventOccurred(string.Empty);
				ExitPause.RateCounter++;
				
				if(Application.loadedLevelName == "LevelWin")
				{
					FlurryTournaments(TournamentName);
					FlurryHelper.LogEvent(FlurryTournamentName + " Level "+MatchType+" Win",new string[]{"Stars- ",""+GetWinStars()});
					Debug.Log("level no "+PlayerPrefs.GetInt("MatchNo")+"  getno"+GetLevelNo());
					//Acheivments
					AchievementManager.LogAchievement(LosingTeam);
					Debug.Log("Reporting Stars");
					AchievementManager.ReportStars(GetLevelNo(),GetWinStars());
                    // The star total is recomputed and stored in both branches; only a signed-in
                    // player also submits it to the leaderboard.
                    if(PlayGameServices.isSignedIn())
                    {
					Debug.Log("Leaderboard can submit"+PlayerPrefs.GetInt("TotalStarsScored"));
					AchievementManager.TotalStarsScored =AchievementManager.CalculateTotalStarsScored();
					achievementsmanager.submitForLeaderboard(AchievementManager.TotalStarsScored);
					PlayerPrefs.SetInt("TotalStarsScored", AchievementManager.TotalStarsScored);
                    }
                    else
                    {
					AchievementManager.TotalStarsScored =AchievementManager.CalculateTotalStarsScored();
					PlayerPrefs.SetInt("TotalStarsScored", AchievementManager.TotalStarsScored);
                    }
				}
				else
				{
					FlurryTournaments(TournamentName);
					FlurryHelper.LogEvent(FlurryTournamentName + " Level "+MatchType+" Lose");
				}
				
				if(Application.loadedLevelName == "WinningScreen"){
				
					Debug.Log("BANNER STOP MATCHMANAGER ONLEVELWASLOADED WINNINGSCREEN 2");
				MopubAds.StopBanner();
				}
				
				if(Application.loadedLevelName == "LevelWin")
				{
					// MatchNo is the opponent's list position plus one, so a league round ends on
					// beating the team at index 7, whatever order matches were played in; MatchNo
					// 0 then marks the start of the next round for ContinueGame and the
					// SemifinalFinalScreen branch.
					if(Round == 1)
					{
						if(MatchNo == 8)
						{
							Round=2;
							PlayerPrefs.SetInt("Round",Round);
							
							MatchNo = 0;
							PlayerPrefs.SetInt("MatchNo",MatchNo);
							isOppTeamLoaded = false;
						}
					}
					else if(Round == 2)
					{
						if(MatchNo == 8)
						{
							Round = 3;
							PlayerPrefs.SetInt("Round",Round);
							
							MatchNo = 0;
							PlayerPrefs.SetInt("MatchNo",MatchNo);
						}
					}else if(Round == 3 && MatchNo == 1)
					{
						Round = 4;
						PlayerPrefs.SetInt("Round",Round);
						
						MatchNo = 0;
						PlayerPrefs.SetInt("MatchNo",MatchNo);
					}
				}
				
				
				//if its the semifinal show select player teams
				if(Round == 3 || Round == 4)
				{
					Button b = GameObject.Find("TeamSelect Button").GetComponent<Button>();
					b.Action = "LoadSemifinalFinalScreen";
				}
			}
			
		}
	}
	
	//Loading
	public void StartLoadingMatch()
	{
		// Stopping by name before starting means repeated calls never run two loads at once.
		StopCoroutine("load");
		StartCoroutine("load");
	}

	IEnumerator load()
	{
		// The short wait uses scaled time before the asynchronous load of Match begins.
		yield return new WaitForSeconds(0.1f);
		LoadMatchOp = Application.LoadLevelAsync("Match");
		yield return LoadMatchOp; //loading
	}
	public void ActivateMatchScene()
	{
		// Precondition: load must already have created LoadMatchOp.
		LoadMatchOp.allowSceneActivation = true;
	}

	public void NewGame () {
		FlurryHelper.LogEvent("Start Game");
		// With a tournament in progress the confirm popup is shown instead of wiping progress at
		// once.
		if(PlayerPrefs.GetInt("Round",0) != 0)
		{
			ShowConfirmPopup();
		}
		else
		{
			LoadNewGame();
		}
	}
	
	public void LoadNewGame()
	{
		PreviousScreen=Application.loadedLevelName;
		if(PreviousScreen == "WinningScreen")
		{
			Debug.Log("TOURNAMENT NAME"+TournamentName);

			FlurryHelper.LogEvent("Continue Button",new string[]{FlurryTournamentName,"-Final Win"});
			
		}
		
		FlurryHelper.LogEvent("Start New Game");
		
		// Resets only Round and the in-memory lists; the per-team result keys in PlayerPrefs are
		// left as they are.
		Round = 0;	
		PlayerPrefs.SetInt("Round",0);
		
		isOppTeamLoaded = false;
		
		OpponentTeamsState.Clear();
		OpponentTeamsNames.Clear();
		
		Application.LoadLevel("TournamentSelection");
	}
	
	public void ShowConfirmPopup(){
		GameObject ConfirmPopUp = GameObject.Find("ConfirmPopUp");
		// The popup is shown by moving it to y 0 and hidden by moving it to y 100, not by toggling
		// it active.
		ConfirmPopUp.transform.position = new Vector3(ConfirmPopUp.transform.position.x,0,ConfirmPopUp.transform.position.z);
	}
	
	public void ShowConfirmPopup(string Action)
	{
		Button b = GameObject.Find("Yes Button").GetComponent<Button>();
		// The Yes button runs whatever method name is passed in, e.g. "OpponentSelectScreen" from
		// LoadSemifinalFinalScreen.
		b.Action = Action;
		GameObject ConfirmPopUp = GameObject.Find("ConfirmPopUp");
		ConfirmPopUp.transform.position = new Vector3(ConfirmPopUp.transform.position.x,0,ConfirmPopUp.transform.position.z);
	}
	
	public void HideConfirmPopup(){
		GameObject ConfirmPopUp = GameObject.Find("ConfirmPopUp");
		ConfirmPopUp.transform.position = new Vector3(ConfirmPopUp.transform.position.x,100,ConfirmPopUp.transform.position.z);
	}
	
	public void LoadTournamentSelection()
	{
		Debug.Log("LOAD TOURNAMENT SELECTION");
		PreviousScreen=Application.loadedLevelName;
		
		Application.LoadLevel("TournamentSelection");
		
	}
	
	public void ContinueGame(){
		
		FlurryHelper.LogEvent("Start Game");
		FlurryHelper.LogEvent("Start Continue Game");
		
		PlayerTeam = PlayerPrefs.GetString ("PlayerTeam");
		OppositeTeam = PlayerPrefs.GetString("CurrentOppositeTeam");
		NextOpponentTeam = PlayerPrefs.GetString("NextOpponentTeam");
		
		TournamentName = PlayerPrefs.GetString("CurrentTournament");
		// Any tournament name other than the first two maps to "PC".
		CNDoneStatic = TournamentName == "Fairplay Cup" ? "FP" : TournamentName == "Champions Cup" ? "CC" : "PC";
		
		Debug.Log("TOURNAMENT NAME"+TournamentName);

		Round = PlayerPrefs.GetInt("Round");
		
		MatchType = PlayerPrefs.GetString("MatchType");
		MatchNo = PlayerPrefs.GetInt("MatchNo",0);
		
		SemiFinalOppTeam = PlayerPrefs.GetString ("SemiFinalOppositeTeam");
		FinalOppTeam =  PlayerPrefs.GetString ("FinalOppositeTeam");
		
		OpponentTeamsNames.Clear();
		OpponentTeamsState.Clear();
		
		for(int i=0;i<8;i++)
		{
			// Rebuilds both collections from OTeam0..OTeam7; Dictionary.Add throws if two saved
			// names are equal, e.g. both empty when nothing was saved.
			OpponentTeamsNames.Insert(i,PlayerPrefs.GetString("OTeam"+i));
			OpponentTeamsState.Add(OpponentTeamsNames[i], PlayerPrefs.GetInt(OpponentTeamsNames[i]));
		}
		
		// Round 0 matches no branch, so nothing is loaded.
		if(Round == 1)
		{
			OppositeTeam = GetCurrentOpponentTeam();
			NextOpponentTeam = GetNextOpponentTeam();
			LoadMatchUpScreen();
		}
		else if(Round == 2)
		{
			// MatchNo 0 in round 2 means the first league round has just finished, so the player
			// returns to opponent selection.
			if(MatchNo==0)
			{
				isOppTeamLoaded = false;
				LoadOpponentSelectScene();
			}else
			{
				OppositeTeam = GetCurrentOpponentTeam();
				NextOpponentTeam = GetNextOpponentTeam();
				LoadMatchUpScreen();
			}
		}
		else if(Round == 3)
		{
			OppositeTeam = SemiFinalOppTeam;
			NextOpponentTeam = FinalOppTeam;
			LoadMatchUpScreen();
		}
		else if(Round == 4)
		{
			OppositeTeam = FinalOppTeam;
			LoadMatchUpScreen();
		}
	}

	public void GenerateTargetScore()
	{
		// Caching target score range
		Vector2 TargetScoreRange = TS.GetScoreRange(TournamentName, Round, MatchNo);
		
		// Generating target score
		TargetScore = (int)UnityEngine.Random.Range(TargetScoreRange.x, TargetScoreRange.y);
		
		Debug.Log("TARGET SCORE" + TargetScore + TargetScoreRange.x + TargetScoreRange.y+ MatchNo);
		// The int overload excludes the upper bound, so TargetWickets falls between 0 and 10.
		TargetWickets = UnityEngine.Random.Range(0,11);
	}
	
	/// <summary>
	/// Freezes time and moves TutorialScreen to the origin; HideTutorial later restores time and
	/// the layout.
	/// </summary>
	public void ShowTutorial()
	{
		paused = true;
		Time.timeScale = 0.0f;
		GameObject TutorialScreen = GameObject.Find("TutorialScreen");
		TutorialScreen.transform.position = new Vector3(0f,0f,1);
		
	}

	/// <summary>
	/// Moves PowerShotButton to z -890, sends 321Counter and the first tutorial to x 150 and brings
	/// TutorialScreen2 to the origin; HideTutorial puts these back.
	/// </summary>
	public void ShowTutorial2()
	{
		paused = true;
		GameObject PowerShotButton = GameObject.Find("PowerShotButton");
		PowerShotButton.transform.position = new Vector3(-80f,-11.0596f,-890);

		Debug.Log("SHOW TUTORIAL 2");

		Time.timeScale = 0.0f;
		
		GameObject count = GameObject.Find("321Counter");
		count.transform.position = new Vector3(150,0,1);

		GameObject TutorialScreen = GameObject.Find("TutorialScreen");
		TutorialScreen.transform.position = new Vector3(150f,0f,1);
		GameObject TutorialScreen2 = GameObject.Find("TutorialScreen2");
		TutorialScreen2.transform.position = new Vector3(0f,0f,1);

		
		
	}
	
	public void HideTutorial()
	{
		GameObject PowerShotButton = GameObject.Find("PowerShotButton");
		PowerShotButton.transform.position = new Vector3(-32.1f, -11.0596f, 50);

		paused = false;
		// Time restarts at 0.1, not 1; the Counter123 countdown started below runs from this
		// speed.
		Time.timeScale = 0.1f;
		
		GameObject tutorialscreen2 = GameObject.Find("TutorialScreen2");
		tutorialscreen2.transform.position = new Vector3(150f,0f,1);
		Debug.Log("BANNER STOP MATCHMANAGER HIDETUTORIAL");
		
		MopubAds.StopBanner();	
		
		// Written here so that neither Start nor OnLevelWasLoaded shows the first tutorial again.
		PlayerPrefs.SetInt("tutorialCount",1);
		
		Counter123 c123 = FindObjectOfType(typeof(Counter123)) as Counter123;
		
		GameObject count = GameObject.Find("321Counter");
		count.transform.position = new Vector3(-4.5f,8.31f,1);
		c123.StartCoroutine("GetReady");
	}
	
	/// <summary>
	/// Toggles pause; StoreMenu calls it through Invoke when the store opens during a match. The
	/// banner shows only while paused.
	/// </summary>
	public void PauseResume()
	{
		paused = !paused;

		PauseScreen r = FindObjectOfType(typeof(PauseScreen)) as PauseScreen;
		
		if(paused)
		{

			if(r!=null)
				r.Show();


			Debug.Log("BANNER SHOW PAUSERESUME");
			MopubAds.ShowBanner();
			
			Time.timeScale = 0f;
		}
		else
		{

			if(r!=null)
				r.Hide();

			Debug.Log("BANNER STOP PAUSERESUME");
			MopubAds.StopBanner();
			Time.timeScale = 1f;

		}	
	}

	public void SetMatchUpScene(){

		Debug.Log("BANNER STOP MATCHMANAGER SETUPMATCHUPSCENE");
		MopubAds.StopBanner();
		
		GameObject pt = GameObject.Find("PlayerTeam");
		SetTeamSprite psprite = pt.GetComponent<SetTeamSprite>();
		psprite.TeamName = PlayerTeam;
		
		pt = GameObject.Find("OpponentTeam");
		SetTeamSprite osprite = pt.GetComponent<SetTeamSprite>();
		osprite.TeamName = OppositeTeam;
		
		GenerateTargetScore();
		
		GameObject TargetScoreObj = GameObject.Find("TargetScore");
		TargetScoreObj.GetComponent<TextMesh>().text = TargetScore.ToString();
		GameObject TargetScoreShadowObj = GameObject.Find("TargetScoreShadow");
		TargetScoreShadowObj.GetComponent<TextMesh>().text = TargetScore.ToString();

		// In the knockout rounds Back returns to the semi-final/final screen.
		if(Round == 3 || Round == 4)
		{
			Button b = GameObject.Find("Back Button").GetComponent<Button>();
			b.Action = "LoadSemifinalFinalScreen";
		}
	}
	
	public void SetSemifinalFinalScreen()
	{
		SemiFinalOppTeam = PlayerPrefs.GetString ("SemiFinalOppositeTeam");
		FinalOppTeam =  PlayerPrefs.GetString ("FinalOppositeTeam");
		
		GameObject pt = GameObject.Find("SemifinalTeam");
		SetTeamSprite ssprite = pt.GetComponent<SetTeamSprite>();
		ssprite.TeamName = SemiFinalOppTeam+"_Semi";
		
		pt = GameObject.Find("FinalTeam");
		SetTeamSprite fsprite = pt.GetComponent<SetTeamSprite>();
		
		// During the semi-final the final slot shows the locked sprite; after it, the final
		// opponent's "_Semi" sprite.
		if(Round == 3)
		{
			fsprite.TeamName = "Single_Team_locked_3";
		}
		else
		{
			fsprite.TeamName = FinalOppTeam+"_Semi";
		}
	}
	
	
	public void LoadMatch()
	{
		paused = false;
		Time.timeScale = 1f;
		
		FlurryTournaments(TournamentName);
		FlurryHelper.LogEvent("Start screen");
		FlurryHelper.LogEvent(FlurryTournamentName + " Level "+MatchType+" Start");
		
		// Clearing isMatchOver lets the next result screen run its bookkeeping once more.
		isMatchOver = false;
		PreviousScreen = Application.loadedLevelName;
		PlayMatchClicked = true;
		// The Loading scene's load starts the asynchronous load of Match through
		// StartLoadingMatch.
		Application.LoadLevel("Loading");
	}
	
	public void LoadSemifinalFinalScreen()
	{
		// A team picked that differs from the saved one during a tournament needs confirmation;
		// Yes runs OpponentSelectScreen, which saves the new team and redraws the knockout
		// opponents.
		if(PlayerTeam != PlayerPrefs.GetString ("PlayerTeam") && Round !=0)
		{
			ShowConfirmPopup("OpponentSelectScreen");
		}
		else
		{
			PreviousScreen = Application.loadedLevelName;
			Application.LoadLevel("SemifinalFinalScreen");
		}
	}
	
	public void LoadMatchUpScreen()
	{
		isOppTeamLoaded = true;
		// The first match of a tournament moves Round from 0 to 1.
		if(Round == 0)
		{
			Round = 1;
			PlayerPrefs.SetInt("Round",1);
		}
		
		if(Round == 1)
		{
			// Example: an opponent at index 2 gives MatchNo 3 and MatchType "Round 1: Match 3"; a
			// team missing from the list gives -1 + 1 = 0.
			MatchNo = OpponentTeamsNames.IndexOf(OppositeTeam)+1;
			Debug.Log("MATCH UP"+MatchNo+" "+OpponentTeamsNames.IndexOf(OppositeTeam));
		}
		if(Round == 2)
		{
			MatchNo = OpponentTeamsNames.IndexOf(OppositeTeam)+1;
		}
		
		if(Round == 1 || Round ==2)
			MatchType = "Round "+Round+": Match "+MatchNo;
		if(Round == 3)
		{
			MatchNo = 1;
			MatchType = "Semi-Final Match";
		}
		if(Round == 4)
		{
			MatchNo=1;
			OppositeTeam = FinalOppTeam;
			MatchType = "Final Match";
		}
		
		// Saved so ContinueGame can restore the same match after a restart.
		PlayerPrefs.SetInt("MatchNo",MatchNo);
		PlayerPrefs.SetString("MatchType",MatchType);
		
		PreviousScreen=Application.loadedLevelName;
		
		Application.LoadLevel("MatchUp");
	}
	
	
	public void LoadOpponentSelectScene()
	{
		
		OpponentSelectScreen();
		PlayerPrefs.SetString("CurrentTournament",TournamentName);
		PlayerPrefs.SetInt("PowerShotbalance",PowerShotBalance);
		
	}
	public void OpponentSelectScreen()

	{
	
		Debug.Log("OPPONENT SELECT SCREEN" + Round);
		if(PlayerPrefs.GetString("CurrentTournament") != TournamentName)
		{
			// Switching to another tournament throws away the Round of the old one.
			isOppTeamLoaded = false;
			
			Round = 0;	
			PlayerPrefs.SetInt("Round",0);
		}
		// The player's team (the saved one, India until a team is picked) is saved before the
		// semi-final and final opponents are drawn, so the draws exclude it.
		if(string.IsNullOrEmpty(PlayerTeam))
			PlayerTeam = PlayerPrefs.GetString("PlayerTeam","India");
		PlayerPrefs.SetString("PlayerTeam",PlayerTeam);
		
		// Knockout opponents are drawn again on every visit to opponent selection.
		SetSemiFinalTeams();
		
		PlayerPrefs.SetString("CurrentTournament",TournamentName);
		PlayerPrefs.SetInt("PowerShotbalance",PowerShotBalance);
		
		AS.clip = IntroWinSound;
		AS.volume = 1;
		AS.Play();
		
		PreviousScreen=Application.loadedLevelName;
		Application.LoadLevel("OpponentTeamSelection");
	}
	
	public void LoadPlayerSelectScene()
	{
		Debug.Log("PLAYER SELECT SCREEN");
		PreviousScreen=Application.loadedLevelName;
		Application.LoadLevel("PlayerTeamSelection");
	}
	
	public void SetPlayerSelectScene()
	{
		Debug.Log("SET PLAYER SELECTION");
		// Same reset as in OpponentSelectScreen when the tournament changes.
		if(TournamentName != PlayerPrefs.GetString("CurrentTournament"))
		{
			isOppTeamLoaded = false;
			
			Round = 0;	
			PlayerPrefs.SetInt("Round",0);
		}
		FlurryTournaments(TournamentName);
		FlurryHelper.LogEvent("Open "+FlurryTournamentName);
		
		PlayerPrefs.SetString("CurrentTournament",TournamentName);
		PlayerPrefs.SetInt("PowerShotbalance",PowerShotBalance);
		
		LoadPlayerSelectScene();
	}
	
	//Win and Losing
	public IEnumerator LoadWinScene(string WinTeam,string LostTeam,int wickets){
		
		WinningTeam = WinTeam;
		LosingTeam = LostTeam;
		byWickets = wickets;
		// The win is recorded before the 1.5 s wait, so it is stored even if the scene changes
		// meanwhile; the indexer adds the team if the dictionary lacks it, as with knockout
		// opponents.
		OpponentTeamsState[OppositeTeam]=1;
		PlayerPrefs.SetInt(OppositeTeam,1);
		
		// Winning the final goes to the trophy screen; any other win goes to LevelWin.
		if(MatchType == "Final Match"){
			
			yield return new WaitForSeconds(1.5f);


			AS.Stop();
			AS.clip = IntroWinSound;
			AS.volume = 1f;
			AS.Play();
			AS.loop = true;

			LoadWinningScreen();
		}else{
			
			yield return new WaitForSeconds(1.5f);

			AS.Stop();
			AS.clip = IntroWinSound;
			AS.volume = 1f;
			AS.Play();
			AS.loop = true;

			PreviousScreen = Application.loadedLevelName;
			Application.LoadLevel("LevelWin");
		}
	}
	
	public IEnumerator LoadLoseScene(string WinTeam,string LostTeam, int runs){
		
		WinningTeam = WinTeam;
		LosingTeam = LostTeam;
		byRuns = runs;
		// A loss never overwrites a recorded win: state 2 is written only when the team is not
		// already at 1.
		if(PlayerPrefs.GetInt(OppositeTeam) != 1)
		{
			OpponentTeamsState[OppositeTeam]=2;
			PlayerPrefs.SetInt(OppositeTeam,2);
		}
		
		yield return new WaitForSeconds(1.5f);

		AS.mute=true;
		
		PreviousScreen = Application.loadedLevelName;
		Application.LoadLevel("LevelLose");
		
	}
	
	//Loading Win Screen and deciding the Trophy to be shown
	public void LoadWinningScreen()
	{
		AchievementManager.LogAchievement(LosingTeam);
		AchievementManager.LogAchievement(TournamentName);

		AchievementManager.ReportStars(GetLevelNo(),GetWinStars());
        if (PlayGameServices.isSignedIn())
        {
		Debug.Log("Leaderboard can submit" + PlayerPrefs.GetInt("TotalStarsScored"));
		AchievementManager.TotalStarsScored = AchievementManager.CalculateTotalStarsScored();
		achievementsmanager.submitForLeaderboard(AchievementManager.TotalStarsScored);
		PlayerPrefs.SetInt("TotalStarsScored", AchievementManager.TotalStarsScored);
        }
        else
        {
        AchievementManager.TotalStarsScored = AchievementManager.CalculateTotalStarsScored();
		PlayerPrefs.SetInt("TotalStarsScored", AchievementManager.TotalStarsScored);
        }
		if(TournamentName=="Fairplay Cup")
		{
			if(PlayerPrefs.GetInt("Champions Cup") == 0)
				PlayerPrefs.SetInt("Champions Cup",1);
		}
		
		if(TournamentName=="Champions Cup")
		{
			if(PlayerPrefs.GetInt("Power Cup") == 0)
				PlayerPrefs.SetInt("Power Cup",1);
		}
		Round = 0;
		PlayerPrefs.SetInt("Round",Round);
		
		Debug.Log("BANNER STOP MATCHMANAGER LOADWINNINGSCREEN");
		MopubAds.StopBanner();
		
		PreviousScreen=Application.loadedLevelName;
		Application.LoadLevel("WinningScreen");
	}
	
	/// <summary>
	/// Redraws until the semi-final opponent differs from PlayerTeam and the final opponent differs
	/// from both. Precondition: SemifinalTeams must hold at least two distinct names other than
	/// PlayerTeam, or the second loop never ends.
	/// </summary>
	public void SetSemiFinalTeams(){
		
		//Selecting random teams for semifinal opponents
		SemiFinalOppTeam = SemifinalTeams[UnityEngine.Random.Range(0,4)];
		while(SemiFinalOppTeam == PlayerTeam){
			SemiFinalOppTeam = SemifinalTeams[UnityEngine.Random.Range(0,4)];
		}
		PlayerPrefs.SetString("SemiFinalOppositeTeam",SemiFinalOppTeam);
		
		FinalOppTeam = SemifinalTeams[UnityEngine.Random.Range(0,4)];
		while(FinalOppTeam == SemiFinalOppTeam || FinalOppTeam == PlayerTeam){
			FinalOppTeam = SemifinalTeams[UnityEngine.Random.Range(0,4)];
		}
		PlayerPrefs.SetString("FinalOppositeTeam",FinalOppTeam);
	}
	
	/// <summary>
	/// Wins by 1–3 wickets give 1 star, 4–7 give 2, 8 or more give 3; a rate lead (RRate − ReqRate)
	/// above RateDiff adds one to the lower tiers, and one below RateDiff removes one from the top
	/// tier. Example: 5 wickets with RRate 9, ReqRate 7, RateDiff 1.5 gives 2 &gt; 1.5, so 3 stars;
	/// 0 wickets keeps 1.
	/// </summary>
	public int GetWinStars(){
		
		int Stars = 1;
		if(byWickets > 0 && byWickets < 4){
			Stars = 1;
			if((RRate -  ReqRate) > RateDiff)
				Stars = 2;
		}
		else if(byWickets >= 4 && byWickets < 8){
			Stars = 2;
			if((RRate -  ReqRate) > RateDiff)
				Stars = 3;
		}
		else if(byWickets >= 8){
			Stars = 3;
			if((RRate -  ReqRate) < RateDiff)
				Stars = 2;
		}
		
		return Stars;
	}
	
	public void ReplayPopUp(){
		PopUp p = FindObjectOfType(typeof(PopUp)) as PopUp;
		if(p!=null)
		{
			p.Show("Replay");
		}
	}

	/// <summary>
	/// Set by ReplayMatch and never cleared here.
	/// </summary>
	public static bool ReplayClicked=false;

	public void ReplayMatch()
	{
		ReplayClicked = true;

		paused = false;
		Time.timeScale = 1f;

		AS.clip = IntroWinSound;
		AS.volume = 1;
		AS.Play();

		PreviousScreen=Application.loadedLevelName;
		// Application.LoadLevel does not switch scenes until the frame ends, so the logging below
		// still runs and PreviousScreen still names the result screen.
		Application.LoadLevel("MatchUp");
		
		if(PreviousScreen == "LevelWin" || PreviousScreen == "LevelLose")
		{
			if(Round == 1 || Round == 2)
			{
				FlurryTournaments(TournamentName);
				Debug.Log("Level Replay"+FlurryTournamentName+"-Round "+Round+"-Level "+MatchNo+"-"+PreviousScreen);
				FlurryHelper.LogEvent("Level Replay",new string[]{FlurryTournamentName,"-Round "+Round,"-Level "+MatchNo,"-"+PreviousScreen});
			}
			else if(Round == 3)
			{
				FlurryTournaments(TournamentName);
				FlurryHelper.LogEvent("Level Replay",new string[]{FlurryTournamentName,"-Round","-SemiFinal","-"+PreviousScreen});
			}
		}
	}
	
	
	public void NextMatch()
	{
		// Moves to the precomputed next opponent and precomputes the one after, saving both for
		// ContinueGame.
		if(Round == 1){
			OppositeTeam = NextOpponentTeam;
			PlayerPrefs.SetString("CurrentOppositeTeam",OppositeTeam);
			NextOpponentTeam = GetNextOpponentTeam();
			PlayerPrefs.SetString("NextOpponentTeam",NextOpponentTeam);
			LoadMatchUpScreen();
		}
		else if(Round == 2){
			// GetNextOpponentTeam returns the current team when every other one is beaten, so
			// equality here means round 2 is finished.
			if(OppositeTeam == NextOpponentTeam)
			{
				isOppTeamLoaded = false;
				LoadOpponentSelectScene();
			}
			else
			{
				OppositeTeam = NextOpponentTeam;
				PlayerPrefs.SetString("CurrentOppositeTeam",OppositeTeam);
				NextOpponentTeam = GetNextOpponentTeam();
				PlayerPrefs.SetString("NextOpponentTeam",NextOpponentTeam);
				LoadMatchUpScreen();
			}
			
		}
		else if(Round == 3){
			OppositeTeam = SemiFinalOppTeam;
			PlayerPrefs.SetString("CurrentOppositeTeam",OppositeTeam);
			NextOpponentTeam = FinalOppTeam;
			PlayerPrefs.SetString("NextOpponentTeam",NextOpponentTeam);
			LoadMatchUpScreen();
		}
		else if(Round == 4){
			// NextOpponentTeam holds FinalOppTeam from round 3; LoadMatchUpScreen sets the final
			// opponent again anyway.
			OppositeTeam = NextOpponentTeam;
			PlayerPrefs.SetString("CurrentOppositeTeam",OppositeTeam);
			LoadMatchUpScreen();
		}
		
	}
	
	public void TeamSelectPopUp(){
		PopUp p = FindObjectOfType(typeof(PopUp)) as PopUp;
		if(p!=null)
		{
			p.Show("TeamSelect");
		}
	}
	
	
	public void LoadIntroScreen()
	{
		PreviousScreen=Application.loadedLevelName;
		
		Application.LoadLevel("Intro");
	}
	
	//Power Shot Balance
	
	public void UpdatePowerShots(int amt)
	{
		// Reads the stored balance first; a negative amt spends shots, e.g. 25 and -3 give 22,
		// with no lower bound here.
		PowerShotBalance = PlayerPrefs.GetInt("PowerShotbalance");
		PowerShotBalance+=amt;
		PlayerPrefs.SetInt("PowerShotbalance",PowerShotBalance);
		//Update the text in the power button
		PowerButton p = FindObjectOfType(typeof(PowerButton)) as PowerButton;
		if(p!=null)
		{
			p.UpdatePowerShotBalance();
		}
	}
	
	//In game menu
	public void StoreMenu()
	{	
		PreviousScreen=Application.loadedLevelName;
		StoreVisible = true;
		// The store is loaded additively on top of the current scene; CloseStoreMenu removes it
		// again.
		Application.LoadLevelAdditive("Store");
		
		if(Application.loadedLevelName == "Match")
		{
			// Pauses after 0.2 s only if the match is not already paused, so opening the store
			// never unpauses it.
			if(!paused)
				Invoke("PauseResume",0.2f);
			
			FlurryHelper.LogEvent("Earn Power Shots",new string[]{"Source-"," Pause Screen"});

			 
		}
		else
		{
			
			FlurryHelper.LogEvent("Earn Power Shots",new string[]{"Source-"," Level Over Screen"});
 
		}
	}

	public void CloseStoreMenu()
	{
		StoreVisible = false;
		// Removes the store by finding an object named "Store".
		Destroy(GameObject.Find("Store"));
	}
	
	public void SoundControl(bool SoundState)
	{
		if(SoundState)
		{
			Debug.Log ("INSIDE SOUND CONTROL 1");
			PlayerPrefs.SetInt("SoundOn",1);
			// Mutes or unmutes every AudioSource loaded at this moment, AS included; sources
			// created later read SoundOn in the scene branches of OnLevelWasLoaded.
			var audiosources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			if(audiosources != null){
				foreach(var audio in audiosources)
				{
					audio.mute=false;	
				}
			}
		}
		else
		{
			Debug.Log ("INSIDE SOUND CONTROL 0");
			PlayerPrefs.SetInt("SoundOn",0);
			var audiosources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			if(audiosources != null){
				foreach(var audio in audiosources)
				audio.mute=true;	
			}
		}
	}

    public void RateUs()
    {
        FlurryHelper.LogEvent("Rate Us",new string[]{"Source -","InGame Button"});
        
        // The store page opens only with a network; otherwise the alert from NoNetwork is shown.
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            Application.OpenURL("market://details?id=com.ralnovan.powerboost");
        }
        else
        {
            NoNetwork();
        }
    }
	
	public void FB()
	{
		// The share is logged with round and level on result screens and as a final win on
		// WinningScreen; the link opens only with a network.
		if(Application.loadedLevelName == "LevelWin" || Application.loadedLevelName == "LevelLose")
		{
			if(Round == 1 || Round ==2)
			{
				FlurryTournaments(TournamentName);
				FlurryHelper.LogEvent("Facebook",new string[]{FlurryTournamentName,"-Round "+Round,"-Level "+MatchNo,"-"+Application.loadedLevelName});
			}
			else if(Round == 3)
			{
				FlurryTournaments(TournamentName);
				FlurryHelper.LogEvent("Facebook",new string[]{FlurryTournamentName,"-SemiFinal","-"+Application.loadedLevelName});
			}
		}
		else if(Application.loadedLevelName == "WinningScreen")
		{
			FlurryTournaments(TournamentName);
			FlurryHelper.LogEvent("Facebook",new string[]{FlurryTournamentName,"-Final Win"});
		}

		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL("http://s01.sharehost.example/appsharer/index.php?appID=com.ralnovan.powercrickett20&feed=FB&source=android");

		}
		else
		{
			NoNetwork();
		}
		
	}
	
	
	public void Twitter()
	{
		if(Application.loadedLevelName == "LevelWin" || Application.loadedLevelName == "LevelLose")
		{
			FlurryTournaments(TournamentName);
			if(Round == 1 || Round ==2)
			{
				FlurryHelper.LogEvent("Twitter",new string[]{FlurryTournamentName,"-Round "+Round,"-Level "+MatchNo,"-"+Application.loadedLevelName});
			}
			else if(Round == 3)
			{
				FlurryHelper.LogEvent("Twitter",new string[]{FlurryTournamentName,"-SemiFinal","-"+Application.loadedLevelName});
			}
		}
		else if(Application.loadedLevelName == "WinningScreen")
		{
			FlurryTournaments(TournamentName);
			FlurryHelper.LogEvent("Twitter",new string[]{FlurryTournamentName,"-Final Win"});
		}
	   
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL("http://s01.sharehost.example/appsharer/index.php?appID=com.ralnovan.powercrickett20&feed=Tweet&source=android");

		}
		else
		{
			NoNetwork();
		}
	}
	
	public void Mail()
	{
		if(Application.loadedLevelName == "LevelWin" || Application.loadedLevelName == "LevelLose")
		{
			FlurryTournaments(TournamentName);
			if(Round == 1 || Round ==2)
			{
				FlurryHelper.LogEvent("Mail",new string[]{FlurryTournamentName,"-Round "+Round,"-Level "+MatchNo,"-"+Application.loadedLevelName});
			}
			else if(Round == 3)
			{
				FlurryHelper.LogEvent("Mail",new string[]{FlurryTournamentName,"-SemiFinal","-"+Application.loadedLevelName});
			}
		}
		else if(Application.loadedLevelName == "WinningScreen")
		{
			FlurryTournaments(TournamentName);
			FlurryHelper.LogEvent("Mail",new string[]{FlurryTournamentName,"-Final Win"});
		}
	   
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// The email composer opens with an empty recipient and a fixed subject and body, and
			// only when a network is reachable.
			StringBuilder body = new StringBuilder();
			body.Append("Hey!\n\n");
			body.Append("Guess what? I'm playing for my nation! I've been hitting six after six, and the crowd's going wild!\n\n");
			body.Append("You simply have to take a look at this game!\n\n");
			body.Append("http://bit.ly/pct20_andr\n\n");

			EtceteraAndroid.showEmailComposer("","Ready to bat for your country?",body.ToString(),false);
		}
		else
		{
			NoNetwork();
		}

	}	

	
	
	public void MoreGames()
	{
		
		// The analytics source is chosen from the scene the button was pressed in.
		if(Application.loadedLevelName == "Intro")
		{
			
			FlurryHelper.LogEvent("More Games",new string[]{"Source-","Opening Screen"});
		}
		else if(Application.loadedLevelName == "Match")
		{
			
			FlurryHelper.LogEvent("More Games",new string[]{"Source-","Pause Screen"});
		}
		else if(Application.loadedLevelName == "WinningScreen")
		{
			
			FlurryHelper.LogEvent("More Games",new string[]{"Source-","Winning Screen"});
		}
		else
		{
			
			FlurryHelper.LogEvent("More Games",new string[]{"Source-","Level Over Screen"});
		}

		
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Push badge and notifications are cleared, isBadgeCleared is set to 1 and saved
			// before the page opens.
			GoogleCloudMessaging.clearBadge();

	        GoogleCloudMessaging.cancelAll();

			PlayerPrefs.SetInt("isBadgeCleared",1);

			PlayerPrefs.Save();

			Application.OpenURL("http://www.ralnovan.example/?utm_source=game&utm_medium=Power_Cricket_T20_android_tab&utm_campaign=android_more_games");
		}
		else
		{
			NoNetwork();
		}
		
		
	}
	
	
	/// <summary>
	/// Maps an internal tournament name to its analytics name in the static FlurryTournamentName;
	/// callers then log events with that name.
	/// </summary>
	public static void FlurryTournaments(string tname)
	{
		if(tname == "Fairplay Cup")
		{
			FlurryTournamentName = "Ace Striker Cup";
		}
		else if(tname == "Champions Cup")
		{
			FlurryTournamentName = "Captain Cool Cup";
			
		}
		else if(tname == "Power Cup")
		{
			FlurryTournamentName = "Master Blaster Cup";
			
		}
		Debug.Log("FLURRY TOURNAMENT"+tname+" "+FlurryTournamentName);
	}
	
	public static void NoNetwork()
	{
		EtceteraAndroid.showAlert("No Network!","Network not available!","OK");
	}

	/// <summary>
	/// Set only in ContinueGame from TournamentName; used as a PlayerPrefs key by the
	/// second-tutorial check in OnLevelWasLoaded.
	/// </summary>
	public static string CNDoneStatic;
	public string CNDone;
	
}
