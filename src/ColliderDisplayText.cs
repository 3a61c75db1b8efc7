/*
 * Spawns the prefab under the HUD root, makes it follow target and keeps its HUDText; without a
 * HUD root the component removes itself instead.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Collider - Display Text")]
public class ColliderDisplayText : MonoBehaviour
{
	public GameObject prefab;
	public Transform target;

	HUDText mText;
	bool mHover = false;

	void Start ()
	{
		if (HUDRoot.go == null)
		{
			// Removes only this component, leaving its GameObject in place.
			Destroy(this);
		}
		else
		{
			GameObject child = NGUITools.AddChild(HUDRoot.go, prefab);
			mText = child.GetComponentInChildren<HUDText>();
			UIFollowTarget ft = child.AddComponent<UIFollowTarget>();
			ft.target = target;
		}
	}

	void Update () {}

	void OnHover (bool isOver) {  }

	void OnClick() {  }
}
