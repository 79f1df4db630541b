using UnityEngine;

/// <summary>
/// The screen's aspect ratio, and the 5:3 ratio the screens were laid out for.
/// </summary>
public class ResolutionCheck : MonoBehaviour {

	public const float Aspect5x3 = 5f / 3f;

	public static float Aspect {
		get { return (float)Screen.width / Screen.height; }
	}
}
