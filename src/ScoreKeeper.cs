using UnityEngine;

/// <summary>
/// Runs, balls, overs and wickets of the chase. Reaching the target wins; 10 wickets or the last
/// over without it lose. A new bowler comes on each over.
/// </summary>
public class ScoreKeeper : MonoBehaviour {

	public ScoreLabel ScoreLabel;
	public TextMesh ScoreText;
	public TextMesh OversText;
	public TextMesh TargetText;

	public int Runs, Wickets, Balls;
	public bool isDecided;

	MatchManager M;
	BowlerChanger Bowler;

	void Start () {
		M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
		Bowler = FindObjectOfType(typeof(BowlerChanger)) as BowlerChanger;
		TargetText.text = "TARGET " + M.TargetScore;
		ShowScore();
	}

	public void UpdateScore (int runs) {
		Runs += runs;
		ShowScore();
		if(!isDecided && Runs >= M.TargetScore)
		{
			isDecided = true;
			// The winning ball is counted in the rate, though UpdateOver comes after it.
			M.RRate = Runs * 6f / (Balls + 1);
			M.ReqRate = (float)M.TargetScore / M.TotalOvers;
			M.StartCoroutine(M.LoadWinScene(M.PlayerTeam, M.OppositeTeam, 10 - Wickets));
		}
	}

	public void UpdateOver () {
		Balls++;
		if(Balls % 6 == 0)
			Bowler.ChangeBowler();
		ShowScore();
		if(Balls >= M.TotalOvers * 6)
			Lose();
	}

	public void UpdateWickets () {
		Wickets++;
		ShowScore();
		if(Wickets >= 10)
			Lose();
	}

	void Lose () {
		if(isDecided)
			return;
		isDecided = true;
		M.StartCoroutine(M.LoadLoseScene(M.OppositeTeam, M.PlayerTeam, M.TargetScore - Runs));
	}

	void ShowScore () {
		ScoreText.text = Runs + "/" + Wickets;
		OversText.text = (Balls / 6) + "." + (Balls % 6);
	}
}
