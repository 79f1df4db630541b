using UnityEngine;

/// <summary>
/// Sits on each team's sprite and treats the sprite's name as the team name. On Start it applies
/// the saved "PlayerTeam" (default "India") to MatchManager, and the matching sprite takes the
/// shared "TeamSelected" marker. Clicking a sprite moves the marker under it and sets M.PlayerTeam.
/// It does not write PlayerPrefs.
/// </summary>
public class TeamSelect : MonoBehaviour {

	MatchManager M;
	public string TeamName;
	TextMesh SelectedTeam;
	bool isSelected;
	
	void Start () {
		M = FindObjectOfType (typeof(MatchManager)) as MatchManager;
		SpriteRenderer Sprite = GetComponent<SpriteRenderer> ();
		TeamName = Sprite.sprite.name;
		SelectedTeam = GameObject.Find("SelectedTeam").GetComponent<TextMesh>();
		M.PlayerTeam = PlayerPrefs.GetString("PlayerTeam","India");
		if(TeamName == M.PlayerTeam)
		{
			GameObject TeamSelected = GameObject.Find("TeamSelected");
			TeamSelected.transform.parent = transform;
			// Placing the marker at local z 1 puts it just behind the sprite's own plane.
			TeamSelected.transform.localPosition = new Vector3(0,0,1);
			M.PlayerTeam = TeamName;
			SelectedTeam.text = TeamName.ToUpper();
		}
	}

	void Update () {

	}
	void OnMouseDown(){
		GameObject TeamSelected = GameObject.Find("TeamSelected");
		TeamSelected.transform.parent = transform;
		TeamSelected.transform.localPosition = new Vector3(0,0,1);
		if(M.PlayerTeam != TeamName)
		{
			M.PlayerTeam = TeamName;
			SelectedTeam.text = TeamName.ToUpper();
		}
	}

	/// <summary>
	/// Selection is judged by whether the shared marker is currently parented under this sprite.
	/// </summary>
	private bool CheckSelected(){
		bool Selected = false;
		GameObject TeamSelected = GameObject.Find("TeamSelected");
		if (TeamSelected.transform.IsChildOf (this.transform))
		{
			Selected = true;
		}
		return Selected;
	}
}
