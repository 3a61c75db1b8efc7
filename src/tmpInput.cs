/*
 * Fills a row of labels with the key text that cInput reports for each action, using the
 * DatacInput.eDataInput value as the action index; this runs once, in Start.
 */
using UnityEngine;

public class tmpInput : MonoBehaviour {

	public UILabel[] lblcInput;

	// Use this for initialization
	void Start () {
		RefreshcInput();
	}

	void RefreshcInput()
	{
		// Labels 0 to 4 match enum values 0 to 4. Fire, RotateCamera, ZoomIn and ZoomOut are
		// skipped, so from Reload on, each label index is one less than the enum value: label 8
		// shows Reload (9) and label 20 shows FollowMe (21). Labels 5 to 7 are not written, and
		// the array needs at least 21 entries.
		lblcInput[0].text = cInput.GetText((int)DatacInput.eDataInput.MoveForward,1);
		lblcInput[1].text = cInput.GetText((int)DatacInput.eDataInput.MoveBackward,1);
		lblcInput[2].text = cInput.GetText((int)DatacInput.eDataInput.MoveLeft,1);
		lblcInput[3].text = cInput.GetText((int)DatacInput.eDataInput.MoveRight,1);
		lblcInput[4].text = cInput.GetText((int)DatacInput.eDataInput.Crouch,1);
		lblcInput[8].text = cInput.GetText((int)DatacInput.eDataInput.Reload,1);
		lblcInput[9].text = cInput.GetText((int)DatacInput.eDataInput.Aim,1);
		lblcInput[10].text = cInput.GetText((int)DatacInput.eDataInput.ThrowGrenade,1);
		lblcInput[11].text = cInput.GetText((int)DatacInput.eDataInput.Flashlight,1);
		lblcInput[12].text = cInput.GetText((int)DatacInput.eDataInput.SwapGun,1);
		lblcInput[13].text = cInput.GetText((int)DatacInput.eDataInput.Objectives,1);
		lblcInput[14].text = cInput.GetText((int)DatacInput.eDataInput.MiniMap,1);
		lblcInput[15].text = cInput.GetText((int)DatacInput.eDataInput.Interaction,1);
		lblcInput[16].text = cInput.GetText((int)DatacInput.eDataInput.ShoottoPoint,1);
		lblcInput[17].text = cInput.GetText((int)DatacInput.eDataInput.MovetoPoint,1);
		lblcInput[18].text = cInput.GetText((int)DatacInput.eDataInput.HoldPosition,1);
		lblcInput[19].text = cInput.GetText((int)DatacInput.eDataInput.HoldFire,1);
		lblcInput[20].text = cInput.GetText((int)DatacInput.eDataInput.FollowMe,1);
	}
}
