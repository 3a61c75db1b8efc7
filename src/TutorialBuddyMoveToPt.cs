/*
 * Completes its step after three things happen in order: the MovetoPoint key is pressed, a
 * collider tagged Freind reaches the green point, and FollowMe is pressed. The arrival tag comes
 * in through GetToDest, called by the trigger script.
 */
using UnityEngine;

public class TutorialBuddyMoveToPt : DataTutorial {

	public GameObject objGreenPoint;

	private bool pressed_G = false;
	private bool isToDestPoint = false;
	private bool isCall = false;
	// Use this for initialization
	public override void Start () {

		// Start runs when the object is first enabled, such as when Tutorial.ShowTutorial
		// activates it.
		if(Tutorial.instance.stepTutorial == idStep){
			objGreenPoint.SetActive(true);
		}

	}
	
	// Update is called once per frame
	public override void Update () {

		if(!isCompleted){
			if(Tutorial.instance.stepTutorial == idStep){

				if(cInput.GetKeyDown("MovetoPoint")){
					pressed_G = true;
				}

				CheckToDest();

				if(pressed_G && isToDestPoint){
					objGreenPoint.SetActive(false);

					// FollowMe is only read once the first two conditions hold, so pressing it
					// early does not count.
					if(cInput.GetKeyDown("FollowMe")){
						isCall = true;
					}
				}

				if( pressed_G && isToDestPoint && isCall){
					isCompleted = true;
					Tutorial.instance.HideTutorial();
					Tutorial.instance.stepTutorial ++;
				}
			}
		}

	}

	public void CheckToDest(){
		
		// Arrival counts only after MovetoPoint has been pressed.
		if( pressed_G && !isToDestPoint && tagName == "Freind"){
			isToDestPoint = true;
		}

	}
}
