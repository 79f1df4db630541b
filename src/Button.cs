using UnityEngine;

/// <summary>
/// The game's clickable button. A click sends Action to target, which is the MatchManager's object
/// when left empty. While interactable is false clicks are ignored.
/// </summary>
public class Button : MonoBehaviour 
{
	public string Action;
	public GameObject target;
	public bool interactable = true;

	void OnMouseDown ()
	{
		if (!interactable)
			return;
		if (target == null)
			target = (FindObjectOfType(typeof(MatchManager)) as MatchManager).gameObject;
		target.SendMessage (Action);
	}
}
