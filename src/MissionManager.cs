/*
 * Runs a level's mission flow and its overlay UI: objective counters, the objectives, pause,
 * controls, win and lose panels, the minimap and the goal marker. Other code reports progress
 * through AddCompleted, which updates counters and labels. Once every objective is done, it either
 * reveals the goal marker or, on the last level, slows time and chains ShowEndStory and EndGame
 * into the end-story scene. Each panel method calls ClearPanel and then opens one panel, while
 * isShowMenu, isShowObjective, isShowWinLose and isShowDialog record what is open for Update's key
 * handling. Win and lose buttons only set flags, and the next Update performs the scene switch.
 */
using UnityEngine;

// Mission Manager
public class MissionManager : MonoBehaviour {
	GamePlayController gpController;
	PlayerProfile playerProfile;
	EnviroAudioSource enviAudio;
	TopDownCamera cam;

	[System.Serializable]
	public class clsObjective{
		public UIToggle chkToggle;
		public UILabel lblRemaining; 
		public GameObject objBanner;
		public UIToggle chkToggleBanner;
		public UILabel lblRemainingBanner;
		public int maxObjective;
		public int ctObjective;
		public string itemName;
		public AutoLocalization.LocalizedTextKey strLabel;
		public bool isCompleted;
		public AutoLocalization.LocalizedTextKey[] strDataText;
		public bool isCheckLastPoint;
	}
	public clsObjective[] Objective;

	public GameObject pnMission;
	public GameObject pnWin;
	public GameObject pnLose;
	public GameObject pnMenu;
	public GameObject pnControl;
	public GameObject pnMinimap;

	public GameObject objCompass;
	public GameObject objGoal;
	public bool isShowGoal;

	public bool isMinimap = true;

	public UILabel lblKills;
	public UILabel lblMoney;
	public UILabel lblEarn;
	public UILabel lblMissionMoney;
	public UILabel lblTotal;
	public UILabel lblTextTR;
	public UILabel lblTextBR;

	bool isShowObjective = false;
	bool isShowMenu = false;
	public bool isShowWinLose = false;
	public bool isShowDialog = false;

	public Vector3 vecGetLastPoint = Vector3.zero;
	/// <summary>
	/// Copied from vecGetLastPoint when an objective with isCheckLastPoint completes. If it is
	/// still zero at the end, the goal marker keeps its placed position, so the exact origin cannot
	/// serve as a goal point.
	/// </summary>
	Vector3 vecFixLastPoint = Vector3.zero;

	public AutoLocalization.LocalizedTextKey strFinishedText;

	// Use this for initialization
	void Start () {
		gpController = GetComponent<GamePlayController> ();
		playerProfile = FindObjectOfType<PlayerProfile> ().GetComponent<PlayerProfile>();
		cam = FindObjectOfType<TopDownCamera>();
		enviAudio = FindObjectOfType<EnviroAudioSource>();

		if (EnviroSky.instance != null) {
			EnviroSky.instance.Audio.weatherSFXVolume = AudioManager.audioManager.sfxVolume;
			EnviroSky.instance.Audio.ambientSFXVolume = AudioManager.audioManager.sfxVolume;
		}

		if (isMinimap) {
			ShowMinimap ();
		}

		// Objectives open at level start and this sets isShowObjective, so the first Escape closes
		// them instead of opening the menu.
		ShowMissionObjective ();

		foreach (clsObjective obj in Objective) {
			// The label is localized from its key before the count suffix is added, so with
			// maxObjective 3 it starts as the label followed by " (0/3)".
			obj.lblRemaining.GetComponent<AutoLocalization.TextLocalizer>().Key = obj.strLabel;
			obj.lblRemaining.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI ();
			obj.lblRemaining.text += " (" + obj.ctObjective + "/" + obj.maxObjective + ")";
			obj.lblRemainingBanner.GetComponent<AutoLocalization.TextLocalizer>().Key = obj.strLabel;
			obj.lblRemainingBanner.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI ();
			obj.lblRemainingBanner.text += " (" + obj.ctObjective + "/" + obj.maxObjective + ")";
		}
	}

