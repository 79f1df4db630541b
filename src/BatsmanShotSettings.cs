/*
 * Holds timing windows and speeds for each named shot. If the list is still empty at Start, it
 * fills sixteen entries that all copy this component's default window and speed. `BatsmanControl`
 * looks entries up by the animator tag name.
 */
using UnityEngine;
using System.Collections.Generic;

public class BatsmanShotSettings : MonoBehaviour {
	
	bool shotsLoaded;

	public List<BatsmanShotType> Shots = new List<BatsmanShotType>();
	
	[System.Serializable]
	public class BatsmanShotType {
		public string Shotname;
		public float WindowMax;
		public float WindowMin;
		public float ShotSpeed;
		
		public BatsmanShotType() {}

		public BatsmanShotType(string newShot, float WMax, float WMin, float Speed) {
			Shotname = newShot;
			WindowMax = WMax;
			WindowMin = WMin;
			ShotSpeed = Speed;
		}
	}
	
	/// <summary>
	/// These defaults are copied into every auto-loaded shot, and they only take effect when the
	/// list starts empty.
	/// </summary>
	public float WindowMax = 135f;
	public float WindowMin = 95;
	public float ShotSpeed = 150;

	// Use this for initialization
	void Start () {
		// Entries set in the inspector are kept. Filling happens only for an empty list.
		if (Shots.Count <= 0 && !shotsLoaded) {
			LoadShots();
		}
	}

	// Update is called once per frame
	void Update () {
	}

	void LoadShots() {
		Shots.Add(new BatsmanShotType("Cover", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("Late", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("SquareCut", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("Squaredrive", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("SquarePull", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("Reverse", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("Helicopter", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("Downthewicket", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("StraightUp", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("Straightdrive", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("StraightDefence", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("Dilscoop", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("Hook", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("Leg", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("Paddle", WindowMax, WindowMin, ShotSpeed));
		Shots.Add(new BatsmanShotType("Sweep", WindowMax, WindowMin, ShotSpeed));
		shotsLoaded = true;
	} 
	
	/// <summary>
	/// This is a linear scan in which the last entry with the same name wins. With no match, a
	/// fresh entry with a null name and zero window and speed is returned. In `CheckHit` that makes
	/// only a percent of exactly 0 count as a hit.
	/// </summary>
	public BatsmanShotType GetShotSettings(string ShotType) {
		BatsmanShotType ReturnShot = new BatsmanShotType();
		foreach (BatsmanShotType Shot in Shots)
		{
			if (Shot.Shotname == ShotType) {
				ReturnShot = Shot;
			}
		}
		return ReturnShot;
	}

}
