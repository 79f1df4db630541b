/*
 * Puts a team's sprite on this object's SpriteRenderer by matching sprite names. Start finds the
 * MatchManager, then prepares the MatchUp or SemifinalFinalScreen scene through it or, in the
 * Match scene, takes its PlayerTeam, and finally applies TeamName.
 */
using UnityEngine;

public class SetTeamSprite : MonoBehaviour {

	
	private SpriteRenderer TeamSprite;
    public string TeamName;
	private MatchManager M;
	public Sprite[] Teams = new Sprite[9];
	
	
	
	void Start ()
    {
		TeamSprite = GetComponent<SpriteRenderer>();
        M = FindObjectOfType(typeof(MatchManager)) as MatchManager;


        if (Application.loadedLevelName == "MatchUp")
        {
            M.SetMatchUpScene();           
        }
        else if(Application.loadedLevelName == "SemifinalFinalScreen")
        {
            M.SetSemifinalFinalScreen();          
        }
        else if (Application.loadedLevelName == "Match")
        {
            TeamName = M.PlayerTeam;
        }

        SetTeam(TeamName);
	}
	void Update () {
	
	}

	Sprite FindSprite(string Name)
    {
		
		Sprite s = new Sprite();             

		// The last sprite named Name is kept, and with no match the Sprite made above is returned.
		foreach(Sprite _s in Teams)
        {
			if(_s.name == Name) 
			{s = _s;}
		}
		
		return s;
	}
	
	void OnDestroy()
    {

	}

    public void SetTeam(string TName)
    {
        TeamSprite.sprite = FindSprite(TName);
    }
}
