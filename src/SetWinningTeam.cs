/*
 * Shows the player's team sprite on Start, taking PlayerTeam from the MatchManager and matching it
 * against the sprite names in Teams.
 */
using UnityEngine;

public class SetWinningTeam : MonoBehaviour {

	
	private SpriteRenderer TeamSprite;
    public string TeamName;
	private MatchManager M;
	public Sprite[] Teams = new Sprite[9];
	
	
	
	void Start ()
    {
		TeamSprite = GetComponent<SpriteRenderer>();
        M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
    
        TeamName = M.PlayerTeam;
        SetTeam(TeamName);
	}
	void Update () {
	
	}

	Sprite FindSprite(string Name)
    {
		
		Sprite s = new Sprite();             

		// A later sprite with the same name overrides an earlier one.
		foreach(Sprite _s in Teams)
        {
			if(_s.name == Name) 
			{s = _s;}
		}
		
		return s;
	}
	
	void SetTeam(string TName)
    {
        TeamSprite.sprite = FindSprite(TName);
    }
}
