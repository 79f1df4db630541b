/*
 * Runs one delivery from bowl to outcome. `SetBall` rolls speed, no ball and wide, and picks a
 * path for the bowler type. `Bowl` then tweens the ball along that path while `Update` tracks
 * progress, which the batsman reads through `GetPercent`. `MoveBall` switches the ball onto a shot
 * path. `resetBall`, reached from a tween's completion, the hide timer or `StopBall`, settles
 * umpire signals, score, overs, fielders and the next ball. State is shared through static flags
 * on `LBWCheck`, `FielderControl`, `StumpControl` and `CrowdControl`.
 */
using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour {

	public float Speed = 100;
	public float HidePercent = .45f;
	
	public string ballType="GoodOffBall1LB";
	public iTween.EaseType BowleaseType;
	public iTween.EaseType ShoteaseType;
	public string shotType;

	public bool isBatsmanPlaying;
	public string ballLength;
	public string ballSide;
	public float Ballsize;

	/// <summary>
	/// These are percentages, compared against a `Random.Range(0, 100)` roll in `SetBall`.
	/// </summary>
	public float WideBallProbability = 10;
	public float NoBallProbability = 10;

	BowlerChanger Bowler;
	BatsmanControl Batsman;
	public FielderControl[] Fcs;
	UmpireControl Umpire;
	ScoreKeeper Score;
	PowerButton Power;
	MatchManager M;
	SpriteRenderer BallSprite;

	float startTime;
	Vector3 OriginalScale, OriginalPosition;
	float frac, hitfrac;

	public bool isBowling, isHit;
	StumpControl St;
	public bool isWicket;
	public bool isWideBall, isNoBall, isFreeHit, isSix, isFour;
	Vector3 InitialPosition;

	public int	runs;

	public GameObject FastBowlPaths, SpinBowlPaths, BallBounce;

	iTweenPath[] FPs, SPs;
	bool ballvisible;
	public AudioClip CheerSound;

	// Use this for initialization
	Vector3[] CurrentBallPath;
	/// <summary>
	/// This guards `resetBall`. It is zeroed per delivery, and each call increments it. Only the
	/// first four calls run the body, and `Update` starts the timer reset only while it is 0.
	/// </summary>
	public int resetBallCount;

	void Start () {
		InitialPosition = transform.position;

		BallSprite = GetComponent<SpriteRenderer> ();
		FPs = FastBowlPaths.gameObject.GetComponents<iTweenPath> ();
		SPs = SpinBowlPaths.gameObject.GetComponents<iTweenPath> ();

		Bowler = FindObjectOfType (typeof(BowlerChanger)) as BowlerChanger;
		Batsman = FindObjectOfType (typeof(BatsmanControl)) as BatsmanControl;
		Umpire = FindObjectOfType (typeof(UmpireControl)) as UmpireControl;
		Score = FindObjectOfType (typeof(ScoreKeeper)) as ScoreKeeper;
		Power = FindObjectOfType (typeof(PowerButton)) as PowerButton;
		M = FindObjectOfType (typeof(MatchManager)) as MatchManager;
		HideBall ();

		St = FindObjectOfType(typeof(StumpControl)) as StumpControl;
		Fcs=FindObjectsOfType (typeof(FielderControl)) as FielderControl[];

		isWideBall = false;
		isNoBall = false;
		isSix = false;
		isFour = false;
		LBWCheck.LBenable = true;
		isBowling = false;
		HideBallBounce();

		ScaleBall ();

		CurrentBallPath = iTweenPath.GetPath (ballType);
	}
	
	// Update is called once per frame
	void Update () {
		if(ballvisible)
			ScaleBall();


		if (isBowling) {
			// Progress is the distance travelled over the path length. At Speed 100, 0.9 s gives
			// 90 units; on a 120-unit path, frac is 0.75 and `GetPercent` returns 75. It keeps
			// growing past 100 until `resetBall` clears `isBowling`.
			float Distance = (Time.time - startTime) * Speed;
			frac = Distance / iTween.PathLength(CurrentBallPath);
		}

		if (!isBowling)
		{
			frac = 0;
		}

		// Non-catch shots are reset early on a timer of 900/Speed seconds. At Speed 100 that is 9
		// s, and with `HidePercent` 0.45 the reset starts after 4.05 s.
		if (isHit && !shotType.Contains("Catch")) {
			float HitDistance = (Time.time - startTime);
			float HideDistance = 900/Speed;
			hitfrac = HitDistance / HideDistance;
			if (hitfrac >= HidePercent && resetBallCount ==0) {
				StartCoroutine("resetBall");
			}
		}

			if (!isHit) {
				hitfrac = 0;
			}
	}

	public float GetPercent() {
		return frac * 100;
	}


	public void Bowl() {

		startTime = Time.time;
		CurrentBallPath = iTweenPath.GetPath (ballType);
		isBowling = true;
		iTween.PutOnPath (gameObject, iTweenPath.GetPath (ballType), 0);
		ShowBall ();
		iTween.MoveTo (gameObject, iTween.Hash("name", "BowlTween", "path", iTweenPath.GetPath(ballType), "speed", Speed, "easetype", BowleaseType, "onCompleteTarget", gameObject, "onComplete", "resetBall"));
	}

	public void SetBall(BowlerControl.Type T)
	{

		resetBallCount = 0;
		float Spd = Bowler.CurrentBowler.Speed;
		float nobowl=Random.Range (0.0f, 100.0f);
		float wideball=Random.Range (0.0f, 100.0f);
		// The delivery speed is uniform within ±20 of the current bowler's speed.
		Speed = Random.Range (Spd-20.0f, Spd+20.0f);
		CrowdControl.isCheering=false;
		LBWCheck.Appealdone = false;
		isWicket=false;
		// A no ball on the previous delivery makes this one a free hit. The flag is cleared so the
		// next block can roll again.
		if(isNoBall)
		{
			isFreeHit=true;
			Score.ScoreLabel.SetLabel("FREE HIT");
			Score.ScoreLabel.Show();
			isNoBall=false;
		}
		else
		{
			isFreeHit=false;
		}

		// After the block above, `isNoBall` is always false here, so the roll always happens.
		if (!isNoBall) {
			if (nobowl < NoBallProbability)
				isNoBall = true;
		} else
			isNoBall = false;
		
		isWideBall=false;
		isSix=false;
		isFour=false;
		LBWCheck.LegHit=false;
		
		// Wides use a path whose name contains "Wide" and turn LBW off. Otherwise LBW is switched
		// on for paths containing "LB"; for other paths the flag keeps its earlier value.
		if (wideball < WideBallProbability) {
			isWideBall = true;
			ballType = GetWideBall(T);
			LBWCheck.LBenable = false;
		} else {
			ballType = GetNormalBall(T);
			if(ballType.Contains("LB"))
			{
				LBWCheck.LBenable=true;
			}
		}
		ballLength = GetBallLength ();
		ballSide = GetBallSide ();
		// The bounce marker is shown in round 1, or whenever `ShowBBB` is set.
		if(M.Round==1)
		{
			ShowBallBounce();
		}
		if (MatchManager.ShowBBB) {
			ShowBallBounce();		
		}
		FielderControl.isCaught = false;
		StumpControl.isBowled = false;
	} 
	
	/// <summary>
	/// The length is read from the path name: "GoodOffBall1LB" gives "GoodBall", and any name
	/// without "Good" gives "ShortBall".
	/// </summary>
	public string GetBallLength() {
		if(ballType.Contains("Good"))
		{
			ballLength="GoodBall";
		}
		else
		{
			ballLength="ShortBall";
		}
		return ballLength;
	}
	
	/// <summary>
	/// "Off" is tested before "Leg", so a name containing both counts as Off.
	/// </summary>
	public string GetBallSide() {
		if(ballType.Contains("Off"))
		{
			ballSide="Off";
		}
		else if(ballType.Contains("Leg"))
		{
			ballSide="Leg";
		}
		else
		{
			ballSide="Middle";
		}
		return ballSide;
	}

	/// <summary>
	/// The ball is hidden and returned to its start, then the outcome is scored once. On a hit, the
	/// next ball waits 1.5 s unless the ball was caught or was a no ball. Runs count only without a
	/// boundary, wicket or catch, and the over advances unless it was a no ball. On a miss, a legal
	/// delivery that was neither bowled nor hit on the leg scores 0.
	/// </summary>
	public IEnumerator resetBall() {
		resetBallCount++;
		if (resetBallCount < 5) {
			HideBall ();
			HideBallBounce ();
			transform.position = InitialPosition;
			ScaleBall ();
			if (Batsman.PowerShotUsed == 1) {
				Power.PowerButtonUp (Batsman.PowerShotUsed);
				Batsman.PowerShotUsed = 0;
			}

			// `isBowling` is cleared before any wait. A second call during the 1.5 s pause
			// therefore skips scoring and only idles the batsman.
			if (isBowling) { 
				isBowling = false;
				if (isHit) { 
					CheckNoBall (isHit);
					CheckSixFour ();
					if (!FielderControl.isCaught && !isNoBall) {
						yield return new WaitForSeconds (1.5f);
						Bowler.CurrentBowler.BallComplete ();
					}
					if (Fcs != null) {
						foreach (FielderControl Fc in Fcs) {
							Fc.SetIdle ();
						}
					}
					if (!isSix && !isFour && !isWicket && !FielderControl.isCaught) {
						Score.UpdateScore (runs);
					}
					if (!isNoBall) {
						Score.UpdateOver ();
					}
					isHit = false;
					isWideBall = false;
				} else {
					if (isNoBall) {
						CheckNoBall (isHit);
					} else {
						CheckWideBall ();
					}
					if (!isNoBall && !isWideBall && !StumpControl.isBowled && !LBWCheck.LegHit) {
						Score.UpdateScore (0);
						yield return new WaitForSeconds (1.5f);
						Bowler.CurrentBowler.BallComplete ();
					}
					if (Fcs != null) {
						foreach (FielderControl Fc in Fcs) {
							Fc.SetIdle ();
						}
					}
					if (!isNoBall && !isWideBall) {
						Score.UpdateOver ();
					}
				}
			}
			StartCoroutine (Batsman.SetIdle ());
		}
	} 
	
	/// <summary>
	/// "Run" shots score 1 to 3, since the integer `Random.Range` excludes its upper bound. The
	/// tween lasts 900/ShotSpeed seconds, so 6 s at 150, and calls `resetBall` when it ends.
	/// </summary>
	public void MoveBall(string ShotType, float ShotSpeed) {
		HideBallBounce();
		isHit = true;
		runs = 0;
		isBatsmanPlaying = true;
		startTime = Time.time;
		shotType = ShotType;
		if (shotType.Contains ("Run")) {
			runs = Random.Range(1,4);
		}
		if (shotType.Contains ("Four")) {
			isFour=true;		
		}
		if (shotType.Contains ("Six")) {
			isSix=true;		
		}
		iTween.PutOnPath (gameObject, iTweenPath.GetPath (ShotType), 0);
		iTween.MoveTo(this.gameObject, 
		              iTween.Hash("path",iTweenPath.GetPath(ShotType), 
		            "time", 900/ShotSpeed,
                       "onCompleteTarget", gameObject, 
		            "onComplete", "resetBall", 
		            "easetype", ShoteaseType));
	}

	/// <summary>
	/// The size shrinks with depth: `Ballsize` 10 at z = 20 gives a scale of 0.5. A z of 0 divides
	/// by zero.
	/// </summary>
	void ScaleBall()
	{
		float distance = gameObject.transform.position.z;
		float scale=Ballsize/distance;
		gameObject.transform.localScale = new Vector3(scale,scale);
	}
	
	/// <summary>
	/// This samples paths until a name contains "Wide", so the bowler type needs at least one such
	/// path for the loop to end.
	/// </summary>
	string GetWideBall(BowlerControl.Type T) {
		string path;
		if (T == BowlerControl.Type.Fast) {
			path=FPs[Random.Range (0, FPs.Length)].pathName;
			while(!path.Contains("Wide")){
				path=FPs[Random.Range (0, FPs.Length)].pathName;
			}
		} else {
			path=SPs[Random.Range (0, SPs.Length)].pathName;
			while(!path.Contains("Wide")){
				path=SPs[Random.Range (0, SPs.Length)].pathName;
			}
		}
		return path;
	} 
	
	/// <summary>
	/// This samples until a name lacks "Wide", so at least one such path must exist.
	/// </summary>
	string GetNormalBall(BowlerControl.Type T) {
		string path;
		if (T == BowlerControl.Type.Fast) {
			path=FPs[Random.Range (0, FPs.Length)].pathName;
			while(path.Contains("Wide")){
				path=FPs[Random.Range (0, FPs.Length)].pathName;
			}
		} else {
			path=SPs[Random.Range (0, SPs.Length)].pathName;
			while(path.Contains("Wide")){
				path=SPs[Random.Range (0, SPs.Length)].pathName;
			}
		}
		
		return path;
	} 

	/// <summary>
	/// A wide is withdrawn with no signal when the path is the close outside-off line for the
	/// current batting hand: "OffBall2Close" for right-handers and "LegBall2Close" for
	/// left-handers.
	/// </summary>
	void CheckWideBall() {

		if (isWideBall) {
			if((Batsman.Hand == BatsmanControl.Handed.Right && ballType.Contains("OffBall2Close"))
			   || (Batsman.Hand == BatsmanControl.Handed.Left && ballType.Contains("LegBall2Close"))) {
				isWideBall=false;
			}
			else
			{
				Umpire.GiveWideBall();
			}
		}
	} 
	
	void CheckNoBall(bool hit) {
		if (isNoBall) {
			Umpire.GiveNoBall(hit);
		}
	} 

	void CheckSixFour() {
		if (isFour) {
			CrowdControl.CheerCrowd();
			audio.PlayOneShot(CheerSound,1);			
			Umpire.GiveFour();
		}
		if (isSix) {
			CrowdControl.CheerCrowd();
			audio.PlayOneShot(CheerSound,1);			
			Umpire.GiveSix();
		}
	} 
	
	public void HideBall() {
		ballvisible = false;
		BallSprite.color = new Color(1, 1, 1, 0); 
	}
	
	public void ShowBall() {
		ballvisible = true;
		BallSprite.color = new Color(1, 1, 1, 1); 
	}

	/// <summary>
	/// Tweens stop at once, and the reset follows one second later.
	/// </summary>
	public IEnumerator StopBall()
	{
		iTween.Stop(gameObject);
		yield return new WaitForSeconds(1);
		StartCoroutine("resetBall");
	}

	public void ShowBallBounce()
	{
		Vector3[] path;
		path = iTweenPath.GetPath(ballType);
		// The second path node is used as the bounce point, so the path needs at least two nodes.
		BallBounce.transform.position = path[1];
		BallBounce.renderer.enabled = true;
	}

	public void HideBallBounce()
	{
		BallBounce.renderer.enabled = false;
	}

}
