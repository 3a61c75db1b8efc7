/*
 * Drives the options screen. Video, audio and key-binding panels fill private working fields, and
 * OnApply pushes those fields to Unity's quality, screen and audio settings, then saves them
 * through GameSettings. Awake builds the resolution list before loading, because saved resolution
 * indices point into it. Loading copies GameSettings into the fields, applies and saves them
 * through OnApply, then sets the widgets, while Default and Dismiss act on whichever panel
 * OnChange last found active. Key rebinding starts in ChangeKey, is watched each LateUpdate by
 * UpdateInput and ends in UpdateKey after a short delay.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

// Option Controller
public class OptionController : MonoBehaviour {
	public GameObject pnCollider;
	public GameObject[] pnObj;
	public GameObject[] btn;
	GameSettings gameSettings;
	int pnCurrent; 				// Panel Current Show

	// Video Settings
	List<Resolution> lstRes;
	public UIPopupList lstResolution;
	Resolution[] resolutions;
	int resolutionID;
	public UIPopupList lstAntialiasing;
	int antialiasingID;
	public UIPopupList lstTextureQuality;
	int textureQualityID;
	public UIPopupList lstAnisotropic;
	int anisotropicID;
	public UIPopupList lstShadow;
	int shadowID;
	public UIToggle chkFullscreen;
	bool isFullscreen;
	public UIToggle chkVSync;
	bool isVSync;
	public UIToggle chkSeeThrough;
	bool isSeeThrough;

	// Audio Settings
	public UISlider slbMasterVol;
	float masterVol;
	public UISlider slbMusicVol;
	float musicVol;
	public UISlider slbSoundVol;
	float soundVol;

	/// <summary>
	/// Set by OnHover and cleared by OnHoverOut, so the hover sound plays once per entry.
	/// </summary>
	bool isHover;

	// Control Setting
	public UILabel[] lblcInput;
	/// <summary>
	/// isWait is set while ChangeKey waits for a key press. isSel marks a rebind in progress, so
	/// the next ChangeKey call cancels it instead of starting another.
	/// </summary>
	bool isWait;
	bool isWaitKey;
	bool isSel;
	bool isSelBox;

	void Awake(){
		lstRes = new List<Resolution> ();
		resolutions = Screen.resolutions;
		foreach (Resolution res in resolutions) {
			// Keeps resolutions whose width plus height is at least 2000: 1280 x 720 sums to 2000
			// and stays, while 1024 x 768 sums to 1792 and is dropped. Entries go into the popup
			// in lstRes order, so a popup index matches an lstRes index while the popup holds only
			// these items.
			if ((res.width + res.height) >= 2000 && !lstRes.Contains (res)) {
				lstRes.Add (res);
				lstResolution.AddItem (res.ToString ());
			}
		}

		gameSettings = GetComponent<GameSettings> ();
		// The count of kept resolutions is passed before LoadSetting indexes lstRes with the saved
		// resolution.
		gameSettings.LoadData (lstRes.Count);
		LoadSetting ();
	}

	// Use this for initialization
	void Start () {
		pnCollider.SetActive (false);
		// Start loads again, repeating the apply and save done in Awake, then fills the key
		// labels.
		gameSettings.LoadData (lstRes.Count);
		LoadSetting ();
		InitcInput ();
	}

	void LateUpdate(){
		UpdateInput ();
	}

	public void OnChange(){
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot (AudioManager.audioManager.SoundClick, AudioManager.audioManager.sfxVolume);
		// Takes the first active panel; if none is active, pnCurrent keeps its previous value.
		for (int i = 0; i < pnObj.Length; i++) {
			if (pnObj [i].activeSelf) {
				pnCurrent = i;
				break;
			}
		}

		// On panel 2, whose Default resets key bindings, every button in btn is disabled; on other
		// panels they are enabled again.
		if (pnCurrent == 2) {
			foreach (GameObject obj in btn) {
				obj.GetComponent<UIButton> ().isEnabled = false;
			}
		} else {
			foreach (GameObject obj in btn) {
				obj.GetComponent<UIButton> ().isEnabled = true;
			}
		}
	}

	public void OnHover(){
		if (!isHover) {
			isHover = true;
			AudioManager.audioManager.audioSourceUIFX.PlayOneShot (AudioManager.audioManager.SoundHover, AudioManager.audioManager.sfxVolume);
		}
	}

	public void OnHoverOut(){
		isHover = false;
	}

	public void OnApplySound(){
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot (AudioManager.audioManager.SoundPlayGame, AudioManager.audioManager.sfxVolume);
	}

	public void OnResolution(){
		// Each popup handler stores the position of the chosen item within the popup's items.
		resolutionID = lstResolution.items.IndexOf (lstResolution.value);
	}

	public void OnAntialiasing(){
		antialiasingID = lstAntialiasing.items.IndexOf (lstAntialiasing.value);
	}

	public void OnTextureQuality(){
		textureQualityID = lstTextureQuality.items.IndexOf (lstTextureQuality.value);
	}

	public void OnAnisotropic(){
		anisotropicID = lstAnisotropic.items.IndexOf (lstAnisotropic.value);
	}

	public void OnShadow(){
		shadowID = lstShadow.items.IndexOf (lstShadow.value);
	}

	public void OnFullScreen(){
		isFullscreen = !isFullscreen;
	}

	public void OnVSync(){
		isVSync = !isVSync;
	}

	public void OnSeeThrough(){
		isSeeThrough = !isSeeThrough;
	}

	public void OnMasterVolume(){
		// Volume sliders take effect at once but are saved only by OnApply, and OnDismiss restores
		// the saved volumes.
		masterVol = slbMasterVol.value;
		AudioListener.volume = masterVol;
	}

	public void OnMusicVolume(){
		musicVol = slbMusicVol.value;
		AudioManager.audioManager.maxVolume = musicVol; 
		AudioManager.audioManager.ApplyAudio ();
	}

	public void OnSoundVolume(){
		soundVol = slbSoundVol.value;
		AudioManager.audioManager.sfxVolume = soundVol; 
		AudioManager.audioManager.ApplySoundUIFX ();
	}
		
	void InitcInput(){
		RefreshcInput ();
	}

	/// <summary>
	/// A first call starts scanning for a new key in slot 1 of this input and sets isWait for
	/// UpdateInput. A second call before a key arrives stops scanning. CancelInvoke drops any
	/// pending UpdateKey, so it cannot end a selection that has just started.
	/// </summary>
	public void ChangeKey(DatacInput data, UILabel lbl){
		CancelInvoke ("UpdateKey");
		if (!isSel) {
			isSel = !isSel;

			cInput.ChangeKey (data.enumDataInput.ToString(), 1, false, false, false, false, true);
			RefreshcInput ();
			isWait = true;
		} else {
			isSel = !isSel;
			cInput.scanning = false;
			RefreshcInput ();
		}

		// Logs the slot 1 text of every input after each call.
		for (int i = 0; i < cInput.length; i++) {
			Debug.Log( cInput.GetText (i, 1));
		}
	}

	/// <summary>
	/// Label slots 5 to 7 and cInput entries Fire to ZoomOut are not refreshed here. Labels 8 and
	/// above read the cInput entry one higher, e.g. label 8 shows Reload.
	/// </summary>
	void RefreshcInput(){
		lblcInput [0].text = cInput.GetText ((int)DatacInput.eDataInput.MoveForward, 1);
		lblcInput [1].text = cInput.GetText ((int)DatacInput.eDataInput.MoveBackward, 1);
		lblcInput [2].text = cInput.GetText ((int)DatacInput.eDataInput.MoveLeft, 1);
		lblcInput [3].text = cInput.GetText ((int)DatacInput.eDataInput.MoveRight, 1);
		lblcInput [4].text = cInput.GetText ((int)DatacInput.eDataInput.Crouch, 1);

		lblcInput [8].text = cInput.GetText ((int)DatacInput.eDataInput.Reload, 1);
		lblcInput [9].text = cInput.GetText ((int)DatacInput.eDataInput.Aim, 1);
		lblcInput [10].text = cInput.GetText ((int)DatacInput.eDataInput.ThrowGrenade, 1);
		lblcInput [11].text = cInput.GetText ((int)DatacInput.eDataInput.Flashlight, 1);
		lblcInput [12].text = cInput.GetText ((int)DatacInput.eDataInput.SwapGun, 1);
		lblcInput [13].text = cInput.GetText ((int)DatacInput.eDataInput.Objectives, 1);
		lblcInput [14].text = cInput.GetText ((int)DatacInput.eDataInput.MiniMap, 1);
		lblcInput [15].text = cInput.GetText ((int)DatacInput.eDataInput.Interaction, 1);
		lblcInput [16].text = cInput.GetText ((int)DatacInput.eDataInput.ShoottoPoint, 1);
		lblcInput [17].text = cInput.GetText ((int)DatacInput.eDataInput.MovetoPoint, 1);
		lblcInput [18].text = cInput.GetText ((int)DatacInput.eDataInput.HoldPosition, 1);
		lblcInput [19].text = cInput.GetText ((int)DatacInput.eDataInput.HoldFire, 1);
		lblcInput [20].text = cInput.GetText ((int)DatacInput.eDataInput.FollowMe, 1);
	}

	/// <summary>
	/// Once any key is pressed during a rebind, UpdateKey runs 0.2 seconds later. isWait is cleared
	/// first, so it is scheduled only once.
	/// </summary>
	void UpdateInput(){
		if (isWait) {
			if (cInput.anyKey) {
				isWait = false;
				Invoke ("UpdateKey", 0.2f);
			}
		}
	}

	/// <summary>
	/// Ends scanning and the selection, so the next ChangeKey starts a fresh rebind.
	/// </summary>
	void UpdateKey(){
		cInput.scanning = false;
		RefreshcInput ();
		isSel = false;
	}

	public void OnBack(){
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot (AudioManager.audioManager.SoundFeed, AudioManager.audioManager.sfxVolume);
		// pnCollider, turned off in Start, is turned back on before the menu scene loads.
		pnCollider.SetActive (true);
		GameManager.SwitchScene (Tags.SCENE_MENU);
	}

	public void OnDefault(){
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot (AudioManager.audioManager.SoundCompleteObj, AudioManager.audioManager.sfxVolume);
		if (pnCurrent == 0) {
			LoadVideoDefault ();
		} else if (pnCurrent == 1) {
			LoadAudioDefault ();
		} else if (pnCurrent == 2) {
			// Panel 2 clears and resets cInput's bindings. Panels 0 and 1 restore defaults and,
			// through OnApply, save every setting, including the other panel's current choices.
			cInput.Clear ();
			cInput.ResetInputs ();
			RefreshcInput ();
		}
	}

	public void OnDismiss(){
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot (AudioManager.audioManager.SoundCompleteObj, AudioManager.audioManager.sfxVolume);
		// Only the video and audio panels reload saved values; key bindings have no dismiss step.
		if (pnCurrent == 0) {
			LoadVideoSetting ();
		} else if (pnCurrent == 1) {
			LoadAudioSetting ();
		}
	}

	public void OnApply(){
		Screen.SetResolution (lstRes [resolutionID].width, lstRes [resolutionID].height, isFullscreen, 60);
		// The antialiasing index becomes a power of two: index 0 gives 1, 2 gives 4 and 3 gives 8.
		QualitySettings.antiAliasing = (int) Mathf.Pow (2, antialiasingID);
		// The index is used directly as the texture mip limit, with 0 meaning full-size textures.
		QualitySettings.masterTextureLimit = textureQualityID;
		// Anisotropic and shadow indices are cast straight to Unity's enums, so each popup's item
		// order must follow its enum's order.
		QualitySettings.anisotropicFiltering = (AnisotropicFiltering)anisotropicID;
		QualitySettings.shadowResolution = (ShadowResolution)shadowID;
		Screen.fullScreen = isFullscreen;
		QualitySettings.vSyncCount = isVSync ? 1 : 0;

		AudioListener.volume = masterVol;
		AudioManager.audioManager.maxVolume = musicVol;
		AudioManager.audioManager.sfxVolume = soundVol;

		// Applying also saves, so every path into OnApply, including LoadSetting and the default
		// loaders, writes the current fields back through GameSettings.
		SaveSetting ();
	}

	void SaveSetting(){
		gameSettings.resolution = resolutionID;
		gameSettings.antialiasing = antialiasingID;
		gameSettings.textureQuality = textureQualityID;
		gameSettings.anisotropic = anisotropicID;
		gameSettings.shadowRes = shadowID;
		gameSettings.fullscreen = isFullscreen;
		gameSettings.vSync = isVSync;
		gameSettings.seeThrough = isSeeThrough;
		gameSettings.masterVol = masterVol;
		gameSettings.musicVol = musicVol;
		gameSettings.soundVol = soundVol;

		gameSettings.SaveData ();
	}

	void LoadVideoSetting(){
		resolutionID = gameSettings.resolution;
		antialiasingID = gameSettings.antialiasing;
		textureQualityID = gameSettings.textureQuality;
		anisotropicID = gameSettings.anisotropic;
		shadowID = gameSettings.shadowRes;
		isFullscreen = gameSettings.fullscreen;
		isVSync = gameSettings.vSync;
		isSeeThrough = gameSettings.seeThrough;
		// Video choices are applied only with their save, so the saved ones are already applied;
		// nothing is applied or saved here, so the audio panel's unsaved volumes stay unsaved.

		lstResolution.value = lstRes [resolutionID].ToString ();
		lstAntialiasing.value = lstAntialiasing.items [antialiasingID];
		lstTextureQuality.value = lstTextureQuality.items [textureQualityID];
		lstAnisotropic.value = lstAnisotropic.items [anisotropicID];
		lstShadow.value = lstShadow.items [shadowID];
		chkFullscreen.value = isFullscreen;
		chkVSync.value = isVSync;
		chkSeeThrough.value = isSeeThrough;
	}

	void LoadAudioSetting(){
		masterVol = gameSettings.masterVol;
		musicVol = gameSettings.musicVol;
		soundVol = gameSettings.soundVol;
		// Only the saved volumes are applied, and nothing is saved, so the video panel's choices
		// stay as they were.
		AudioListener.volume = masterVol;
		AudioManager.audioManager.maxVolume = musicVol;
		AudioManager.audioManager.sfxVolume = soundVol;

		slbMasterVol.value = masterVol;
		slbMusicVol.value = musicVol;
		slbSoundVol.value = soundVol;
	}

	void LoadSetting(){
		resolutionID = gameSettings.resolution;
		antialiasingID = gameSettings.antialiasing;
		textureQualityID = gameSettings.textureQuality;
		anisotropicID = gameSettings.anisotropic;
		shadowID = gameSettings.shadowRes;
		isFullscreen = gameSettings.fullscreen;
		isVSync = gameSettings.vSync;
		isSeeThrough = gameSettings.seeThrough;
		masterVol = gameSettings.masterVol;
		musicVol = gameSettings.musicVol;
		soundVol = gameSettings.soundVol;
		// Settings are applied and saved before the widgets are set, so the widgets show values
		// already in effect.
		OnApply ();

		lstResolution.value = lstRes [resolutionID].ToString ();
		lstAntialiasing.value = lstAntialiasing.items [antialiasingID];
		lstTextureQuality.value = lstTextureQuality.items [textureQualityID];
		lstAnisotropic.value = lstAnisotropic.items [anisotropicID];
		lstShadow.value = lstShadow.items [shadowID];
		chkFullscreen.value = isFullscreen;
		chkVSync.value = isVSync;
		chkSeeThrough.value = isSeeThrough;

		slbMasterVol.value = masterVol;
		slbMusicVol.value = musicVol;
		slbSoundVol.value = soundVol;
	}

	void LoadVideoDefault(){
		resolutionID = lstRes.Count - 1; // Best Res
		// Index 2 gives 4x antialiasing through the power of two in OnApply.
		antialiasingID = 2;
		textureQualityID = 0;
		anisotropicID = 2;
		shadowID = 2;
		isFullscreen = true;
		isVSync = true;
		isSeeThrough = false;
		OnApply ();

		lstResolution.value = lstRes [resolutionID].ToString ();
		lstAntialiasing.value = lstAntialiasing.items [antialiasingID];
		lstTextureQuality.value = lstTextureQuality.items [textureQualityID];
		lstAnisotropic.value = lstAnisotropic.items [anisotropicID];
		lstShadow.value = lstShadow.items [shadowID];
		chkFullscreen.value = isFullscreen;
		chkVSync.value = isVSync;
		chkSeeThrough.value = isSeeThrough;
	}

	void LoadAudioDefault(){
		// All three volumes default to 0.8 and are applied and saved through OnApply, together
		// with the current video choices.
		masterVol = 0.8f;
		musicVol = 0.8f;
		soundVol = 0.8f;
		OnApply ();

		slbMasterVol.value = masterVol;
		slbMusicVol.value = musicVol;
		slbSoundVol.value = soundVol;
	}
}
