using UnityEngine;

/// <summary>
/// A fielder. On a catch shot the fielder the ball reaches takes it, and the umpire gives the
/// batsman out; never off a no-ball or a free hit.
/// </summary>
public class FielderControl : MonoBehaviour {

	public static bool isCaught;
	public static bool catchEnable;
	public float CatchDistance = 2;

	Ball B;
	UmpireControl Umpire;
	Animator anim;

	void Start () {
		B = FindObjectOfType(typeof(Ball)) as Ball;
		Umpire = FindObjectOfType(typeof(UmpireControl)) as UmpireControl;
		anim = GetComponent<Animator>();
	}

	void Update () {
		if(catchEnable && B.isHit && !isCaught && !B.isNoBall && !B.isFreeHit
		   && Vector3.Distance(B.transform.position, transform.position) < CatchDistance)
		{
			isCaught = true;
			anim.SetTrigger("Catch");
			Umpire.GiveOut();
			B.StartCoroutine(B.StopBall());
		}
	}

	public void SetIdle () {
		anim.SetTrigger("Idle");
	}
}
