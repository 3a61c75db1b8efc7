/*
 * Completes the movement step once each of the four movement actions has been pressed at least
 * once, in any order and across any number of frames.
 */
using UnityEngine;

public class TutorialMovement : DataTutorial {

	private bool pressed_W = false;
	private bool pressed_A = false;
	private bool pressed_S = false;
	private bool pressed_D = false;

	// Use this for initialization
	public override void Start () {
	}
	
	// Update is called once per frame
	public override void Update () {

		if(!isCompleted){
			if(Tutorial.instance.stepTutorial == idStep){
				
				if(cInput.GetKeyDown("MoveForward")){
					pressed_W = true;
				}
				if(cInput.GetKeyDown("MoveBackward")){
					pressed_A = true;
				}
				if(cInput.GetKeyDown("MoveLeft")){
					pressed_S = true;
				}
				if(cInput.GetKeyDown("MoveRight")){
					pressed_D = true;
				}
				
				// Flags are kept across frames, so the four keys never need to be held together.
				if(pressed_W && pressed_A && pressed_S && pressed_D){
					isCompleted = true;
					Tutorial.instance.HideTutorial();
					Tutorial.instance.stepTutorial ++;
				}
			}
		}

	}
}
