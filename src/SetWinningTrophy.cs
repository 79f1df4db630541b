/*
 * Shows one of three trophy objects on Start: all three are hidden first, then the one matching
 * the MatchManager's TournamentName is activated.
 */
using UnityEngine;

public class SetWinningTrophy : MonoBehaviour {

    public GameObject Fairplay;
    public GameObject Champions;
    public GameObject Power;
    private MatchManager M;
	void Start ()
    {
        M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
        Fairplay.SetActive(false);
        Champions.SetActive(false);
        Power.SetActive(false);
        SetTrophy();
	}
	void Update () {
	
	}

    void SetTrophy()
    {
        // The checks run in order, so Power is shown for any name without Fairplay or Champions.
        if(M.TournamentName.Contains("Fairplay"))
            Fairplay.SetActive(true);
        else if (M.TournamentName.Contains("Champions"))
            Champions.SetActive(true);
        else
            Power.SetActive(true);
    
    }


}
