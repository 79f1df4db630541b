/*
 * Detects a bowled dismissal. Each frame until isBowled is set, it checks the area between Top and
 * Bottom on layer mask 1 within the Z depth range. A Ball found there that is not yet hit starts
 * the Bowled animation and sound. isIdle and isBowled are static, so every instance shares them.
 */
using UnityEngine;

public class StumpControl : MonoBehaviour 
{

	private Animator anim;
	public Transform Top;
	public Transform Bottom;
	public float ZdepthMin;
	public float ZdepthMax;
	private Ball B;
	private UmpireControl U;
	public static bool isIdle = true;
	public static bool isBowled;
	private BowlerChanger Bowler;

	public AudioClip BowledSound;

	void Start () 
	{
		anim = GetComponent<Animator>();
		B = FindObjectOfType(typeof(Ball)) as Ball;
		U = FindObjectOfType(typeof(UmpireControl)) as UmpireControl;
		Bowler = FindObjectOfType(typeof(BowlerChanger)) as BowlerChanger;
	}

	void Update () 
	{
		if(!isBowled)
		{
		Collider2D coll = Physics2D.OverlapArea(Top.position,Bottom.position,1,ZdepthMin,ZdepthMax);
			
		if(coll != null && coll.tag == "Ball" && !B.isHit)
		{
			Bowled();
		}	
		}
		
		// isIdle turns true again once the animator's base layer reaches the StumpIdle state.
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("StumpIdle"))
		{
		isIdle = true;
			}
	}

	void FixedUpdate()
	{
		
			
	}


	
	void Bowled()
	{
		isBowled = true;
      
		anim.SetBool("Bowled",true);
		isIdle = false;
        audio.PlayOneShot(BowledSound);
	}
	
	public void Reset()
	{
        
		anim.SetBool("Bowled",false);
		isIdle = true;
	}

	void BowlerAppeal()
	{
		Bowler.CurrentBowler.Appeal();
	}
	
	
}
