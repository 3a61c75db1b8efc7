/*
 * Runs the tutorial as numbered steps. Each DataTutorial subclass watches for its own inputs, then
 * calls HideTutorial and increments stepTutorial. HideTutorial then shows the next step one second
 * later, and the final step exits through HideAndExit.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public static Tutorial instance;

	public UILabel lblContent;
	public DataTutorial[] contents;
	public GameObject buddy;
	public int stepTutorial;
	public GameObject heli;
	public GameObject objWin;


	// Use this for initialization
	void Awake () {
		instance = this;
	}
	void Start () {
	
		// Holds the buddy's fire until TutorialInteract releases it.
		buddy.GetComponent<PlayerMovement>().isHoldFire = true;
		Invoke("NextStep", 3f);
	}
	
	// Update is called once per frame
	void Update () {



	}

	void NextStep () {
	
		ShowTutorial(stepTutorial);
	}

	void ShowTutorial (int id) {
	
		// Steps are 1-based, so step 1 uses contents[0].
		contents[id-1].gameObject.SetActive(true);
		lblContent.GetComponent<AutoLocalization.TextLocalizer>().Key = contents[id-1].strContent;
		lblContent.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI();
	}

	public void HideTutorial () {

		lblContent.text = string.Empty;
		// The delay lets the caller increment stepTutorial first, so NextStep shows the new step.
		Invoke("NextStep", 1f);
	}

	public void HideAndExit () {
		
		lblContent.text = string.Empty;
		ShowCompleted();
		
	}

	public void CallHeli () {
	
		heli.SetActive(true);
	}

	public void ShowCompleted () {
			
		objWin.SetActive(true);
		// Shows the win object for three seconds before returning to the menu.
		Invoke("QuitTutorial", 3f);
		
	}

	public void QuitTutorial () {
                
		CursorManager.instance.SetCursorArrow();
		AudioManager.audioManager.audioSourceUIFX.Stop();
		GameManager.SwitchScene(Tags.SCENE_MENU);
		
	}

	public void TryAgain () {
                
		CursorManager.instance.SetCursorArrow();
		AudioManager.audioManager.audioSourceUIFX.Stop();
		GameManager.SwitchScene(Tags.SCENE_LOADING);
		
	}
}
