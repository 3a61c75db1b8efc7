using UnityEngine;

/// <summary>
/// Billboard turning with the object named "Camera".
/// </summary>
public class RotateFollowCam : MonoBehaviour {

	GameObject cam;
	// Use this for initialization
	void Start () {
		cam = GameObject.Find("Camera");
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Copies local rotation, so it matches world rotation only when the camera's parent is not
		// rotated.
		transform.rotation = cam.transform.localRotation;
	}
}
