using UnityEngine;

public class Fading : MonoBehaviour 
{
	public Texture2D fadeOutTexture; // The texture that will overlay the screen. This can be a black image or a loading graphic
	public float fadeSpeed = 0.2f; // The speed that the screen fades from and too

	private int drawDepth = -1000; // The texture's order in the draw hierachy: a low number means it renders on top
	private float alpha = 1.0f; // The texture's alpha value between 0 and 1
	private int fadeDir = 1; // The direction to fade: in = -1 or out = 1

	//      	This is drawing the texture to the screen. It ignores the Rect's x and y coordinates and instead utilises all that empty space to make 
	//			sure it covers whole screen. However, it does respect the width and height properties, which is necessary for scene swapping
	void OnGUI() {
		// alpha moves by fadeSpeed per second, e.g. 0.2 makes a full fade take 5 seconds, and is
		// kept in 0 to 1.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);

		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
	}

	// This function is called by external functions that require the screen to fade in (-1) or out (1)
	public float BeginFade (int direction) {
		fadeDir = direction;
		// Callers can wait on this speed to time their scene changes.
		return(fadeSpeed); // return the fade speed variable so it's easy for other classes to calculate wait times
	}
}
