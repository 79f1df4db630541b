/*
 * Drives one tournament icon. At start, its lock state comes from a PlayerPrefs int keyed by the
 * object's name, and the sprite follows that state. Clicking an unlocked cup hands its name to
 * MatchManager and opens the next screen or a confirmation. Clicking a locked cup moves a named
 * popup into view.
 */
using UnityEngine;

public class TournamentSelection : MonoBehaviour {

public Sprite UnlockedSprite;
public Sprite LockedSprite;

public string CupName;
public string CNDone;

public string FPOnce="Done";
public string CCOnce="Done";
public string PCOnce="Done";

private MatchManager M;

private SpriteRenderer SR;
private static string currentPopup;
public bool isLocked;

// Use this for initialization
void Start () {

		M = FindObjectOfType (typeof(MatchManager)) as MatchManager;
		SR = GetComponent<SpriteRenderer> ();
		CupName = gameObject.name;

		// A missing or zero key means locked, and any other value unlocks the cup.
		if (PlayerPrefs.GetInt (CupName) == 0)
			isLocked = true;
		else
			isLocked = false;
		

		// Fairplay Cup is always unlocked, whatever is stored for it.
		if (CupName == "Fairplay Cup")
			isLocked = false;

		if (isLocked) 
			SR.sprite = LockedSprite; 
		 else 
			SR.sprite = UnlockedSprite;


}

	void OnMouseDown()
	{
		Debug.Log ("MOUSE DOWN TOURNAMENT");

		if (isLocked == false) {

			MatchManager.CNDoneStatic=CNDone;


			Debug.Log (" setingkeys keys   .............................."+PlayerPrefs.HasKey(MatchManager.CNDoneStatic)+"   " +MatchManager.CNDoneStatic);

			// Each marker is stored only the first time its cup is opened, and storing it also
			// resets prefsChek to 0.
			if (CNDone == "FP" && PlayerPrefs.HasKey ("FPOnce") == false) {
				PlayerPrefs.SetString ("FPOnce", FPOnce);
				PlayerPrefs.SetInt ("prefsChek",0);
			}

			if (CNDone == "CC" && PlayerPrefs.HasKey ("CCOnce") == false) {
				PlayerPrefs.SetString ("CCOnce", CCOnce);
				PlayerPrefs.SetInt ("prefsChek",0);
			
			}


			if (CNDone == "PC" && PlayerPrefs.HasKey ("PCOnce") == false) {
				PlayerPrefs.SetString ("PCOnce", PCOnce);
				PlayerPrefs.SetInt ("prefsChek",0);
			}

			M.TournamentName=CupName;

		// Choosing a different cup while Round is nonzero asks for confirmation instead of
		// switching.
		if (M.TournamentName != PlayerPrefs.GetString ("CurrentTournament") && M.Round != 0)
		{
			M.ShowConfirmPopup("OpponentSelectScreen");		
		} 
		
		else
		{
		
			MatchManager.FlurryTournaments (M.TournamentName);
			FlurryHelper.LogEvent ("Open "+MatchManager.FlurryTournamentName+" Cup");

			if (M.Round == 3 || M.Round == 4)
				M.LoadSemifinalFinalScreen ();		
				
			else 
				M.OpponentSelectScreen ();
		}
		}
		else
		{
			if(CNDone=="CC")
			{
			  ShowConfirmPopup("CCPopup");			
			}

			if(CNDone=="PC")
			{
				// Champions Cup at 1 shows MBPopup and at 0 shows CCPopup; any other value shows
				// nothing.
				if(PlayerPrefs.GetInt("Champions Cup")==1)
				{ShowConfirmPopup("MBPopup");}
				else if(PlayerPrefs.GetInt("Champions Cup")==0)
				{
					ShowConfirmPopup("CCPopup");
				}
			}
		}
		
	}
	public void ShowConfirmPopup(string show)
	{

         GameObject popup = GameObject.Find(show);
	 // This is static so that HideConfirmPopup on any instance moves back the last popup shown.
	 currentPopup=show;
		Debug.Log ("GAME OBJECT" + currentPopup);
		// A popup is shown at y 0 and hidden at y 100, and its x and z are kept.
		popup.transform.position = new Vector3 (popup.transform.position.x, 0f, popup.transform.position.z);
		
	}
	

	
	public void HideConfirmPopup()
	{
		GameObject popup = GameObject.Find (currentPopup);
		Debug.Log ("GAME OBJECT 2" + currentPopup);
		popup.transform.position=new Vector3(popup.transform.position.x ,100f ,popup.transform.position.z);
	}

	void OnMouseUp()
	{

	}
}
