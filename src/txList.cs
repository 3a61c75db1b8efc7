using UnityEngine;

/// <summary>
/// Holds inspector-set names and an effect prefab for other scripts to read.
/// </summary>
public class txList : MonoBehaviour {

	public string[] txName;
	public GameObject pfEffect;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
