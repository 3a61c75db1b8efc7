using UnityEngine;

/// <summary>
/// Holds inspector-set physic materials and effect prefabs for other scripts to read.
/// </summary>
public class matList : MonoBehaviour {

	public PhysicMaterial[] mat;
	public GameObject[] pfEffect;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
