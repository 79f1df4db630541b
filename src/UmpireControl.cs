/*
 * Plays the umpire's signal animations and books each decision: out adds a wicket and marks the
 * batsman out, a no ball or wide adds 1 run, and a four or six adds its runs. Each signal clears
 * the static isIdle flag, and setIdleFlag sets it again.
 */
using UnityEngine;

public class UmpireControl : MonoBehaviour
{
	private Animator anim;
	
	private Ball B;
	private BowlerChanger Bowler;
	private BatsmanControl Batsman;
	private ScoreKeeper Score;
	
	public static bool isIdle=true;
	// Use this for initialization
	void Start ()
	{
		anim=GetComponent<Animator>();
		
		B=FindObjectOfType(typeof(Ball)) as Ball;
		Batsman = FindObjectOfType(typeof(BatsmanControl)) as BatsmanControl;
		Bowler = FindObjectOfType(typeof(BowlerChanger)) as BowlerChanger;
		Score = FindObjectOfType(typeof(ScoreKeeper)) as ScoreKeeper;
		
		
		isIdle=true;
		
				
		
	}
	
	public void GiveOut()
	{
		anim.SetTrigger("Out");	
		isIdle=false;
		Batsman.isOut = true;
		Score.UpdateWickets();
	}
	
	public void GiveNoBall(bool hit)
	{
		anim.SetTrigger("NoBall");
		isIdle=false;
		Score.UpdateScore(1);
		if(hit)
			Invoke("ShowRunsonNoBall",2);		
	}
	
	public void GiveNotOut()
	{
		anim.SetTrigger("NotOut");
		isIdle=false;
	}
	
	public void GiveSix()
	{
		anim.SetTrigger("Six");
		isIdle=false;
		Score.UpdateScore(6);
	}
	
	public void GiveFour()
	{
		anim.SetTrigger("Four");
		isIdle=false;
		Score.UpdateScore(4);
	}
	
	public void GiveWideBall()
	{
		anim.SetTrigger("WideBall");
		isIdle=false;
		Score.UpdateScore(1);
	}
	
	public void StandIdle()
	{
		anim.SetTrigger("Stand");	
	}
	
	public void BowlerReady()
	{
		// Ends the delivery normally, or closes the appeal if the current bowler is still
		// appealing.
		if(!Bowler.CurrentBowler.isAppealing)
			Bowler.CurrentBowler.BallComplete();
		else
			Bowler.CurrentBowler.AppealOver();

		
	}	
	
	public void BowlerAppealOver()
	{
		Bowler.CurrentBowler.AppealOver();
	}
	
	void setIdleFlag()
	{
		isIdle=true;
	}
	
	void ShowRunsonNoBall()
	{
		// Only 1 to 3 runs get a label; 0 runs, or 4 and more, show nothing.
		if(B.runs == 1)
			ShowScoreLabel(B.runs + " RUN");
				
		else if(B.runs>1 && B.runs<4)
			ShowScoreLabel(B.runs+ " RUNS");
	}
	
	void ShowScoreLabel(string text)
	{
		Score.ScoreLabel.SetLabel(text);
		Score.ScoreLabel.Show();	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
