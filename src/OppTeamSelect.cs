using UnityEngine;

/// <summary>
/// An opponent's badge in the opponent selection screen, locked at first. A click on an unlocked
/// badge makes that team the opponent, the first unbeaten team after it the next one, and moves the
/// "TeamSelected" marker under it.
/// </summary>
public class OppTeamSelect : MonoBehaviour {

	public Sprite UnlockedSprite;
	public Sprite LockedSprite;
	public bool isLocked;

	SpriteRenderer SR;
	MatchManager M;

	// ArrangeTeams locks and unlocks badges from its Start, so the references are taken here.
	void Awake () {
		SR = GetComponent<SpriteRenderer>();
		M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
		LockTeam();
	}

	public void LockTeam () {
		isLocked = true;
		SR.sprite = LockedSprite;
	}

	public void UnlockTeam () {
		isLocked = false;
		SR.sprite = UnlockedSprite;
	}

	public void OnMouseDown () {
		if(isLocked)
			return;
		M.OppositeTeam = gameObject.name;
		PlayerPrefs.SetString("CurrentOppositeTeam",M.OppositeTeam);
		M.NextOpponentTeam = M.GetNextOpponentTeam();
		PlayerPrefs.SetString("NextOpponentTeam",M.NextOpponentTeam);
		GameObject TeamSelected = GameObject.Find("TeamSelected");
		TeamSelected.transform.parent = transform;
		TeamSelected.transform.localPosition = new Vector3(0,0,1);
	}
}
