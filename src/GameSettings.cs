using UnityEngine;

public class GameSettings : MonoBehaviour {

	public int resolution, antialiasing, textureQuality, anisotropic, shadowRes;
	public bool fullscreen, vSync;
    public bool seeThrough;
	public float masterVol, musicVol, soundVol;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void LoadData(int resCt)
	{
		// resCt is the number of resolutions on offer. With nothing saved the index is the last
		// one, so resCt 5 gives 4. A saved value past the list is lowered to that last index.
		int savedIndex = PlayerPrefs.GetInt(Tags.PF_IndexRes, resCt -1);
		if(resCt <= savedIndex)
			resolution = resCt - 1;
		else
			resolution = savedIndex;
		antialiasing = PlayerPrefs.GetInt(Tags.PF_IndexAnti, 1);
		textureQuality = PlayerPrefs.GetInt(Tags.PF_IndexTex, 0);
		anisotropic = PlayerPrefs.GetInt(Tags.PF_IndexAni, 2);
		shadowRes = PlayerPrefs.GetInt(Tags.PF_IndexSha, 1);
		// Booleans are stored as ints, and only 1 reads back as true.
		fullscreen = PlayerPrefs.GetInt(Tags.PF_BoolFull, 1) == 1 ? true : false;
		vSync = PlayerPrefs.GetInt(Tags.PF_BoolVSync, 0) == 1 ? true : false;
        seeThrough = PlayerPrefs.GetInt(Tags.PF_BoolSeeThrough, 0) == 1 ? true : false;
		// Volumes default to 1.0 master, 0.8 music and 0.6 sound.
		masterVol = PlayerPrefs.GetFloat(Tags.PF_FlMasterVol, 1.0f);
		musicVol = PlayerPrefs.GetFloat(Tags.PF_FlMusicVol, 0.8f);
		soundVol = PlayerPrefs.GetFloat(Tags.PF_FlSoundVol, 0.6f);
	}
	
	public void SaveData()
	{
		// These keys and types must match LoadData, or saved settings load as defaults.
		PlayerPrefs.SetInt(Tags.PF_IndexRes, resolution);
		PlayerPrefs.SetInt(Tags.PF_IndexAnti, antialiasing);
		PlayerPrefs.SetInt(Tags.PF_IndexTex, textureQuality);
		PlayerPrefs.SetInt(Tags.PF_IndexAni, anisotropic);
		PlayerPrefs.SetInt(Tags.PF_IndexSha, shadowRes);
		PlayerPrefs.SetInt(Tags.PF_BoolFull, fullscreen ? 1 : 0);
		PlayerPrefs.SetInt(Tags.PF_BoolVSync, vSync ? 1 : 0);
        PlayerPrefs.SetInt(Tags.PF_BoolSeeThrough, seeThrough ? 1 : 0);
		PlayerPrefs.SetFloat(Tags.PF_FlMasterVol, masterVol);
		PlayerPrefs.SetFloat(Tags.PF_FlMusicVol, musicVol);
		PlayerPrefs.SetFloat(Tags.PF_FlSoundVol, soundVol);
	}
	private void StoreData()
	{
	}
}
