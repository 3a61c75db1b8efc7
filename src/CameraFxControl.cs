using UnityEngine;

public class CameraFxControl : MonoBehaviour {

	/// <summary>
	/// Holds a night vision filter reference for use by other scripts.
	/// </summary>
	public CameraFilterPack_NightVisionFX CamFX_NightVision_NightVisionFX;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
