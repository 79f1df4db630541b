using UnityEngine;

/// <summary>
/// Holds the count of played matches, raised each time a match ends.
/// </summary>
public class ExitPause : MonoBehaviour {

	public static int RateCounter;
}
