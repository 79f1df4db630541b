using UnityEngine;
using System.Collections;

/// <summary>
/// A bowler. BallComplete readies and bowls the next ball after the run-up; Appeal asks the umpire
/// for a bowled or LBW decision, and AppealOver readies the next ball.
/// </summary>
public class BowlerControl : MonoBehaviour {

	public enum Type {Fast, Spin};
	public Type BowlerType;
	public float Speed = 100;
	public float RunUpTime = 1;
	public bool isAppealing;

	// Several calls can end one delivery (the umpire's signal, the ball's reset, an appeal). Only
	// the first readies a ball; the rest come during its run-up.
	static bool ballComing;

	Ball B;
	BatsmanControl Batsman;
	StumpControl Stumps;
	UmpireControl Umpire;
	BowlerChanger Bowler;
	ScoreKeeper Score;

	void Start () {
		ballComing = false;
		B = FindObjectOfType(typeof(Ball)) as Ball;
		Batsman = FindObjectOfType(typeof(BatsmanControl)) as BatsmanControl;
		Stumps = FindObjectOfType(typeof(StumpControl)) as StumpControl;
		Umpire = FindObjectOfType(typeof(UmpireControl)) as UmpireControl;
		Bowler = FindObjectOfType(typeof(BowlerChanger)) as BowlerChanger;
		Score = FindObjectOfType(typeof(ScoreKeeper)) as ScoreKeeper;
	}

	public void BallComplete () {
		if(ballComing || Score.isDecided)
			return;
		ballComing = true;
		Batsman.ResetBatsman();
		Stumps.Reset();
		ShotButtonScript[] Buttons = FindObjectsOfType(typeof(ShotButtonScript)) as ShotButtonScript[];
		foreach(ShotButtonScript S in Buttons){
			S.enabled = true;
			S.collider2D.enabled = true;
		}
		StartCoroutine("RunUp");
	}

	IEnumerator RunUp () {
		yield return new WaitForSeconds(RunUpTime);
		ballComing = false;
		// The over may have changed hands during the run-up.
		if(!Score.isDecided)
		{
			B.SetBall(Bowler.CurrentBowler.BowlerType);
			B.Bowl();
		}
	}

	/// <summary>
	/// Out when bowled, or LBW with the ball in line (side "Middle"); never off a no-ball or a free
	/// hit.
	/// </summary>
	public void Appeal () {
		isAppealing = true;
		if(!B.isNoBall && !B.isFreeHit && (StumpControl.isBowled || B.ballSide == "Middle"))
			Umpire.GiveOut();
		else
			Umpire.GiveNotOut();
	}

	public void AppealOver () {
		isAppealing = false;
		BallComplete();
	}
}
