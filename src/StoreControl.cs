using UnityEngine;
using System.Collections;
using SimpleJSON;
using System;
using System.Collections.Generic;

public class StoreControl : MonoBehaviour
{
    private GameObject MainCam;
    private static MatchManager M;
    public GameObject GreyButton;
    public GameObject BuyButton;
    private bool isVideoEnded;
    public GameObject uniwebobject;
    public GameObject surveyButton;
    public GameObject oldObjectsPanel;
    public GameObject surveyForm;

    private int videoTime;
    private DateTime lastMinimize;
    private double minimizedSeconds;
    private int total_duration;

    public bool isVideoClicked;

    //YOUTUBE API KEY
    private string YourAPIKey = "YOUR_YOUTUBE_API_KEY";
    // Use this for initialization

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (PlayerPrefs.GetInt("SurveyDone") == 1)
        {
            surveyButton.SetActive(false);
        }
        MainCam = GameObject.Find("Main Camera");
        if (MainCam != null)
        {
            MainCam.SetActive(false);
        }

        transform.localScale = new Vector3(ResolutionCheck.Aspect / ResolutionCheck.Aspect5x3, 1, 1);
        M = FindObjectOfType(typeof(MatchManager)) as MatchManager;

        if (PlayerPrefs.GetInt("Rated") == 1)
        {
            if (GreyButton)
            {
                print("GreyButton BUTTON" + BuyButton);
                GreyButton.SetActive(true);

            }
            if (BuyButton)
            {
                print("BUY BUTTON" + BuyButton);
                BuyButton.SetActive(false);

            }
        }

        AmazonIABPurchase.queryInventory ();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void Buy20()

    {
        FlurryHelper.LogEvent("FB Like (Get 5 Power Shots)");

       
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            EtceteraAndroid.showAlert("Reward!", "Congrats! You won 5 stamina shots for liking us on Facebook!", "OK");
            M.UpdatePowerShots(5);
            //Facebook Link
            Application.OpenURL("https://www.facebook.com/examplesponsorpage");
            if (GreyButton)
            {
                GreyButton.SetActive(true);

            }
            if (BuyButton)
            {
                BuyButton.SetActive(false);

            }
            PlayerPrefs.SetInt("Rated", 1);
        }
        else
        {
            MatchManager.NoNetwork();
        }       
    }
    private void Buy50()
    {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			EtceteraAndroid.showProgressDialog ("Loading", "Loading Video");
			isVideoClicked = true;
			//Watch Video
			FlurryHelper.LogEvent ("Watch Video (Get 10 Power Shots)");
		
			StartCoroutine (GetVideoInfo ("vNXuj-9PtJw"));
		} else {
			MatchManager.NoNetwork ();
		}     
    }

    public IEnumerator PlayVideo(string url)
    {

        EtceteraAndroid.hideProgressDialog();
#if UNITY_IOS || UNITY_ANDROID
        Handheld.PlayFullScreenMovie(url, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
#endif

        // Do nothing till video finishes playing. 
        yield return new WaitForSeconds(videoTime);

        Debug.Log("below this line will run when the video is finished");
    }

    public void VideoFinished()
    {
        Debug.Log("Finished!");
        EtceteraAndroid.showAlert("Reward!", "Congrats! You won 10 stamina shots for watching the video!", "OK");
        M.UpdatePowerShots(10);
    }

    private void Buy100()
    {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (MatchManager.QUESTION_COUNT != 0) {
				FlurryHelper.LogEvent ("Start Survey (Get 15 Power Shots)");
				print("Start Survey (Get 15 Power Shots)");
				oldObjectsPanel.SetActive (false);
				surveyForm.SetActive (true);
                
			} else {
                EtceteraAndroid.showAlert("Server Busy!", "Please try again later!", "OK");
            }
		} else {
			MatchManager.NoNetwork ();
		}      
    }

    public void closeSurvey() {
        oldObjectsPanel.SetActive(true);
        surveyForm.SetActive(false);
    }

    void OnDestroy()
    {
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            Debug.Log("SOUND IS ON DESTROY");

            M.AS.mute = false;
        }
        Debug.Log("BANNER SHOW STORE ONDESTROY");
        MopubAds.ShowBanner();

        if (MainCam != null)
        {
            MainCam.SetActive(true);
        }

    }

	private IEnumerator Countdown ()
	{
        Debug.Log("Countdown !");
		while (videoTime > 0)
		{
			Debug.Log("Countdown Timer!");
			videoTime--;
			Debug.Log(videoTime + 1);
			// Counted on real time, so the reward also comes while the store pauses a match.
			float next = Time.realtimeSinceStartup + 1;
			while (Time.realtimeSinceStartup < next)
				yield return null;
		}
		isVideoClicked = false;
		VideoFinished();
		Debug.Log("Countdown Complete!");

	}

	private IEnumerator GetVideoInfo(string videoId)
	{
        
        Debug.Log("INSIDE VIDEO INFO" );
		WWW www = new WWW("https://www.googleapis.com/youtube/v3/videos?key=" + YourAPIKey + "&part=contentDetails,statistics&id="+ videoId);

		yield return www;

		JSONNode youtubeNewReturn = JSON.Parse(www.text);
		JSONNode data = JSON.Parse(youtubeNewReturn["items"][0].ToString());


		string duration = (string)data["contentDetails"]["duration"];

		// An ISO 8601 duration, such as PT1M15S for 75 seconds.
		videoTime = (int)System.Xml.XmlConvert.ToTimeSpan(duration).TotalSeconds;
		StartCoroutine("Countdown");


		StartCoroutine(PlayVideo(YoutubeVideo.Instance.RequestVideo("https://youtu.be/vNXuj-9PtJw", 360)));
        Debug.Log("DURATION" + duration);
       
	}


    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            if (isVideoClicked)
            {
                GoToMinimize();
            }
            Debug.Log("APPLICATION PAUSE TIMER" + DateTime.Now);
        }
        else
        {
            if (isVideoClicked)
            {
                GoToMaximize();
            }
            Debug.Log("APPLICATION RESUME TIMER" + DateTime.Now);
        }
    }
    public void GoToMinimize()
    {
        lastMinimize = DateTime.Now;
    }
    public void GoToMaximize()
    {
        // The reward is settled here, so the countdown neither pays it again nor pays a refused one.
        StopCoroutine("Countdown");
        minimizedSeconds = (DateTime.Now - lastMinimize).TotalSeconds;
        total_duration = (int)minimizedSeconds;

        if (total_duration > videoTime)
        {
            total_duration = 0;
            isVideoClicked = false;
            VideoFinished();
        }
        else
        {
            isVideoClicked = false;
            EtceteraAndroid.showAlert("Reward!", "Watch the entire video for getting Stamina Shots", "OK");
        }
        Debug.Log("MINIMIZED TIME" + minimizedSeconds);
    }

}
