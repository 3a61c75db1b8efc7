/*
 * Turns the character and both weapon models about their up axis while the mouse drags over this
 * object. When auto is set, it spins only the weapons on each frame the button is not held. The
 * mouse callbacks need a collider on this object.
 */
using UnityEngine;

public class DragMouse : MonoBehaviour 
{
	public GameObject character;
	public GameObject weaponPrimary;
	public GameObject weaponSecondary;
	public bool auto;

	public float rotSpeed = 40000f;
	public float rotSpeedAuto = 1000f;
	
	private float rot;
	
	private bool isMouseDown;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (auto && !isMouseDown)
		{
			// Deg2Rad scales the speed down before Rotate, which takes degrees, so a speed of 1000
			// gives about 17.5 degrees per second.
			rot = (rotSpeedAuto * Mathf.Deg2Rad) * Time.deltaTime;
			if (weaponPrimary)
			{
				weaponPrimary.transform.Rotate(Vector3.up, -rot);
			}
			if (weaponSecondary)
			{
				weaponSecondary.transform.Rotate(Vector3.up, -rot);
			}
		}
	}

	void OnMouseDown()
	{
		isMouseDown = true;
	}
	void OnMouseUp()
	{
		isMouseDown = false;
	}
	
	void OnMouseDrag()
	{
		// This local hides the field; a positive Mouse X turns the models by a negative angle.
		float rot = Input.GetAxis("Mouse X") * rotSpeed * Mathf.Deg2Rad * Time.deltaTime;
		if (character)
		{
			character.transform.Rotate(Vector3.up, -rot);
		}
		if (weaponPrimary)
		{
			weaponPrimary.transform.Rotate(Vector3.up, -rot);
		}
		if (weaponSecondary)
		{
			weaponSecondary.transform.Rotate(Vector3.up, -rot);
		}
	}
}
