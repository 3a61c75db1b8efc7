/*
 * Completes its step when the player has reached the green point and the Fire button is down.
 */
using UnityEngine;

public class TutorialShoot : DataTutorial {

	public GameObject objGreenPoint;
	// Use this for initialization

	private bool isToDestPoint = false;

	public override void Start () {

		if(Tutorial.instance.stepTutorial == idStep){
			objGreenPoint.SetActive(true);
		}

	}
	
	// Update is called once per frame
	public override void Update () {

		if(!isCompleted){
			if(Tutorial.instance.stepTutorial == idStep){

				CheckToDest();

				// GetButton is true while Fire is held, so holding it from before arrival also
				// counts.
				if(isToDestPoint && cInput.GetButton("Fire")){
					objGreenPoint.SetActive(false);

					isCompleted = true;
					Tutorial.instance.HideTutorial();
					Tutorial.instance.stepTutorial ++;
				}
			}
		}
	
	}
	
	public void CheckToDest(){
		
		if( !isToDestPoint && tagName == "Player"){
			isToDestPoint = true;
		}
		
	}

}
