/*
 * Keeps a minimap marker hovering 50 units above objParent, facing straight down and turned to the
 * yaw and roll of the object named CamMinimap. HidePoint and ShowPoint toggle the marker.
 */
using UnityEngine;

public class MinimapPoint : MonoBehaviour {

	public GameObject objMinimapPoint;
	Transform trnPlayer;
	public Transform objParent;
	Transform trnCamMinimap;

	// Use this for initialization
	void Start () {
	
		trnPlayer = GameObject.FindGameObjectWithTag("Player").transform;
		trnCamMinimap = GameObject.Find("CamMinimap").transform;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
		if (objParent) {
		
			objMinimapPoint.transform.position = objParent.position + Vector3.up*50f;
		
		}
		
		// The 90 degree pitch points the marker down; the camera's y and z angles keep it aligned
		// with the minimap view.
		objMinimapPoint.transform.rotation = Quaternion.Euler(90,trnCamMinimap.rotation.eulerAngles.y,trnCamMinimap.rotation.eulerAngles.z);
	}
	
	public void HidePoint () {
	
		objMinimapPoint.SetActive(false);
	}
	
	public void ShowPoint () {
	
		objMinimapPoint.SetActive(true);
	}

}
