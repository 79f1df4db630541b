using UnityEngine;

public class TempPause : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Debug.Log("dskdksns   "+PlayerPrefs.GetInt("PrefsChek"));
		// Each flag freezes game time once per install, under a tutorial only. Nothing in this
		// class restores Time.timeScale.
		if(PlayerPrefs.GetInt("prefsChek") == 0 && (FindObjectOfType(typeof(MatchManager)) as MatchManager).paused)
		{

			PlayerPrefs.SetInt("prefsChek", 1);
			Time.timeScale = 0;
		}

		if (PlayerPrefs.GetInt("tutorialCount") == 0)
		{	
			PlayerPrefs.SetInt("tutorialCount", 1);
			Time.timeScale = 0;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
