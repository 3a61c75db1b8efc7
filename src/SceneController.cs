using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Scene Controller
public class SceneController : MonoBehaviour {
	public SceneController(){
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void clickStart(){
		// Loads by scene name, so that scene must be in the build settings.
		SceneManager.LoadScene ("GamePlay");
	}

	public void clickQuit(){
		// This does nothing in the Editor and only quits a built player.
		Application.Quit();
	}
}
