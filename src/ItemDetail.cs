using UnityEngine;

/// <summary>
/// Spawns a floating NGUI label from prefab that follows this object.
/// </summary>
public class ItemDetail : MonoBehaviour {

	public GameObject prefab ;
	private HUDText mText;

	// Use this for initialization
	void Start () {

		if (HUDRoot.go == null)
		{
			// Without a HUD root no label can be made, so only this component is removed.
			Destroy(this);
			return;
		}
		
		GameObject g = NGUITools.AddChild(HUDRoot.go, prefab);
		mText = g.GetComponentInChildren<HUDText>();
		// Attatach a panel to the "target" anchor transform
		UIFollowTarget ufp = g.AddComponent<UIFollowTarget>();
		ufp.target = transform;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
