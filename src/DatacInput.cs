using UnityEngine;

public class DatacInput : MonoBehaviour {
	
	/// <summary>
	/// Values must stay in the same order as the SetKey calls in cGameInputSetup, since the value
	/// is cast to an int and used as a cInput index.
	/// </summary>
	public enum eDataInput {
		MoveForward,
		MoveBackward,
		MoveLeft,
		MoveRight,
		Crouch,
		Fire,
		RotateCamera,
		ZoomIn,
		ZoomOut,
		Reload,
		Aim,
		ThrowGrenade,
		Flashlight,
		SwapGun,
		Objectives,
		MiniMap,
		Interaction,
		ShoottoPoint,
		MovetoPoint,
		HoldPosition,
		HoldFire,
		FollowMe
	}
	public eDataInput enumDataInput;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
