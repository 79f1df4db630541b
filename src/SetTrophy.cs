/*
 * Picks the trophy sprite for the current tournament once on Start, using the TournamentName from
 * the MatchManager.
 */
using UnityEngine;

public class SetTrophy : MonoBehaviour {

    public Sprite Fairplay;
    public Sprite Champions;
    public Sprite Power;

    private SpriteRenderer SR;
    private MatchManager M;

	// Use this for initialization
	void Start ()
    {
        M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
        SR = GetComponent<SpriteRenderer>();
        SetSprite();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void SetSprite()
    {
        
        // Fairplay is checked before Champions, so a name that contains both shows Fairplay; any
        // other name falls through to Power.
        if(M.TournamentName.Contains("Fairplay"))
            SR.sprite = Fairplay;
        else if (M.TournamentName.Contains("Champions"))
            SR.sprite = Champions;
        else
            SR.sprite = Power;
    }
}
