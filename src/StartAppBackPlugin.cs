/*
 * Loads a StartApp ad at start, and on Escape quits the app unless StartApp handles the back
 * press.
 */
using UnityEngine;
public class StartAppBackPlugin : MonoBehaviour {

	void Start() {
		StartApp.StartAppWrapper.loadAd ();
	}

	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (!StartApp.StartAppWrapper.onBackPressed(this.gameObject.name)) {
				exit();
			}
		}
	}

	private void exit() {
		Application.Quit ();
	}
}
