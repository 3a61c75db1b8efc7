using UnityEngine;

using EaseType  = iTween.EaseType;
using LoopType  = iTween.LoopType;
using NotificationType = iTween.NotificationType;

public class TestPath : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Tweens along the iTween path "P1" over 30 seconds with no delay.
		gameObject.MoveTo(iTweenPath.GetPath("P1"),30f,0f,EaseType.easeOutSine);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
