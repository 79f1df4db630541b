using UnityEngine;

/// <summary>
/// The label over the pitch ("FREE HIT", runs off a no-ball), shown for a moment.
/// </summary>
public class ScoreLabel : MonoBehaviour {

	public float ShowTime = 1.5f;
	TextMesh Label;
	string LabelText;

	void Awake () {
		Label = GetComponent<TextMesh>();
	}

	public void SetLabel (string text) {
		LabelText = text;
	}

	public void Show () {
		Label.text = LabelText;
		Invoke("Hide", ShowTime);
	}

	void Hide () {
		Label.text = "";
	}
}
