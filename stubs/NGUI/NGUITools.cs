// Stand-in for the NGUI package: helpers and the floating-label (HUD) pieces.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Instantiates prefab as a child of parent at local position zero, on parent's layer, and
	/// returns it.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}

/// <summary>Keeps its object at its target's position.</summary>
public class UIFollowTarget : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target != null)
			transform.position = target.position;
	}
}

/// <summary>Publishes its object as the parent of floating labels.</summary>
public class HUDRoot : MonoBehaviour
{
	public static GameObject go;

	void Awake()
	{
		go = gameObject;
	}
}

/// <summary>The floating label a HUD prefab carries.</summary>
public class HUDText : MonoBehaviour
{
}
