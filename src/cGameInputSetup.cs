/*
 * Sets up cInput in Awake: it registers modifier keys, binds each named action to a default key
 * and builds three axes from pairs of those actions. Running in Awake puts the bindings in place
 * before the Start of scripts loaded with the scene, such as tmpInput, which reads them back.
 */
using UnityEngine;

public class cGameInputSetup : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		
		// Initializes cInput;
		cInput.Init();
		
		// adding modifier Keys
		cInput.AddModifier("Escape");
		cInput.AddModifier("Tab");
		cInput.AddModifier("CapsLock");
		cInput.AddModifier("Numlock");
		cInput.AddModifier("Print");
		cInput.AddModifier("ScrollLock");
		cInput.AddModifier("Break");
		cInput.AddModifier("Pause");
		cInput.AddModifier("F1");
		cInput.AddModifier("F2");
		cInput.AddModifier("F3");
		cInput.AddModifier("F4");
		cInput.AddModifier("F5");
		cInput.AddModifier("F6");
		cInput.AddModifier("F7");
		cInput.AddModifier("F8");
		cInput.AddModifier("F9");
		cInput.AddModifier("F10");
		cInput.AddModifier("F11");
		cInput.AddModifier("F12");
		cInput.AddModifier("F13");
		cInput.AddModifier("F14");
		cInput.AddModifier("F15");
		cInput.AddModifier("LeftWindows");
		cInput.AddModifier("RightWindows");
		cInput.AddModifier("Return");
		cInput.AddModifier("Return");
		
		// SetKey
		cInput.SetKey("MoveForward", "W");
		// Actions are bound in the same order as DatacInput.eDataInput, whose values tmpInput
		// passes to cInput.GetText, so the two lists share one order.
		cInput.SetKey("MoveBackward", "S");
		cInput.SetKey("MoveLeft", "A");
		cInput.SetKey("MoveRight", "D");
		cInput.SetKey("Crouch", "LeftShift");
		cInput.SetKey("Fire", "Mouse0");
		cInput.SetKey("RotateCamera", "Mouse1");
		cInput.SetKey("ZoomIn", "Mouse Wheel Down");
		cInput.SetKey("ZoomOut", "Mouse Wheel Up");
		cInput.SetKey("Reload", "R");
		cInput.SetKey("Aim", "LeftControl");
		cInput.SetKey("ThrowGrenade", "Q");
		cInput.SetKey("Flashlight", "F");
		cInput.SetKey("SwapGun", "X");
		cInput.SetKey("Objectives", "O");
		cInput.SetKey("MiniMap", "M");
		cInput.SetKey("Interaction", "E");
        cInput.SetKey("ShoottoPoint", "Space");
        cInput.SetKey("MovetoPoint", "G");
        cInput.SetKey("HoldPosition", "H");
        cInput.SetKey("HoldFire", "Y");
        cInput.SetKey("FollowMe", "C");
		
		// SetAxis  
		cInput.SetAxis("Zoom", "ZoomIn", "ZoomOut");  
		// Each axis is built from two action names bound above, so those SetKey calls come first.
		cInput.SetAxis("Horizontal", "MoveLeft", "MoveRight");  
		cInput.SetAxis("Vertical", "MoveBackward", "MoveForward");  
	}
}
