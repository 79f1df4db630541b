using UnityEngine;

/// <summary>
/// The batsman's pads. An LB ball the batsman has not hit that reaches the pad area between Top and
/// Bottom sets LegHit, and the bowler appeals once.
/// </summary>
public class LBWCheck : MonoBehaviour {

	public static bool LBenable;
	public static bool Appealdone;
	public static bool LegHit;

	public Transform Top;
	public Transform Bottom;
	public float ZdepthMin;
	public float ZdepthMax;

	Ball B;
	BowlerChanger Bowler;

	void Start () {
		B = FindObjectOfType(typeof(Ball)) as Ball;
		Bowler = FindObjectOfType(typeof(BowlerChanger)) as BowlerChanger;
	}

	void Update () {
		if(LBenable && !Appealdone && B.isBowling && !B.isHit)
		{
			Collider2D coll = Physics2D.OverlapArea(Top.position,Bottom.position,1,ZdepthMin,ZdepthMax);
			if(coll != null && coll.tag == "Ball")
			{
				LegHit = true;
				Appealdone = true;
				Bowler.CurrentBowler.Appeal();
			}
		}
	}
}
