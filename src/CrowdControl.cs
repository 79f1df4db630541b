using UnityEngine;

/// <summary>
/// The crowd, cheering a four or a six until the next ball is set.
/// </summary>
public class CrowdControl : MonoBehaviour {

	public static bool isCheering;

	public static void CheerCrowd () {
		isCheering = true;
		Debug.Log("CROWD CHEERS");
	}
}
