using UnityEngine;

/// <summary>
/// Holds no logic; its Start and Update are empty.
/// </summary>
public class TeamSelection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
