using UnityEngine;

/// <summary>
/// Base for one tutorial step; subclasses run only while Tutorial.stepTutorial equals their idStep.
/// </summary>
public class DataTutorial : MonoBehaviour {

	public AutoLocalization.LocalizedTextKey strContent;
	public bool isCompleted = false;
	public int idStep = 0;
	public string tagName;
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	/// <summary>
	/// Stores the tag of whatever last entered the step's green trigger; subclasses compare it.
	/// </summary>
	public void GetToDest(string str){

		tagName = str;
	}
}
