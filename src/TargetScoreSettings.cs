/*
 * Holds Inspector-set target score ranges for three tournaments and looks one up by tournament,
 * round and match. Tournament names are matched with Contains in the order Fairplay, Champions,
 * Power. Rounds 1 and 2 index an eight-slot array by MatchNo-1, and rounds 3 and 4 use the single
 * SemiFinal and Final values. A round outside 1 to 4, or an unmatched name, returns the zero
 * vector.
 */
using UnityEngine;


public class TargetScoreSettings : MonoBehaviour {

	/// <summary>
	/// Ranges for one tournament. There are eight matches in each of the first two rounds and one
	/// range each for the semi-final and the final.
	/// </summary>
	[System.Serializable]
	public class TournamentSettings {
		public string TournamentName;
		public Vector2 SemiFinal;
		public Vector2 Final;
		public Vector2[] Round1 = new Vector2[8];
		public Vector2[] Round2 = new Vector2[8];
		
		public TournamentSettings(string name) {
			TournamentName = name;
		}

	}
	public TournamentSettings Fairplay = new TournamentSettings("Fairplay");
	public TournamentSettings Champions = new TournamentSettings("Champions");
	public TournamentSettings Power = new TournamentSettings("Power");

	void Start () {

	}

	void Update () {
	
	}

	/// <summary>
	/// For rounds 1 and 2, MatchNo counts from 1. For example, round 1 with match 3 reads
	/// Round1[2].
	/// </summary>
	public Vector2 GetScoreRange (string Tournament , int Round , int MatchNo) {

		Vector2 Range = new Vector2();
		if(Tournament.Contains("Fairplay")){
			Debug.Log("INSIDE FAIRPLAY");
			if(Round == 1 )
			{
				Range  = Fairplay.Round1[MatchNo-1];
				Debug.Log("Match No and Round No Round 1  "+Round+"  "+MatchNo);
			}
			else if(Round == 2){
				
				// Round 2 before its first match (a replay of round 1's last match) takes round 1,
				// match 8's range and raises MatchManager.ShowBBB.
				if(MatchNo == 0)
				{
					// Round and MatchNo are local copies, so reassigning them only affects the
					// index and the log below.
					Round = 1;
					MatchNo = 8;
					MatchManager.ShowBBB = true;
					Range = Fairplay.Round1[MatchNo-1];
					Debug.Log("Match No and Round No Round 2  "+Round+"  "+MatchNo);
					
				}
				else
				{
					Range = Fairplay.Round2[MatchNo-1];
				}
			}
			else if(Round == 3){
				Range = Fairplay.SemiFinal;
			}
			else if(Round == 4){
				Range = Fairplay.Final;
			}
		}
		else if(Tournament.Contains("Champions")){
			if(Round == 1 )
			{
				Range  = Champions.Round1[MatchNo-1];
			}
			else if(Round == 2){

				// Same match-0 handling as Fairplay: it uses Round1[7] and sets ShowBBB.
				if(MatchNo == 0)
				{
					Round = 1;
					MatchNo = 8;
					MatchManager.ShowBBB = true;
					Range = Champions.Round1[MatchNo-1];
					Debug.Log("Match No and Round No Round 2  "+Round+"  "+MatchNo);
					
				}
				else
				{
					Range = Champions.Round2[MatchNo-1];
				}
			}
			else if(Round == 3){
				Range = Champions.SemiFinal;
			}
			else if(Round == 4){
				Range = Champions.Final;
			}
		}
		else if(Tournament.Contains("Power")){
			if(Round == 1 )
			{
				Range  = Power.Round1[MatchNo-1];
			}
			else if(Round == 2){

				// Same match-0 handling as the other two tournaments.
				if(MatchNo == 0)
				{
					Round = 1;
					MatchNo = 8;
					MatchManager.ShowBBB = true;
					Range = Power.Round1[MatchNo-1];
					Debug.Log("Match No and Round No Round 2  "+Round+"  "+MatchNo);
					
				}
				else
				{
					Range = Power.Round2[MatchNo-1];
				}
			}
			else if(Round == 3){
				Range = Power.SemiFinal;
			}
			else if(Round == 4){
				Range = Power.Final;
			}
		}



	
		return Range;
		
	}
}
