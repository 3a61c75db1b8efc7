/*
 * Completes its step when the player, after reaching the green point, presses ThrowGrenade. It
 * then activates the helicopter through Tutorial.CallHeli.
 */
using UnityEngine;

public class TutorialGrenade : DataTutorial {

	public GameObject objGreenPoint;
	private bool isToDestPoint = false;
	// Use this for initialization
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

				if(isToDestPoint){

					// GetKeyDown fires only on the frame of the press, so the key has to be
					// pressed after arrival.
					if(cInput.GetKeyDown("ThrowGrenade")){
						objGreenPoint.SetActive(false);

						isCompleted = true;
						Tutorial.instance.CallHeli();
						Tutorial.instance.HideTutorial();
						Tutorial.instance.stepTutorial ++;
					}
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
