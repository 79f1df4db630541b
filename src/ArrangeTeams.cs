/*
 * Picks eight distinct opponents at random from the nine teams, leaving out the player's team. It
 * stores their names and zero progress states in `MatchManager` and in `PlayerPrefs`. It then
 * parents each team object under the child slots "Team1" to "Team8". Start locks every stored team
 * first, picks a new set only when `MatchManager` reports none loaded, and then unlocks and
 * selects the current opponent plus any team whose state is not zero.
 */
using UnityEngine;

public class ArrangeTeams : MonoBehaviour {
	
	/// <summary>
	/// `LoadOpponentTeamsinList` draws indices 0 to 8, so all nine slots must hold a team.
	/// </summary>
	public GameObject[] AllTeams=new GameObject[9];
	public GameObject[] OpponentTeams = new GameObject[8];
	public string PlayerTeam="India";
	public string CurrentOpponentTeam;
	public string NextOpponentTeam;
	
	private MatchManager M;

	// Use this for initialization
	void Start () {
		Debug.Log("Arrange Teams");
		M=FindObjectOfType(typeof(MatchManager)) as MatchManager;
		PlayerTeam=M.PlayerTeam;
		// Locking runs before the screen load, so the unlocks done there win. On a first run the
		// name list may be empty and nothing is locked.
		foreach (string s in M.OpponentTeamsNames)
		{
			lockTeam(s);
		}
		if (!M.isOppTeamLoaded)
		{
			LoadOpponentTeamsinList();
			StoreOppTeamNames();
			LoadOpponentTeamsonScreen();
		}
		else
		{
			LoadOpponentTeamsonScreen();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void StoreOppTeamNames()
	{
		int j=0;
		// Clearing first makes index j of the name list match `OpponentTeams[j]` and the key
		// "OTeam"+j. It also keeps the dictionary `Add` from hitting an existing key.
		M.OpponentTeamsNames.Clear();
		M.OpponentTeamsState.Clear();
		for(;j<8;j++)
		{
			M.OpponentTeamsNames.Insert(j,OpponentTeams[j].name);
			PlayerPrefs.SetString("OTeam"+(j), M.OpponentTeamsNames[j]);
			M.OpponentTeamsState.Add(M.OpponentTeamsNames[j],0);
			PlayerPrefs.SetInt(M.OpponentTeamsNames[j],M.OpponentTeamsState[M.OpponentTeamsNames[j]]);
		}
	}

	bool isTeamPresent(string name)
	{
		bool present=false;
		foreach(GameObject H in OpponentTeams)
		{
			if(H!=null)
			{
				if(H.name==name)
				{
					present=true;
				}
			}
		}
		return present;
	}

	public void LoadOpponentTeamsinList()
	{
		GameObject T;
		// `i` advances only when a draw is accepted. Repeated or player-team draws are retried
		// until eight distinct names fill the array.
		for(int i=0;i<8;)
		{
			T=AllTeams[Random.Range(0, 9)];
			if (!isTeamPresent(T.name) && T.name != PlayerTeam) {
				OpponentTeams[i]=T;
				i++;
			}
		}
	}
	public void LoadOpponentTeamsonScreen()
	{
		int i=0;
		M.OppositeTeam=M.GetCurrentOpponentTeam();
		PlayerPrefs.SetString("CurrentOppositeTeam",M.OppositeTeam);
		CurrentOpponentTeam=M.OppositeTeam;
		M.NextOpponentTeam=M.GetNextOpponentTeam();
		PlayerPrefs.SetString("NextOpponentTeam",M.NextOpponentTeam);
		NextOpponentTeam=M.NextOpponentTeam;
		unlockTeam(CurrentOpponentTeam);
		SelectTeam(CurrentOpponentTeam);
		foreach(string s in M.OpponentTeamsNames){
			if(M.OpponentTeamsState[s]!=0){
				unlockTeam(s);
			}
		}
		// This expects exactly eight stored names and a scene object named after each one.
		for(;i<8;i++)
		{
			GameObject gameObj = GameObject.Find(M.OpponentTeamsNames[i]);		//Find the respective gameobject
			Transform t=transform.FindChild("Team"+(i+1));
			gameObj.transform.parent=t;
			gameObj.transform.localPosition=Vector3.zero;
		}
	}

	void unlockTeam(string name){
		GameObject gameObj = GameObject.Find(name);
		OppTeamSelect s=gameObj.GetComponent<OppTeamSelect>();
		s.UnlockTeam();
	}

	void lockTeam(string name){
		GameObject gameObj = GameObject.Find(name);
		OppTeamSelect s=gameObj.GetComponent<OppTeamSelect>();
		s.LockTeam();
	}

	void SelectTeam(string name){
		GameObject gameObj = GameObject.Find(name);
		OppTeamSelect s=gameObj.GetComponent<OppTeamSelect>();
		// This calls the click handler directly, so the current opponent appears selected without
		// any input.
		s.OnMouseDown();
	}
}
