/*
 * Runs a four-question in-game survey on one UI panel. OnEnable wires each answer toggle to
 * valueSelected, which records the current answer in selectedAnswer and enables Next. nextQuestion
 * steps currentQuestionNumber from 0 to 4, fills the question and option texts from string arrays
 * stored through PlayerPrefsX, and switches section panels. From step 1 on, it first calls
 * submitSurvey to post the answer to the question just left. surveyDone grants the reward and
 * returns to the previous panel, and OnDisable resets toggles, panels and the counter so the next
 * opening starts at the intro.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class SurveyScript : MonoBehaviour {

	public GameObject introSectionPanel;
	public GameObject section1Panel;
	public GameObject section2Panel;
	public GameObject section3Panel;
	public GameObject section4Panel;
	public GameObject parentQuestionPanel;

	public Text questionText;

	public Text option1Text;
	public Text option2Text;
	public Text option3Text;


	/// <summary>
	/// Found once in Start and used by surveyDone to add the reward shots.
	/// </summary>
	static MatchManager M;

	/// <summary>
	/// Step counter that nextQuestion reads and then increments. It is 0 on the intro, and at step
	/// n (1 to 4) it equals the number of the question just answered.
	/// </summary>
	int currentQuestionNumber;
	/// <summary>
	/// Answer text that submitSurvey posts as "response". For question 2 it is the joined list of
	/// chosen labels.
	/// </summary>
	string selectedAnswer;
	string selectedAnswer2;

	public GameObject oldObjectPanel;
	public GameObject thisPanel;

	public GameObject doneButton;

	public GameObject nextButton;
	public Text totalQuestionText;

	public GameObject surveyButton;

	//Q1 toggles

	bool isSelected;

	public Toggle q1Toggle1;
	public Toggle q1Toggle2;
	public Toggle q1Toggle3;
	public Toggle q1Toggle4;
	public Toggle q1Toggle5;

	//Q2 toggles

	public Toggle q2Toggle1;
	public Toggle q2Toggle2;
	public Toggle q2Toggle3;
	public Toggle q2Toggle4;

	//Q3 toggles

	public Toggle q3Toggle1;
	public Toggle q3Toggle2;
	public Toggle q3Toggle3;

	//Q4 toggles

	public Toggle q4Toggle1;
	public Toggle q4Toggle2;
	public Toggle q4Toggle3;

	//Q1 TEXT

	public Text q1ToggleText1;
	public Text q1ToggleText2;
	public Text q1ToggleText3;
	public Text q1ToggleText4;
	public Text q1ToggleText5;

	//Q2 TEXT

	public Text q2ToggleText1;
	public Text q2ToggleText2;
	public Text q2ToggleText3;
	public Text q2ToggleText4;

	//Q3 TEXT

	public Text q3ToggleText1;
	public Text q3ToggleText2;
	public Text q3ToggleText3;

	//Q4 TEXT

	public Text q4ToggleText1;
	public Text q4ToggleText2;
	public Text q4ToggleText3;

	//Multiple select option list

	public List<string> multipleSelectList;

	string optionText;

	// Use this for initialization
	void Start () {
		// Same lookup as TeamSelect, filling the static field.
		M = FindObjectOfType (typeof(MatchManager)) as MatchManager;
		//initial updates
		totalQuestionText.text = "Please answer " + MatchManager.QUESTION_COUNT.ToString () + " questions and win 15 powershots";
	}

	void OnEnable()
	{
		addListeners ();
	}

	/// <summary>
	/// Runs on every enable. Q1 and Q4 toggles pass mode 0 and no state, so any change, on or off,
	/// overwrites selectedAnswer with that toggle's label. Q2 passes mode 1 with its isOn state for
	/// multi-select. Q3 passes mode 0 with isOn, which the mode 0 branch does not read.
	/// </summary>
	public void addListeners()
	{
		//Q1
		q1Toggle1.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(0,q1ToggleText1.text));
		q1Toggle2.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(0,q1ToggleText2.text));
		q1Toggle3.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(0,q1ToggleText3.text));
		q1Toggle4.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(0,q1ToggleText4.text));
		q1Toggle5.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(0,q1ToggleText5.text));


		//Q2
		q2Toggle1.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(1,q2ToggleText1.text,q2Toggle1.isOn));
		q2Toggle2.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(1,q2ToggleText2.text,q2Toggle2.isOn));
		q2Toggle3.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(1,q2ToggleText3.text,q2Toggle3.isOn));
		q2Toggle4.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(1,q2ToggleText4.text,q2Toggle4.isOn));

		//Q3
		q3Toggle1.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(0,q3ToggleText1.text,q3Toggle1.isOn));
		q3Toggle2.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(0,q3ToggleText2.text,q3Toggle2.isOn));
		q3Toggle3.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(0,q3ToggleText3.text,q3Toggle3.isOn));



		//Q4
		q4Toggle1.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(0,q4ToggleText1.text));
		q4Toggle2.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(0,q4ToggleText2.text));
		q4Toggle3.GetComponent<Toggle>().onValueChanged.AddListener((a) => valueSelected(0,q4ToggleText3.text));
	}

	void OnDisable()
	{
		// Clearing toggles and panels here, and zeroing the counter below, makes the next enable
		// start again at the intro.
		resetSurvey ();
		currentQuestionNumber = 0;

		//Q1
		q1Toggle1.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(0,q1ToggleText1.text));
		q1Toggle2.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(0,q1ToggleText2.text));
		q1Toggle3.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(0,q1ToggleText3.text));
		q1Toggle4.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(0,q1ToggleText4.text));
		q1Toggle5.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(0,q1ToggleText5.text));


		//Q2
		q2Toggle1.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(1,q2ToggleText1.text));
		q2Toggle2.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(1,q2ToggleText2.text));
		q2Toggle3.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(1,q2ToggleText3.text));
		q2Toggle4.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(1,q2ToggleText4.text));

		//Q3
		q3Toggle1.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(0,q3ToggleText1.text,q3Toggle1.isOn));
		q3Toggle2.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(0,q3ToggleText2.text,q3Toggle2.isOn));
		q3Toggle3.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(0,q3ToggleText3.text,q3Toggle3.isOn));



		//Q4
		q4Toggle1.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(0,q4ToggleText1.text));
		q4Toggle2.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(0,q4ToggleText2.text));
		q4Toggle3.GetComponent<Toggle>().onValueChanged.RemoveListener((a) => valueSelected(0,q4ToggleText3.text));
	}

	/// <summary>
	/// value picks the behaviour. 0 stores answerText as the single answer, 1 adds or removes a
	/// question-2 label, 3 clears the Q3 toggles, and 2 clears two Q4 toggles. Every mode finishes
	/// by making Next clickable again.
	/// </summary>
	public void valueSelected(int value, string answerText, bool isOnOff = false)
	{
		Debug.Log ("VALUE CHANGED"+currentQuestionNumber);
		if (value == 0) {
			selectedAnswer = answerText;
		} else if (value == 1)
		{
			Debug.Log("VALUE SELECTED"+answerText + isOnOff);

			// Turns the option's display text back into a fixed "Option N" label by comparing it
			// with question2Array. For example, if the second toggle's text equals
			// question2Array[1], the label becomes "Option 2". The checks run in sequence on the
			// already replaced value.
			if(answerText == PlayerPrefsX.GetStringArray("question2Array")[0])
			{
				answerText = "Option 1";
			}
			if(answerText == PlayerPrefsX.GetStringArray("question2Array")[1])
			{
				answerText = "Option 2";
			}
			if(answerText == PlayerPrefsX.GetStringArray("question2Array")[2])
			{
				answerText = "Option 3";
			}
			if(answerText == PlayerPrefsX.GetStringArray("question2Array")[3])
			{
				answerText = "Option 4";
			}

			if(isOnOff == true)
			{

				multipleSelectList.Add(answerText);
			}

			if(isOnOff == false)
			{
				Debug.Log("OFF REMOVE");
				// Removes every entry whose part before the first comma equals the label, so a
				// label added twice is fully dropped.
				multipleSelectList.RemoveAll(x => x.Split(',').First().Equals(answerText));
			}


			// Repeated "on" events can add a label twice, and Distinct keeps its first occurrence
			// only.
			multipleSelectList = multipleSelectList.Distinct().ToList();

			foreach(string s in multipleSelectList)
			{
				Debug.Log ("OPTIONS "+s);
			}

			// With "Option 1" and "Option 3" chosen, this gives "Option 1, Option 3".
			selectedAnswer = string.Join(", ", multipleSelectList.ToArray());
			Debug.Log ("SELECTED ANSWER IS " + selectedAnswer);

		}else if(value == 3)	//Q3 change
		{
			//Remove old ones
			q3Toggle1.isOn = false;
			q3Toggle2.isOn = false;
			q3Toggle3.isOn = false;
			selectedAnswer = string.Join(", ", multipleSelectList.ToArray());

		}else if(value == 2)
		{
			q4Toggle1.isOn = false;
			q4Toggle2.isOn = false;
		}
		nextButton.GetComponent<Button> ().interactable = true;
	}

	public void nextQuestion()
	{
		Debug.Log("CURRENT QUESTION NUMBER" + currentQuestionNumber);
		// Next stays disabled until a toggle change calls valueSelected.
		nextButton.GetComponent<Button> ().interactable = false;

		// Step 0 leaves the intro and shows question 1. Nothing is submitted because nothing has
		// been answered yet.
		if (currentQuestionNumber == 0) {
			introSectionPanel.SetActive (false);
			parentQuestionPanel.SetActive (true);
			questionText.text = PlayerPrefsX.GetStringArray ("questionArray") [0];
			 
			q1ToggleText1.text = PlayerPrefsX.GetStringArray ("question1Array") [0];
			q1ToggleText2.text = PlayerPrefsX.GetStringArray ("question1Array") [1];
			q1ToggleText3.text = PlayerPrefsX.GetStringArray ("question1Array") [2];
			q1ToggleText4.text = PlayerPrefsX.GetStringArray ("question1Array") [3];
			q1ToggleText5.text = PlayerPrefsX.GetStringArray ("question1Array") [4];
			section1Panel.SetActive (true);
		}
		else if (currentQuestionNumber == 1) {
			section1Panel.SetActive (false);

			questionText.text = PlayerPrefsX.GetStringArray ("questionArray") [1];
			q2ToggleText1.text = PlayerPrefsX.GetStringArray ("question2Array") [0];
			q2ToggleText2.text = PlayerPrefsX.GetStringArray ("question2Array") [1];
			q2ToggleText3.text = PlayerPrefsX.GetStringArray ("question2Array") [2];
			q2ToggleText4.text = PlayerPrefsX.GetStringArray ("question2Array") [3];
			// The counter is still 1 here, so question 1's answer is posted with question_id 1
			// before the Q2 panel shows.
			submitSurvey ();
			section2Panel.SetActive (true);
		}
		else if (currentQuestionNumber == 2) {
			section2Panel.SetActive (false);

			questionText.text = PlayerPrefsX.GetStringArray ("questionArray") [2];
			q3ToggleText1.text = PlayerPrefsX.GetStringArray ("question3Array") [0];
			q3ToggleText2.text = PlayerPrefsX.GetStringArray ("question3Array") [1];
			q3ToggleText3.text = PlayerPrefsX.GetStringArray ("question3Array") [2];
			submitSurvey ();
			section3Panel.SetActive (true);
		}
		else if (currentQuestionNumber == 3) {
			section3Panel.SetActive (false);

			questionText.text = PlayerPrefsX.GetStringArray ("questionArray") [3];
			q4ToggleText1.text = PlayerPrefsX.GetStringArray ("question4Array") [0];
			q4ToggleText2.text = PlayerPrefsX.GetStringArray ("question4Array") [1];
			q4ToggleText3.text = PlayerPrefsX.GetStringArray ("question4Array") [2];
			submitSurvey ();
			section4Panel.SetActive (true);
		}else if (currentQuestionNumber == 4) 
		{
			nextButton.SetActive (false);
			doneButton.SetActive (true);
			submitSurvey ();
		}
		currentQuestionNumber++;
	}

	/// <summary>
	/// Sets the persistent "SurveyDone" flag, hides the survey entry button, adds 15 through
	/// MatchManager.UpdatePowerShots, and then swaps back to the panel that opened the survey.
	/// </summary>
	public void surveyDone()
	{
		FlurryHelper.LogEvent ("End Survey (Get 15 Power Shots)");
		Debug.Log ("End Survey (Get 15 Power Shots)");
		EtceteraAndroid.showAlert ("Reward!", "Congrats! You won 15 stamina shots for completing the survey!", "OK");
		PlayerPrefs.SetInt ("SurveyDone", 1);
		surveyButton.SetActive (false);
		M.UpdatePowerShots (15);
		oldObjectPanel.SetActive (true);
		thisPanel.SetActive (false);
	}

	public void submitSurvey()
	{
		// With no network, the answer for this step is not sent and is not queued for later.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			Debug.Log ("FINAL ANSWER" + selectedAnswer);

			string url = "http://s01.surveys.example/surveys/submit";
			WWWForm form = new WWWForm ();
			// user_id is sent only for a signed-in Play Games player. Otherwise the form carries
			// no user field.
			if (PlayGameServices.isSignedIn ()) {
				form.AddField ("user_id", PlayGameServices.getLocalPlayerInfo ().playerId.ToString ());
			}
			form.AddField ("game_id", "pct20_boost");
			
			form.AddField ("osv", "unity_android");
			form.AddField ("survey_id", MatchManager.QUESTION_ID);
			form.AddField ("question_id", currentQuestionNumber);
			form.AddField ("response", selectedAnswer);
			
			WWW www = new WWW (url, form);
			
			// The request runs in a coroutine, so nextQuestion goes on without waiting for the
			// reply.
			StartCoroutine(WaitForRequest (www));
		}
	}
	
	IEnumerator WaitForRequest(WWW www)
	{
		// Yielding the WWW resumes once the request has finished. The outcome is only logged and
		// is never retried.
		yield return www;
		// check for errors
		if (www.error == null)
		{
			Debug.Log("Form SENT!: " + www.data);
			
		} else {
			Debug.Log("Form NOT SENT: " + www.error);
		}
	}

	/// <summary>
	/// Turns off all fifteen answer toggles, shows only the intro panel, and restores Next as
	/// visible and clickable with Done hidden.
	/// </summary>
	public void resetSurvey()
	{
		Debug.Log ("RESET SURVEY");
		//reset all toggles
		q1Toggle1.isOn = false;
		q1Toggle2.isOn = false;
		q1Toggle3.isOn = false;
		q1Toggle4.isOn = false;
		q1Toggle5.isOn = false;

		q2Toggle1.isOn = false;
		q2Toggle2.isOn = false;
		q2Toggle3.isOn = false;
		q2Toggle4.isOn = false;
	
		q3Toggle1.isOn = false;
		q3Toggle2.isOn = false;
		q3Toggle3.isOn = false;

		q4Toggle1.isOn = false;
		q4Toggle2.isOn = false;
		q4Toggle3.isOn = false;

		introSectionPanel.SetActive (true);
		parentQuestionPanel.SetActive (false);
		section1Panel.SetActive (false);
		section2Panel.SetActive (false);
		section3Panel.SetActive (false);
		section4Panel.SetActive (false);

		//reset buttons
		nextButton.SetActive (true);
		doneButton.SetActive (false);
		nextButton.GetComponent<Button> ().interactable = true;

	}

	/// <summary>
	/// Keeps the first occurrence of each string in input order, using the dictionary keys as a
	/// seen-set. For example, ["a","b","a"] becomes ["a","b"].
	/// </summary>
	static List<string> removeDuplicates(List<string> inputList)
	{
		Dictionary<string, int> uniqueStore = new Dictionary<string, int>();
		List<string> finalList = new List<string>();
		foreach (string currValue in inputList)
		{
			if (!uniqueStore.ContainsKey(currValue))
			{
				uniqueStore.Add(currValue, 0);
				finalList.Add(currValue);
			}
		}
		return finalList;
	}

}
