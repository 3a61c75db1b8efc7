/*
 * Completes the camera step once the player has dragged with the right mouse button and released
 * it, and has used the scroll wheel, in any order.
 */
using UnityEngine;

public class TutorialCamera : DataTutorial {

	private bool rotateCam = false;
	private bool pressMouseAndMove = false;
	private bool zoomCam = false;
	// Use this for initialization
	public override void Start () {
	}
	
	// Update is called once per frame
	public override void Update () {
		
		if(!isCompleted){
			// The step number is fixed at 2 here rather than read from idStep.
			if(Tutorial.instance.stepTutorial == 2){ 
				if (Input.GetMouseButton (1)){
			
					if(Input.GetAxis("Mouse X") != 0f || Input.GetAxis("Mouse Y") != 0f){
						pressMouseAndMove = true;
					}
				}
			
				// Rotation counts only once the button is released after a drag.
				if(pressMouseAndMove && Input.GetMouseButtonUp (1)){
					rotateCam = true;

				}
			
				if (Input.GetAxis ("Mouse ScrollWheel") != 0f){
					zoomCam = true;

				}
			}

			if(rotateCam && zoomCam){
				isCompleted = true;
				Tutorial.instance.HideTutorial();
				Tutorial.instance.stepTutorial ++;
			}

		}
	}
}
