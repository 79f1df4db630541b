/*
 * On Start, shows the win-star rating from MatchManager.GetWinStars by activating exactly one of
 * three star objects.
 */
using UnityEngine;

public class ShowStars : MonoBehaviour 
{

	public int NoOfStars;
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;
	
	private MatchManager M;
	void Start () 
    {
			
        M = FindObjectOfType(typeof(MatchManager)) as MatchManager;
        NoOfStars = M.GetWinStars();
		ShowStarsOnScreen(NoOfStars);
	}
	
	void Update () {
	
	}
	
	public void ShowStarsOnScreen(int No)
	{
		NoOfStars = No;
		// Each count activates its own single object, and any value other than 1 to 3 changes none
		// of them.
		if(No == 1)
		{
			Star1.SetActive(true);
			Star2.SetActive(false);
			Star3.SetActive(false);
		}
		else if (No == 2)
		{
			Star1.SetActive(false);
			Star2.SetActive(true);
			Star3.SetActive(false);
		}
		else if (No == 3)
		{
			Star1.SetActive(false);
			Star2.SetActive(false);
			Star3.SetActive(true);
		}
	}
}
