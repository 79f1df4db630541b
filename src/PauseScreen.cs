using UnityEngine;

/// <summary>
/// The pause menu, shown at y=0 and hidden at y=100.
/// </summary>
public class PauseScreen : MonoBehaviour {

	public void Show()
	{
		transform.position = new Vector3(transform.position.x, 0, transform.position.z);
	}

	public void Hide()
	{
		transform.position = new Vector3(transform.position.x, 100, transform.position.z);
	}
}
