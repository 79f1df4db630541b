/*
 * Shows which of three cups were won. A cup counts as won when its PlayerPrefs value is 2, and
 * SetCabinet then turns on that slot's spotlight and swaps in its unlocked trophy sprite. The
 * cabinet and the tournament select screen trade positions to show one or the other, and
 * MatchManager.TrophyCabinetVisible records which is up. Start hides all spotlights and reads the
 * wins before the first SetCabinet call.
 */
using UnityEngine;

public class TrophyCabinet : MonoBehaviour {

	public GameObject TournamentSelectScreen;
	public SpriteRenderer BG;
	/// <summary>
	/// Indexes 0, 1 and 2 stand for Fairplay Cup, Champions Cup and Power Cup in Win, and the same
	/// order holds in Trophies, Spotlights and both sprite arrays.
	/// </summary>
	public SpriteRenderer[] Trophies=new SpriteRenderer[3];
	public GameObject[] Spotlights=new GameObject[3];
	public Sprite[] TrophiesUnlocked=new Sprite[3];
	public Sprite[] TrophiesLocked=new Sprite[3];
	public bool[] Win=new bool[3];
	private MatchManager M;
	
	// Use this for initialization
	void Start () {

		M = FindObjectOfType (typeof(MatchManager)) as MatchManager;
		M.TrophyCabinetVisible=false;
		// All three spotlights start off, and SetCabinet only ever turns them on.
		for(int i=0;i<=2;i++)
			Spotlights[i].SetActive(false);

		// Only the value 2 counts as won, so 1, which TournamentSelection treats as unlocked,
		// leaves the trophy locked.
		if (PlayerPrefs.GetInt ("Fairplay Cup") == 2)
			Win [0] = true; 		
		else
			Win [0] = false;


		if (PlayerPrefs.GetInt ("Champions Cup") == 2)
			Win [1] = true;		
		else
			Win [1] = false;


		if (PlayerPrefs.GetInt ("Power Cup") == 2)
			Win [2] = true;		
		else
			Win [2] = false;

		SetCabinet ();

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ShowTrophyCabinet()
	{
		FlurryHelper.LogEvent ("Open Trophy Cabinet");

		// This reruns SetCabinet with the Win values read in Start, not with fresh PlayerPrefs
		// values.
		SetCabinet ();
		Vector3 p = TournamentSelectScreen.transform.position;
		// Swapping the two positions puts the cabinet where the select screen was, and
		// HideTrophyCabinet swaps them back, so show and hide must alternate.
		TournamentSelectScreen.transform.position = (transform.position);
		transform.position = p;
		Debug.Log ("SHOW TROPHY" + p);
		M.TrophyCabinetVisible=true;
	}

	public void HideTrophyCabinet()
	{
		Vector3 p = transform.position;
		transform.position = (TournamentSelectScreen.transform.position);
		TournamentSelectScreen.transform.position = p;
		M.TrophyCabinetVisible=false;
	}

	/// <summary>
	/// Each branch sets all three sprites. With no wins no branch matches and sprites and
	/// spotlights stay as they were.
	/// </summary>
	void SetCabinet()
	{
		if (Win [0] && !Win [1] && !Win [2]) 
		{
			Spotlights[0].SetActive(true);
			Trophies[0].sprite=TrophiesUnlocked[0];
			Trophies[1].sprite=TrophiesLocked[1];
			Trophies[2].sprite=TrophiesLocked[2];
		}

		else if (!Win [0] && Win [1] && !Win [2]) 
		{
			Spotlights[1].SetActive(true);
			Trophies[0].sprite=TrophiesLocked[0];
			Trophies[1].sprite=TrophiesUnlocked[1];
			Trophies[2].sprite=TrophiesLocked[2];
		}

		else if (!Win [0] && !Win [1] && Win [2]) 
		{
			Spotlights[2].SetActive(true);
			Trophies[0].sprite=TrophiesLocked[0];
			Trophies[1].sprite=TrophiesLocked[1];
			Trophies[2].sprite=TrophiesUnlocked[2];
		}

		else if (Win [0] && Win [1] && !Win [2]) 
		{
			Spotlights[0].SetActive(true);
			Spotlights[1].SetActive(true);
			Trophies[0].sprite=TrophiesUnlocked[0];
			Trophies[1].sprite=TrophiesUnlocked[1];
			Trophies[2].sprite=TrophiesLocked[2];
		}

		else if (Win [0] && !Win [1] && Win [2]) 
		{
			Spotlights[0].SetActive(true);
			Spotlights[2].SetActive(true);
			Trophies[0].sprite=TrophiesUnlocked[0];
			Trophies[1].sprite=TrophiesLocked[1];
			Trophies[2].sprite=TrophiesUnlocked[2];
		}

		else if (!Win [0] && Win [1] && Win [2]) 
		{
			Spotlights[1].SetActive(true);
			Spotlights[2].SetActive(true);
			Trophies[0].sprite=TrophiesLocked[0];
			Trophies[1].sprite=TrophiesUnlocked[1];
			Trophies[2].sprite=TrophiesUnlocked[2];
		}

		else if (Win [0] && Win [1] && Win [2]) 
		{
			Spotlights[0].SetActive(true);
			Spotlights[1].SetActive(true);
			Spotlights[2].SetActive(true);
			Trophies[0].sprite=TrophiesUnlocked[0];
			Trophies[1].sprite=TrophiesUnlocked[1];
			Trophies[2].sprite=TrophiesUnlocked[2];
		}
	}
}
