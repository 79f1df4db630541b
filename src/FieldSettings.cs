using UnityEngine;

/// <summary>
/// The field in force, picked at the start of the match. Its name is part of the catch paths'
/// names.
/// </summary>
public class FieldSettings : MonoBehaviour {

	public enum Settings {Attacking, Defensive};
	public Settings CurrentSettings;

	void Start () {
		CurrentSettings = (Settings)Random.Range(0, 2);
	}
}
