/*
 * Fills this TextMesh with the winning margin, in wickets on LevelWin and in runs on LevelLose,
 * and leaves it unchanged in any other scene.
 */
using UnityEngine;

public class UpdateMatchStatus : MonoBehaviour {
	private TextMesh T;
	private MatchManager M;

	// Use this for initialization
	void Start () {

		T=GetComponent<TextMesh>();
		M = FindObjectOfType(typeof(MatchManager)) as MatchManager;

		if(Application.loadedLevelName=="LevelWin")
			T.text=" BY " +M.byWickets+" WICKETS";

		else if(Application.loadedLevelName=="LevelLose")
			T.text=" BY\n " +M.byRuns+" RUNS";
	}

}