	// Update is called once per frame
	void Update () {
		// Escape opens the menu only when nothing is open and no win or lose panel is up. With
		// objectives open it closes them, and with the menu or controls open it closes everything
		// and resumes time.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (!isShowMenu && !isShowObjective) {
				if (!isShowWinLose) {
					ShowMenu ();
				}
			} else if (isShowObjective) {
				OnHideMissionObjective ();
			} else {
				HideAll ();
			}
		}

		// Both toggles are ignored once a win or lose panel is shown.
		if (cInput.GetButtonDown ("Objectives") && !isShowWinLose) {
			isShowObjective = !isShowObjective;
			if (isShowObjective == true) {
				ShowMissionObjective ();
			} else {
				OnHideMissionObjective ();
			}
		}

		if (cInput.GetButtonDown ("MiniMap") && !isShowWinLose) {
			isMinimap = !isMinimap;
			if (isMinimap == true) {
				ShowMinimap ();
			} else {
				OnHideMinimap ();
			}
		}

		// Button Press
		if (bPressButton) {
			// Button callbacks only set flags, and the scene switch runs here on a later frame.
			// Continue is checked first, and each bPress flag stays set, so every choice acts at
			// most once.
			if (bPressContinue) {
				WinLevel ();
			} else if (bPressRestart) {
				RestartLevel ();
			} else if (bPressQuit) {
				QuitLevel ();
			}
			bPressButton = false;
		}
	}

	/// <summary>
	/// Resets the overlay to no dialog. The mission panel is faded to zero alpha rather than
	/// deactivated, the other panels are turned off, and camera rotation is re-enabled. Callers
	/// that open a dialog must set isShowDialog and disable rotation after this call, as ShowWin,
	/// ShowLose and ShowMenu do.
	/// </summary>
	void ClearPanel(){
		pnMission.GetComponent<UIPanel> ().alpha = 0;
		pnWin.SetActive (false);
		pnLose.SetActive (false);
		pnMenu.SetActive (false);
		pnControl.SetActive (false);
		isShowDialog = false;
		cam.enableUserRotation = true;
	}

	/// <summary>
	/// Every uncompleted objective whose itemName matches gets one count, so objectives sharing a
	/// name advance together and completed ones ignore further reports.
	/// </summary>
	public void AddCompleted(string itemName){
		foreach(clsObjective obj in Objective){
			if (!obj.isCompleted && obj.itemName == itemName) {
				obj.ctObjective++;
				obj.lblRemaining.GetComponent<AutoLocalization.TextLocalizer>().Key = obj.strLabel;
				obj.lblRemaining.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI ();
				obj.lblRemaining.text += " (" + obj.ctObjective + "/" + obj.maxObjective + ")";
				obj.lblRemainingBanner.GetComponent<AutoLocalization.TextLocalizer>().Key = obj.strLabel;
				obj.lblRemainingBanner.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI ();
				obj.lblRemainingBanner.text += " (" + obj.ctObjective + "/" + obj.maxObjective + ")";
				// Resetting and enabling both tweens replays the banner animation on every report.
				obj.objBanner.GetComponent<TweenAlpha> ().ResetToBeginning ();
				obj.objBanner.GetComponent<TweenAlpha> ().enabled = true;
				obj.objBanner.GetComponent<TweenPosition> ().ResetToBeginning ();
				obj.objBanner.GetComponent<TweenPosition> ().enabled = true;
				// Completion needs an exact match: with maxObjective 3, the third report completes
				// the objective and it then stops counting.
				if (obj.ctObjective == obj.maxObjective) {
					obj.chkToggle.value = true;
					obj.isCompleted = true;
					obj.chkToggleBanner.value = true;
					if (obj.isCheckLastPoint) {
						vecFixLastPoint = vecGetLastPoint;
					}
				}
				// The third report reads index 2, so strDataText needs at least maxObjective
				// entries.
				if (obj.strDataText [obj.ctObjective-1] != AutoLocalization.LocalizedTextKey.empty) {
					ShowTextSpeakBR (obj.strDataText [obj.ctObjective-1]);
				}
			}
		}
		// Check finish mission
		bool isComplete = true;
		// Every objective must be completed. With an empty Objective array, every call reaches the
		// completion branch.
		foreach(clsObjective obj in Objective){
			isComplete = isComplete && obj.isCompleted;
		}
		if (isComplete) {
			// Last Action
			if (GameData.gameData.curLevel >= GameData.gameData.maxLevel) {
				// On the last level time runs at 0.1, and Invoke uses scaled time, so the
				// one-second delay before ShowEndStory lasts about ten real seconds.
				AudioManager.audioManager.StopMusic ();
				Invoke ("ShowEndStory", 1);
				Time.timeScale = 0.1f;

			} else {
				// A latched last point moves the goal there; otherwise the goal object stays where
				// the scene placed it.
				if (vecFixLastPoint != Vector3.zero) {
					ShowGoal (vecFixLastPoint);
				} else {
					ShowGoal ();
				}
			}
		}
	}

	public void ShowTextSpeakBR (AutoLocalization.LocalizedTextKey str){
		lblTextBR.GetComponent<AutoLocalization.TextLocalizer>().Key = str;
		lblTextBR.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI ();
		lblTextBR.GetComponent<TweenAlpha> ().enabled = true;
		lblTextBR.GetComponent<TweenAlpha> ().ResetToBeginning ();
	}

	public void ShowTextSpeakTR (AutoLocalization.LocalizedTextKey str){
		lblTextTR.GetComponent<AutoLocalization.TextLocalizer>().Key = str;
		lblTextTR.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI ();
		lblTextTR.GetComponent<TweenAlpha> ().enabled = true;
		lblTextTR.GetComponent<TweenAlpha> ().ResetToBeginning ();
	}

	/// <summary>
	/// Returns the state of the first objective with that name; an unknown name gives false.
	/// </summary>
	public bool GetCompleted(string itemName){
		foreach(clsObjective obj in Objective){
			if (obj.itemName == itemName) {
				return obj.isCompleted;
			}
		}
		return false;
	}

	/// <summary>
	/// Time is resumed and the mission panel is activated after ClearPanel has faded it out, then
	/// its alpha tween replays from the start.
	/// </summary>
	public void ShowMissionObjective(){
		Time.timeScale = 1f;
		CursorManager.instance.SetCursorAim ();
		isShowMenu = false;
		isShowObjective = true;
		ClearPanel ();
		pnMission.SetActive (true);
		pnMission.GetComponent<TweenAlpha> ().ResetToBeginning ();
		pnMission.GetComponent<TweenAlpha> ().enabled = true;
	}
	/// <summary>
	/// Only the tween is disabled; ClearPanel has already set the mission panel's alpha to zero, so
	/// it stays active but invisible.
	/// </summary>
	public void OnHideMissionObjective(){
		CursorManager.instance.SetCursorAim ();
		Time.timeScale = 1f;
		isShowMenu = false;
		isShowObjective = false;
		ClearPanel ();
		pnMission.GetComponent<TweenAlpha> ().enabled = false;
	}

	public void ShowMinimap(){
		isMinimap = true;
		pnMinimap.SetActive (true);
	}

	public void OnHideMinimap(){
		isMinimap = false;
		pnMinimap.SetActive (false);
	}

	public void ShowWin(){
		if (gpController.GetBuddyObj ()) {
			GameData.gameData.WinNotDie ();
		}
		if (playerProfile.buddyID < 0) {
			GameData.gameData.WinAlone ();
		}

		AudioManager.audioManager.StopMusic ();
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot (AudioManager.audioManager.SoundWin, AudioManager.audioManager.sfxVolume);

		lblKills.text = gpController.GetKills ().ToString ();
		lblMoney.text = gpController.GetMoney ().ToString ();
		// For example, 5 kills and 3 money give 5*10 + 3*100 = 350 earned. The total label adds
		// profile money, earnings and mission money before IncMoney adds the last two.
		int earn = gpController.GetKills () * 10 + gpController.GetMoney () * 100;
		lblEarn.text = earn.ToString ();
		lblMissionMoney.text = gpController.GetMissionMoney ().ToString ();
		lblTotal.text = (playerProfile.GetMoney () + earn + gpController.GetMissionMoney ()).ToString ();

		GameData.gameData.IncMoney (earn + gpController.GetMissionMoney ());
		CursorManager.instance.SetCursorArrow ();
		ClearPanel ();
		pnWin.SetActive (true);
		isShowWinLose = true;
		isShowDialog = true;
		cam.enableUserRotation = false;
		if (enviAudio) {
			enviAudio.FadeOut ();
		}
	}

	public void ShowLose(){
		AudioManager.audioManager.StopMusic ();
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot (AudioManager.audioManager.SoundLose, AudioManager.audioManager.sfxVolume);

		CursorManager.instance.SetCursorArrow ();
		ClearPanel ();
		pnLose.SetActive (true);
		isShowWinLose = true;
		isShowDialog = true;
		cam.enableUserRotation = false;
		if (enviAudio) {
			enviAudio.FadeOut ();
		}
	}

	/// <summary>
	/// Reveals the compass and goal marker without moving the marker.
	/// </summary>
	void ShowGoal(){
		objCompass.SetActive (true);
		objCompass.GetComponent<Compass> ().ShowCompass ();
		objGoal.SetActive (true);
		isShowGoal = true;

		if (strFinishedText != AutoLocalization.LocalizedTextKey.empty) {
			ShowTextSpeakBR (strFinishedText);
		}

		// Mission 12
		if (GameData.gameData.curLevel == 11) {
			AudioManager.audioManager.audioSourceUIFX.clip = AudioManager.audioManager.SoundSecue;
			AudioManager.audioManager.audioSourceUIFX.loop = true;
			AudioManager.audioManager.audioSourceUIFX.Play (1);
		}
	}

	/// <summary>
	/// Same as the parameterless overload, but it moves the goal to vec and has no level check for
	/// the looping sound.
	/// </summary>
	void ShowGoal(Vector3 vec){
		objCompass.SetActive (true);
		objCompass.GetComponent<Compass> ().ShowCompass ();
		objGoal.SetActive (true);
		objGoal.transform.position = vec;
		isShowGoal = true;

		if (strFinishedText != AutoLocalization.LocalizedTextKey.empty) {
			ShowTextSpeakBR (strFinishedText);
		}
	}

	/// <summary>
	/// Runs with time still at the 0.1 scale set in AddCompleted, so the 1.5 second EndGame delay
	/// lasts about 15 real seconds. It records the same buddy outcomes as ShowWin.
	/// </summary>
	void ShowEndStory(){
		if (enviAudio) {
			enviAudio.FadeOut ();
		}

		if (gpController.GetBuddyObj ()) {
			GameData.gameData.WinNotDie ();
		}
		if (playerProfile.buddyID < 0) {
			GameData.gameData.WinAlone ();
		}

		if (strFinishedText != AutoLocalization.LocalizedTextKey.empty) {
			ShowTextSpeakBR (strFinishedText);
		}

		Invoke ("EndGame", 1.5f);
	}

	void EndGame(){
		// Setting bPressContinue here also blocks OnWinContinue, so level data is saved and the
		// scene is switched only once.
		if (!bPressContinue) {
			bPressContinue = true;
			// Save Data
			GameData.gameData.SaveDataLevel ();
			CursorManager.instance.SetCursorArrow ();
			AudioManager.audioManager.audioSourceUIFX.Stop();
			GameManager.SwitchScene (Tags.SCENE_ENDSTORY);
		}
	}

	bool bPressButton;
	bool bPressContinue;
	bool bPressRestart;
	bool bPressQuit;

	public void OnWinContinue(){
		if (!bPressContinue) {
			bPressButton = true;
			bPressContinue = true;
		}
	}

	/// <summary>
	/// Reached from Update after OnWinContinue; it saves level data before going to the store
	/// scene.
	/// </summary>
	void WinLevel(){
		if (bPressContinue) {
			// Save Data
			GameData.gameData.SaveDataLevel ();
			CursorManager.instance.SetCursorArrow ();
			AudioManager.audioManager.audioSourceUIFX.Stop();
			GameManager.SwitchScene (Tags.SCENE_STORE);
		}
	}

	public void OnLoseRestart(){
		if (!bPressRestart) {
			bPressButton = true;
			bPressRestart = true;
		}
	}

	/// <summary>
	/// Unlike WinLevel, no level data is saved before the scene switch.
	/// </summary>
	void RestartLevel(){
		if (bPressRestart) {
			CursorManager.instance.SetCursorArrow ();
			AudioManager.audioManager.audioSourceUIFX.Stop();
			GameManager.SwitchScene (Tags.SCENE_STORE);
		}
	}

	public void OnLoseQuit(){
		if (!bPressQuit) {
			bPressButton = true;
			bPressQuit = true;
		}
	}

	void QuitLevel(){
		if (bPressQuit) {
			CursorManager.instance.SetCursorArrow ();
			AudioManager.audioManager.audioSourceUIFX.Stop();
			GameManager.SwitchScene (Tags.SCENE_MENU);
		}
	}

	/// <summary>
	/// Time is slowed to 0.0001 rather than stopped; HideAll and OnMenuResume restore it to 1.
	/// </summary>
	public void ShowMenu(){
		CursorManager.instance.SetCursorArrow ();
		// Pause
		Time.timeScale = 0.0001f;
		isShowMenu = true;
		ClearPanel ();
		pnMenu.SetActive (true);
		pnMenu.GetComponent<TweenAlpha> ().ResetToBeginning ();
		pnMenu.GetComponent<TweenAlpha> ().enabled = true;
		isShowDialog = true;
		cam.enableUserRotation = false;
	}

	/// <summary>
	/// Runs the same steps as OnMenuResume: aim cursor, normal time, every panel closed.
	/// </summary>
	public void HideAll(){
		CursorManager.instance.SetCursorAim ();
		Time.timeScale = 1f;
		isShowMenu = false;
		ClearPanel ();
	}

	public void OnMenuResume(){
		CursorManager.instance.SetCursorAim ();
		Time.timeScale = 1f;
		isShowMenu = false;
		ClearPanel ();
	}

	/// <summary>
	/// Leaves time slowed and isShowMenu set, so Escape from the controls panel goes to HideAll and
	/// resumes play.
	/// </summary>
	public void OnMenuControls(){
		ClearPanel ();
		pnControl.SetActive (true);
		pnControl.GetComponent<TweenAlpha> ().ResetToBeginning ();
		pnControl.GetComponent<TweenAlpha> ().enabled = true;
	}

	public void OnMenuQuit(){
		CursorManager.instance.SetCursorArrow ();
		AudioManager.audioManager.audioSourceUIFX.Stop();
		GameManager.SwitchScene (Tags.SCENE_MENU);
	}

	/// <summary>
	/// Returns to the menu without touching time, which stays slowed from ShowMenu.
	/// </summary>
	public void OnControlsClose(){
		isShowMenu = true;
		ClearPanel ();
		pnMenu.SetActive (true);
		pnMenu.GetComponent<TweenAlpha> ().ResetToBeginning ();
		pnMenu.GetComponent<TweenAlpha> ().enabled = true;
	}
}
