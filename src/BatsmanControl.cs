/*
 * Turns batting input, from the D, W and A keys or the public press methods, into shot animations
 * and hits. A press triggers an animation, picks a variant by ball length, and locks further shots
 * through `shotPlaying` until `ResetBatsman`. `CheckHit` then compares the ball's progress percent
 * with the current shot's window and sends the ball along a matching shot path. The batting hand
 * is drawn at random in Start and after a dismissal, and a change mirrors every shot path and the
 * parent's scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BatsmanControl : MonoBehaviour {


	public enum Handed {Right, Left};
	public Handed Hand;

	Animator anim;
	Ball B;
	BowlerChanger Bowler;
	MatchManager M;
	FieldSettings FS;

	public bool shotPlaying;
	bool ballHit, lastCaught;
	public GameObject shotTypes;
	public GameObject CatchShottypes;

	/// <summary>
	/// This is the percent chance that a hit uses a catch path. It does not apply in power mode.
	/// </summary>
	public float catchProbability = 30;
	iTweenPath[] ShotCollection;
	iTweenPath[] CatchShotCollection;
	BatsmanShotSettings SS;
	BatsmanShotSettings.BatsmanShotType Shot;
	string Shottype;
	int ShotId;

	string ShotSide;
	public bool PowerMode;
	/// <summary>
	/// These are in `Ball.GetPercent` units, and `CheckHit` overwrites them from the current shot's
	/// settings.
	/// </summary>
	public float WindowMax = 135;
	public float WindowMin = 95;
	public bool isIdle, isOut;
	public float ShotSpeed = 150;

	public AudioClip HitSound;
	/// <summary>
	/// This is set to 1 by a power shot; `Ball.resetBall` hands it to the power button and zeroes
	/// it.
	/// </summary>
	public int PowerShotUsed;

	void Awake()
	{
	}

	void Start () {
		anim = GetComponent<Animator> ();
		B = FindObjectOfType(typeof(Ball)) as Ball;
		M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
		FS=FindObjectOfType(typeof(FieldSettings)) as FieldSettings;
		ShotCollection = shotTypes.gameObject.GetComponents<iTweenPath>();
		CatchShotCollection = CatchShottypes.gameObject.GetComponents<iTweenPath>();
		ChangeHand ();
		SS = GetComponent<BatsmanShotSettings>();
		Bowler = FindObjectOfType(typeof(BowlerChanger)) as BowlerChanger;
		shotPlaying=false;
		TeamChanger T=GetComponent<TeamChanger>();
		T.LoadTextures(M.PlayerTeam);
	}

	/// <summary>
	/// Paths are mirrored only when the drawn hand differs from the current one, so they always
	/// match `Hand`. Mirroring negates x in every node, so (3, 1, 5) becomes (-3, 1, 5), and it
	/// also flips the parent's x scale.
	/// </summary>
	void ChangeHand() {
		Handed newHand;
		newHand = Random.value < 0.5f ? Handed.Right : Handed.Left;
		if (newHand != Hand) {
			Hand = newHand;
			ShotCollection = UpdatePaths(ShotCollection);
			CatchShotCollection = UpdatePaths(CatchShotCollection);
			transform.parent.localScale = Vector3.Scale(new Vector3(-1, 1, 1), transform.parent.localScale);
		}
	} 

	void Update()
	{
		if (Input.GetKey(KeyCode.D))
		{
			RightPress();
		}
		if (Input.GetKey(KeyCode.W))
		{
			UpPress();
		}
		if (Input.GetKey(KeyCode.A))
		{
			LeftPress();
		}
		// The ball sees the shot lock each frame.
		B.isBatsmanPlaying = shotPlaying;
	}

	public void ResetBatsman() {
		shotPlaying = false;
		ballHit = false;
	} 

    public IEnumerator SetIdle() {
		yield return new WaitForSeconds(1);
		anim.SetTrigger ("Idle");


		// After a dismissal the batsman is hidden while the hand may change, then shown 0.05 s
		// later.
		if(isOut){
			renderer.enabled = false;
			ChangeHand();
			isOut = false;
		}
		yield return new WaitForSeconds(0.05f);
		   renderer.enabled = true;
	} 

	string GetShotPath(string Sh) 
	{
		string path;
		// Right after a catch, a catch roll is rerolled once, so two catches in a row need both
		// rolls under the limit: 30% × 30% = 9%.
		float catchChance = Random.Range (0.0f, 100.0f);
		if (lastCaught && catchChance<catchProbability) {
			catchChance=Random.Range(0.0f,100.0f);
		}
		if (catchChance<catchProbability && !PowerMode) {
			lastCaught=true;
			FielderControl.catchEnable=true;
			path = CatchShotCollection[Random.Range(0, CatchShotCollection.Length)].pathName;
			ShotSpeed=500f;
			// A catch path must name both the shot and the current field setting, and drawing is
			// retried until one does.
			while(!path.Contains(Sh) || !path.Contains(FS.CurrentSettings.ToString()))
			{
				path = CatchShotCollection[Random.Range(0, CatchShotCollection.Length)].pathName;
			}
		} else {
			FielderControl.catchEnable=false;
			lastCaught=false;
			path = ShotCollection[Random.Range(0, ShotCollection.Length)].pathName;
			if(PowerMode){
			// In power mode, "Run" paths are excluded.
			while (!path.Contains(Sh) || path.Contains("Run"))
			{
				path = ShotCollection[Random.Range(0, ShotCollection.Length)].pathName;
			}
			}
			else {
				while(!path.Contains(Sh))
				{
					path = ShotCollection[Random.Range(0, ShotCollection.Length)].pathName;
				}
				}
		}

		return path;
	} 

	public void PowerShot(bool flag) {
		PowerMode = flag;
		anim.SetBool ("PowerShot", PowerMode);
	} 


	/// <summary>
	/// A right-hander plays the off-side animation and a left-hander the leg-side one. `ShotSide`
	/// is "Off" either way, and that is what `CheckHit` compares with the ball's side.
	/// </summary>
	public void RightPress() {
		if (!shotPlaying) {
			if(Hand == Handed.Right)
			{
				OffSideShot();
			}
			else
			{
				LegSideShot();
			}
			ShotSide = "Off";
			shotPlaying = true;
			DisableShotButtons();
		}
	} 

	public void LeftPress() {
		if (!shotPlaying) {
			if(Hand == Handed.Right)
			{
				LegSideShot();
			}
			else
			{
				OffSideShot();
			}
			ShotSide = "Leg";
			shotPlaying = true;
			DisableShotButtons();
		}
	} 

	public void UpPress() {
		if (!shotPlaying) {
			anim.SetTrigger ("UpShot");
			if (PowerMode) {
				// The two arguments are the counts of animation variants for good and short balls,
				// and `ShotId` is drawn below the chosen count.
				SetBallTrigger (3, 2);
				PowerShotUsed=1;
			} else {
				SetBallTrigger (2, 3);
			}
			ShotSide = "Middle";
			shotPlaying = true;
			DisableShotButtons();
		}
		
	}

	/// <summary>
	/// A hit needs no leg hit, matching sides (or either side "Middle"), a live shot not yet
	/// connected, no bowled stumps, and a percent inside the window. With 95 to 135, a ball at 110
	/// is hit and one at 90 is missed.
	/// </summary>
	void CheckHit() {
		if (!LBWCheck.LegHit) {
			float BallPercent = B.GetPercent();
			Shot = GetCurrentShotType();
			if (Shot != null) {
				WindowMax = Shot.WindowMax;
				WindowMin = Shot.WindowMin;
				ShotSpeed = Shot.ShotSpeed;
			}
			if (B.GetBallSide () == "Middle" || ShotSide == "Middle" || B.GetBallSide () == ShotSide) {
				if (shotPlaying && !ballHit && !StumpControl.isBowled && BallPercent >= WindowMin && BallPercent <= WindowMax) {
					audio.PlayOneShot (HitSound);
					ballHit = true;
					B.MoveBall (GetShotPath (Shot.Shotname), ShotSpeed);
				}
			}
		}
	} 
	
	void GenerateShotId(int Shots) {
		ShotId = Random.Range(0, Shots);
		anim.SetInteger("ShotId", ShotId);
	} 
	
	/// <summary>
	/// A count of 0, as in the short-ball case of a power off-side shot, still gives `ShotId` 0.
	/// </summary>
	void SetBallTrigger(int GoodShots, int ShortShots) {
		string ballLength = B.GetBallLength();
		int Shots;
		if(ballLength.Contains("Good"))
		{
			Shots = GoodShots;
		}
		else
		{
			Shots = ShortShots;
		}
		
		anim.SetTrigger(ballLength);
		GenerateShotId(Shots);
	} 

	/// <summary>
	/// Tags are tested in this order, and any state matching none of them falls back to "Sweep".
	/// </summary>
	BatsmanShotSettings.BatsmanShotType GetCurrentShotType() {
		AnimatorStateInfo State = anim.GetCurrentAnimatorStateInfo(0);
		if (State.IsTag("Cover"))
		{
			return SS.GetShotSettings("Cover");
		}
		if (State.IsTag("Late"))
		{
			return SS.GetShotSettings("Late");
		}
		if (State.IsTag("SquareCut"))
		{
			return SS.GetShotSettings("SquareCut");
		}
		if (State.IsTag("Squaredrive"))
		{
			return SS.GetShotSettings("Squaredrive");
		}
		if (State.IsTag("SquarePull"))
		{
			return SS.GetShotSettings("SquarePull");
		}
		if (State.IsTag("Reverse"))
		{
			return SS.GetShotSettings("Reverse");
		}
		if (State.IsTag("Helicopter"))
		{
			return SS.GetShotSettings("Helicopter");
		}
		if (State.IsTag("Downthewicket"))
		{
			return SS.GetShotSettings("Downthewicket");
		}
		if (State.IsTag("StraightUp"))
		{
			return SS.GetShotSettings("StraightUp");
		}
		if (State.IsTag("Straightdrive"))
		{
			return SS.GetShotSettings("Straightdrive");
		}
		if (State.IsTag("StraightDefence"))
		{
			return SS.GetShotSettings("StraightDefence");
		}
		if (State.IsTag("Dilscoop"))
		{
			return SS.GetShotSettings("Dilscoop");
		}
		if (State.IsTag("Hook"))
		{
			return SS.GetShotSettings("Hook");
		}
		if (State.IsTag("Leg"))
		{
			return SS.GetShotSettings("Leg");
		}
		if (State.IsTag("Paddle"))
		{
			return SS.GetShotSettings("Paddle");
		}
		return SS.GetShotSettings("Sweep");
	} 

	void DisableShotButtons() {
		ShotButtonScript[] Buttons = FindObjectsOfType(typeof(ShotButtonScript)) as ShotButtonScript[];
		if (Buttons != null) {
			foreach(ShotButtonScript B in Buttons){
				B.enabled = false;
				B.collider2D.enabled=false;
			}
		}
	} 

	/// <summary>
	/// Nodes are changed in place, so the returned array is the one passed in.
	/// </summary>
	iTweenPath[] UpdatePaths(iTweenPath[] ShotPaths) {
		int i = 0;
		foreach (iTweenPath path in ShotPaths) {
			i = 0;
			foreach (Vector3 p in path.nodes) {
				path.nodes[i] = Vector3.Scale(new Vector3(-1, 1, 1), p);
				i ++;
			}
		}
		return ShotPaths;
	} 

	void OffSideShot()
	{
		anim.SetTrigger("RightShot");
		if(PowerMode) {
			SetBallTrigger(2, 0);
			PowerShotUsed=1;
		} else
			SetBallTrigger(3, 4);
	}

	void LegSideShot()
	{
		anim.SetTrigger("LeftShot");
		if(PowerMode) {
			SetBallTrigger(3, 1);
			PowerShotUsed=1;
		} else
			SetBallTrigger(2, 3);
	}

}
