// Stand-in for a top-down camera asset: the game only toggles user rotation.
using UnityEngine;

public class TopDownCamera : MonoBehaviour
{
	public bool enableUserRotation = true;
}
