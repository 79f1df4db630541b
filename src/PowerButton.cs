using UnityEngine;

/// <summary>
/// A click with power shots in the balance puts the batsman in power mode. When the ball is over,
/// PowerButtonUp ends it and a played power shot is spent from the balance.
/// </summary>
public class PowerButton : MonoBehaviour {

	public TextMesh BalanceText;
	MatchManager M;
	BatsmanControl Batsman;

	void Start () {
		M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
		Batsman = FindObjectOfType(typeof(BatsmanControl)) as BatsmanControl;
		UpdatePowerShotBalance();
	}

	void OnMouseDown () {
		if(M.PowerShotBalance > 0)
			Batsman.PowerShot(true);
	}

	public void PowerButtonUp (int used) {
		Batsman.PowerShot(false);
		if(used == 1)
			M.UpdatePowerShots(-1);
	}

	public void UpdatePowerShotBalance () {
		BalanceText.text = M.PowerShotBalance.ToString();
	}
}
