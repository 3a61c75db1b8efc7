/*
 * Completes its step once both the Flashlight and SwapGun keys have been pressed, in any order and
 * on any frames.
 */
using UnityEngine;

public class TutorialFLAndSwap : DataTutorial {

	private bool pressed_F = false;
	private bool pressed_X = false;

	// Use this for initialization
	public override void Start () {
		
	}
	
	// Update is called once per frame
	public override void Update () {
		
		if(!isCompleted){
			if(Tutorial.instance.stepTutorial == idStep){
				
				if(cInput.GetKeyDown("Flashlight")){
					pressed_F = true;
				}

				if(cInput.GetKeyDown("SwapGun")){
					pressed_X = true;
				}
							
				if( pressed_F && pressed_X){
					isCompleted = true;
					Tutorial.instance.HideTutorial();
					Tutorial.instance.stepTutorial ++;
				}
			}
		}
		
	}
	
}
