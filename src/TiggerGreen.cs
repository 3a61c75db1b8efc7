using UnityEngine;

/// <summary>
/// Trigger on a green point that passes the entering collider's tag to its parent's step.
/// </summary>
public class TiggerGreen : MonoBehaviour {

	public GameObject parent;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		parent.GetComponent<DataTutorial>().GetToDest(other.tag);
	}
}
