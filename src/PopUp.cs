using UnityEngine;

/// <summary>
/// Holds the level-end popups as children. A popup is shown at y=0 and hidden at y=100.
/// </summary>
public class PopUp : MonoBehaviour {

	string shownPopup;

	public void Show(string popup)
	{
		shownPopup = popup;
		Transform p = transform.FindChild(popup);
		p.position = new Vector3(p.position.x, 0, p.position.z);
	}

	public void Hide()
	{
		Transform p = transform.FindChild(shownPopup);
		p.position = new Vector3(p.position.x, 100, p.position.z);
	}
}
