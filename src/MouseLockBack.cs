using UnityEngine;

public class MouseLockBack : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Set every frame, so the pointer is hidden again whenever anything re-shows it.
		Cursor.visible = false;
	}
}
