/*
 * Completes its step when the player, standing at the green point, presses Interaction. It then
 * lifts the hold-fire flags set on the buddy and opens the gate with its tween and sound.
 */
using UnityEngine;

public class TutorialInteract : DataTutorial {

	public GameObject objGreenPoint;
	public TweenPosition objGate;
	public GameObject buddy;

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
					if(cInput.GetKeyDown("Interaction")){

						objGreenPoint.SetActive(false);

						isCompleted = true;
						Tutorial.instance.HideTutorial();
						Tutorial.instance.stepTutorial ++;

						// Releases both hold flags so the buddy can attack again.
						buddy.GetComponent<PlayerAttack>().playerHoldFire = false;
						buddy.GetComponent<PlayerMovement>().isHoldFire =false;
						
						objGate.enabled = true;

						// Restarts the gate tween from its beginning so it plays the opening
						// movement.
						objGate.ResetToBeginning();
						AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundOpenGate,AudioManager.audioManager.sfxVolume);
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
