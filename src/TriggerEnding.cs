/*
 * Plays the ending sequence once, when the player enters this trigger while the mission goal is
 * shown. It restarts the boat's TweenPosition, plays every AudioSource on the boat and shows
 * textTrigger through MissionManager.
 */
using UnityEngine;

public class TriggerEnding : MonoBehaviour {

	MissionManager missionManager;
	public GameObject Boat;
	public AutoLocalization.LocalizedTextKey textTrigger;

	bool isTrigger = false;
	// Use this for initialization
	void Start () {
		missionManager = FindObjectOfType<MissionManager>().GetComponent<MissionManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){

		if(missionManager.isShowGoal && !isTrigger){
			if(other.tag == "Player"){

				if(Boat){
					Boat.GetComponent<TweenPosition>().enabled = true;
					Boat.GetComponent<TweenPosition>().ResetToBeginning();
					AudioSource[] srcAudio = Boat.GetComponents<AudioSource>();

					foreach(AudioSource ads in srcAudio){
						ads.Play();
					}
				}

				missionManager.ShowTextSpeakBR(textTrigger);
				// This latch stops the sequence from running again when the player re-enters.
				isTrigger = true;
			}
		}
	}
}
