using UnityEngine;
using System.Collections;

/// <summary>
/// The 3-2-1 count before the first ball. HideTutorial starts it after a tutorial; when no
/// tutorial pauses the match it starts itself.
/// </summary>
public class Counter123 : MonoBehaviour {

	TextMesh CountText;
	MatchManager M;
	BowlerChanger Bowler;

	void Start () {
		CountText = GetComponent<TextMesh>();
		M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
		Bowler = FindObjectOfType(typeof(BowlerChanger)) as BowlerChanger;
		if(!M.paused)
		{
			// Counts at a tenth of normal speed, as after HideTutorial.
			Time.timeScale = 0.1f;
			StartCoroutine("GetReady");
		}
	}

	IEnumerator GetReady () {
		for(int i = 3; i > 0; i--)
		{
			CountText.text = i.ToString();
			yield return new WaitForSeconds(0.1f);
		}
		CountText.text = "";
		Time.timeScale = 1f;
		Bowler.CurrentBowler.BallComplete();
	}
}
