/*
 * Ends the tutorial when the player reaches the green point, calling HideAndExit instead of
 * advancing stepTutorial.
 */
using UnityEngine;

public class TutorialFinal : DataTutorial {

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
					objGreenPoint.SetActive(false);

					isCompleted = true;
					Tutorial.instance.HideAndExit();
					
				}
			}
		}
		
	}

	public void CheckToDest(){
		
		// tagName is set through GetToDest when a collider enters the green point's trigger.
		if( !isToDestPoint && tagName == "Player"){
			isToDestPoint = true;
		}
		
	}
}
