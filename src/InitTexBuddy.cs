using UnityEngine;

public class InitTexBuddy : MonoBehaviour {

	public Texture[] objSkin;
	public Material mat;
	public int curSkin;
	// Use this for initialization
	void Start () {
		// Defaults to 0 if the key is unset; an index outside objSkin throws.
		curSkin = PlayerPrefs.GetInt (Tags.PF_Skin);
		// This changes the shared material asset, so every renderer using mat shows the skin.
		mat.mainTexture = objSkin[curSkin];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
