using UnityEngine;

/// <summary>
/// The match's bowlers and the one bowling; ScoreKeeper brings on the next bowler each over.
/// </summary>
public class BowlerChanger : MonoBehaviour {

	public BowlerControl[] Bowlers;
	public BowlerControl CurrentBowler;
	int current;

	void Awake () {
		CurrentBowler = Bowlers[0];
	}

	public void ChangeBowler () {
		current = (current + 1) % Bowlers.Length;
		CurrentBowler = Bowlers[current];
		Debug.Log("NEW BOWLER " + CurrentBowler.name);
	}
}
