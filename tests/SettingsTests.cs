/*
 * Tests the options screen, saved settings, key bindings, music fading, saved progress and the
 * player profile. Each test starts with Host.Boot. Restart stands in for a second launch and
 * relies on PlayerPrefs outliving Engine.Reset, so values saved before it can be read back after.
 * OpenOptions and the other helpers build the scene objects the controllers expect, then step the
 * engine so they initialise before any assertion. Handlers are always called right after their
 * widget's value is set, the way a UI event would fire them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SettingsTests
{
	/// <summary>
	/// Labels in the "w x h @ rateHz" form the resolution list uses; the refresh rate is 60 because
	/// Res builds every size at 60.
	/// </summary>
	const string Res720 = "1280 x 720 @ 60Hz", Res1080 = "1920 x 1080 @ 60Hz";

	/// <summary>Starts the game again from the saved preferences, as a second launch does.</summary>
	static void Restart()
	{
		// Reset first, then Start, then a short run; Start would otherwise find the old scene's
		// objects still present.
		Engine.Reset();
		Scenes.Start();
		Engine.Run(0.1f);
	}

	static Resolution Res(int w, int h) { return new Resolution { width = w, height = h, refreshRate = 60 }; }

	static UIPopupList Popup(string name, params string[] items)
	{
		UIPopupList list = Scenes.Add<UIPopupList>(name);
		list.items.AddRange(items);
		return list;
	}

	/// <summary>
	/// Twenty-two labels, one per control row; the bindings test expects exactly that many texts.
	/// </summary>
	static UILabel[] Labels(string prefix)
	{
		UILabel[] labels = new UILabel[22];
		for (int i = 0; i < labels.Length; i++) labels[i] = Scenes.Label(prefix + i);
		return labels;
	}

	/// <summary>Opens the options scene from the menu with its objects built as the scene holds them.</summary>
	static OptionController OpenOptions()
	{
		// The step after OnOption lets the options scene load before its objects are built into
		// it.
		Host.Find<MenuController>().OnOption();
		Engine.Step();
		OptionController opt = null;
		// Collider starts active and the Video panel is the one shown, as in the scene;
		// OpenOptions' callers expect Collider to be off after opening and back on after OnBack.
		Host.Build(() => {
			GameObject go = new GameObject("Options");
			go.AddComponent<GameSettings>();
			opt = go.AddComponent<OptionController>();
			opt.pnCollider = Scenes.Panel("Collider", true);
			opt.pnObj = new[] { Scenes.Panel("Video", true), Scenes.Panel("Audio"), Scenes.Panel("Controls") };
			opt.btn = new[] { Scenes.Add<UIButton>("VideoTab").gameObject, Scenes.Add<UIButton>("AudioTab").gameObject, Scenes.Add<UIButton>("ControlsTab").gameObject };
			opt.lstResolution = Popup("Resolution");
			opt.lstAntialiasing = Popup("Antialiasing", "Off", "2x", "4x", "8x");
			opt.lstTextureQuality = Popup("Texture", "Full", "Half", "Quarter");
			opt.lstAnisotropic = Popup("Anisotropic", "Disable", "Enable", "ForceEnable");
			opt.lstShadow = Popup("Shadow", "Low", "Medium", "High", "VeryHigh");
			opt.chkFullscreen = Scenes.Add<UIToggle>("Fullscreen");
			opt.chkVSync = Scenes.Add<UIToggle>("VSync");
			opt.chkSeeThrough = Scenes.Add<UIToggle>("SeeThrough");
			opt.slbMasterVol = Scenes.Add<UISlider>("MasterVol");
			opt.slbMusicVol = Scenes.Add<UISlider>("MusicVol");
			opt.slbSoundVol = Scenes.Add<UISlider>("SoundVol");
			opt.lblcInput = Labels("Key");
		});
		// This step runs the controller's start-up, which fills the resolution list and loads
		// saved choices into the widgets.
		Engine.Step();
		return opt;
	}

	/// <summary>A panel tab: shows panel n only, then calls the tab's handler.</summary>
	static void ShowPanel(OptionController opt, int n)
	{
		// Exactly one panel is active afterwards, and OnChange reads which one that is.
		for (int i = 0; i < opt.pnObj.Length; i++) opt.pnObj[i].SetActive(i == n);
		opt.OnChange();
	}

	/// <summary>
	/// Each list value is set before its handler is called, because the handler reads the list's
	/// current value.
	/// </summary>
	static void Pick(OptionController opt, string res, string aa, string tex, string aniso, string shadow)
	{
		opt.lstResolution.value = res; opt.OnResolution();
		opt.lstAntialiasing.value = aa; opt.OnAntialiasing();
		opt.lstTextureQuality.value = tex; opt.OnTextureQuality();
		opt.lstAnisotropic.value = aniso; opt.OnAnisotropic();
		opt.lstShadow.value = shadow; opt.OnShadow();
	}

	[Fact]
	public void OptionsListLargeSizesApplyAndSaveChoicesAndGoBack()
	{
		Host.Boot();
		OptionController opt = OpenOptions();
		Assert.False(opt.pnCollider.activeSelf);
		// With the harness's default screen sizes the filtered list holds these four, and the
		// largest is selected when nothing is saved.
		Assert.Equal(new[] { Res720, "1366 x 768 @ 60Hz", "1600 x 900 @ 60Hz", Res1080 }, opt.lstResolution.items);
		Assert.Equal(Res1080, opt.lstResolution.value);
		Assert.Equal("2x", opt.lstAntialiasing.value);

		Pick(opt, Res720, "8x", "Half", "Enable", "VeryHigh");
		opt.chkFullscreen.value = false; opt.OnFullScreen();
		opt.chkVSync.value = true; opt.OnVSync();
		opt.OnApply();
		Assert.Equal(1280, Screen.width);
		Assert.Equal(720, Screen.height);
		Assert.False(Screen.fullScreen);
		Assert.Equal(8, QualitySettings.antiAliasing);
		// "Half" is index 1 in the texture list, and the applied texture limit is that index.
		Assert.Equal(1, QualitySettings.masterTextureLimit);
		Assert.Equal(AnisotropicFiltering.Enable, QualitySettings.anisotropicFiltering);
		Assert.Equal(ShadowResolution.VeryHigh, QualitySettings.shadowResolution);
		Assert.Equal(1, QualitySettings.vSyncCount);
		// Prefs hold list indexes. Res720 is 0, "8x" is 3, "Half" is 1, "Enable" is 1 and
		// "VeryHigh" is 3. The toggles are stored as 0 and 1. A -1 would mean the key was never
		// saved.
		Assert.Equal(new[] { 0, 3, 1, 1, 3, 0, 1 }, new[] { Tags.PF_IndexRes, Tags.PF_IndexAnti, Tags.PF_IndexTex,
			Tags.PF_IndexAni, Tags.PF_IndexSha, Tags.PF_BoolFull, Tags.PF_BoolVSync }.Select(k => PlayerPrefs.GetInt(k, -1)));

		// Volume sliders take effect at once; music plays at a quarter of its slider.
		AudioManager am = AudioManager.audioManager;
		opt.slbMasterVol.value = 0.5f; opt.OnMasterVolume();
		opt.slbMusicVol.value = 0.4f; opt.OnMusicVolume();
		opt.slbSoundVol.value = 0.3f; opt.OnSoundVolume();
		Assert.Equal(0.5f, AudioListener.volume);
		// The music slider of 0.4 gives 0.4 × 0.25 = 0.1. The comparison uses four decimal places
		// because the product is not exact in float.
		Assert.Equal(0.1f, am.musicSource.volume, 4);
		Assert.Equal(0.3f, am.audioSourceUIFX.volume);
		Assert.Equal(0.3f, am.sfxVolume);

		// Going back turns the collider on at once; the menu scene loads only after the following
		// step.
		opt.OnBack();
		Assert.True(opt.pnCollider.activeSelf);
		Engine.Step();
		Assert.Equal(Tags.SCENE_MENU, SceneManager.GetActiveScene().name);
		Assert.NotNull(Host.Find<MenuController>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ResolutionFilterAndSavedChoicesComeBackOnReopen()
	{
		Host.Boot();
		// 1279 x 720 sums to 1999 and is dropped, 1280 x 720 sums to 2000 and is kept once.
		Screen.resolutions = new[] { Res(1024, 768), Res(1279, 720), Res(1280, 720), Res(1280, 720), Res(1920, 1080) };
		OptionController opt = OpenOptions();
		// 1024 × 768 sums to 1792, below the kept range, so only two sizes remain, and the
		// duplicate 1280 × 720 appears once.
		Assert.Equal(new[] { Res720, Res1080 }, opt.lstResolution.items);

		Pick(opt, Res720, "4x", "Quarter", "Disable", "Low");
		opt.chkFullscreen.value = false; opt.OnFullScreen();
		opt.chkSeeThrough.value = true; opt.OnSeeThrough();
		opt.slbMasterVol.value = 0.3f; opt.OnMasterVolume();
		opt.OnApply();
		opt.OnBack();
		Engine.Step();
		// The screen is forced back to 1080 fullscreen, so the checks below prove that reopening
		// re-applies the saved 720 windowed mode.
		Screen.SetResolution(1920, 1080, true);

		opt = OpenOptions();
		Assert.Equal(new[] { Res720, "4x", "Quarter", "Disable", "Low" }, new[] { opt.lstResolution.value,
			opt.lstAntialiasing.value, opt.lstTextureQuality.value, opt.lstAnisotropic.value, opt.lstShadow.value });
		Assert.False(opt.chkFullscreen.value);
		Assert.True(opt.chkSeeThrough.value);
		Assert.Equal(0.3f, opt.slbMasterVol.value);
		Assert.Equal(1280, Screen.width);
		Assert.False(Screen.fullScreen);
		Assert.Equal(4, QualitySettings.antiAliasing);
		Assert.Equal(1, PlayerPrefs.GetInt(Tags.PF_BoolSeeThrough));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DefaultAndDismissActOnTheShownPanel()
	{
		Host.Boot();
		OptionController opt = OpenOptions();

		// Video: dismiss drops choices not applied, default sets the best settings and saves them.
		Pick(opt, Res720, "8x", "Half", "Disable", "Low");
		opt.OnDismiss();
		// Dismiss restores the last applied values, including the live antialiasing that
		// OnAntialiasing had changed to 8.
		Assert.Equal(Res1080, opt.lstResolution.value);
		Assert.Equal("2x", opt.lstAntialiasing.value);
		Assert.Equal(2, QualitySettings.antiAliasing);
		// Default on the video panel saves as well as applies. It stores index 2 ("4x") for
		// antialiasing and leaves the master volume at 1.
		opt.OnDefault();
		Assert.Equal(new[] { Res1080, "4x", "Full", "ForceEnable", "High" }, new[] { opt.lstResolution.value,
			opt.lstAntialiasing.value, opt.lstTextureQuality.value, opt.lstAnisotropic.value, opt.lstShadow.value });
		Assert.True(opt.chkVSync.value);
		Assert.Equal(4, QualitySettings.antiAliasing);
		Assert.Equal(1, QualitySettings.vSyncCount);
		Assert.Equal(2, PlayerPrefs.GetInt(Tags.PF_IndexAnti));
		Assert.Equal(1f, opt.slbMasterVol.value);

		// Audio: the same buttons now act on the volumes only.
		ShowPanel(opt, 1);
		// On the audio panel every tab button stays usable.
		Assert.All(opt.btn, b => Assert.True(b.GetComponent<UIButton>().isEnabled));
		opt.slbMasterVol.value = 0.2f; opt.OnMasterVolume();
		opt.OnDismiss();
		// Dismiss on the audio panel brings back the saved master volume of 1, both in the slider
		// and in AudioListener.
		Assert.Equal(1f, opt.slbMasterVol.value);
		Assert.Equal(1f, AudioListener.volume);
		opt.OnDefault();
		Assert.Equal(new[] { 0.8f, 0.8f, 0.8f }, new[] { opt.slbMasterVol.value, opt.slbMusicVol.value, opt.slbSoundVol.value });
		Assert.Equal(0.8f, AudioListener.volume);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat(Tags.PF_FlSoundVol));
		Assert.Equal("4x", opt.lstAntialiasing.value);

		// A volume moved but not applied stays unsaved when the video panel is dismissed.
		opt.slbMasterVol.value = 0.3f; opt.OnMasterVolume();
		ShowPanel(opt, 0);
		opt.OnDismiss();
		// Dismiss on the video panel leaves audio alone: the listener keeps the unsaved 0.3 while
		// the saved value stays 0.8.
		Assert.Equal(0.8f, PlayerPrefs.GetFloat(Tags.PF_FlMasterVol));
		Assert.Equal(0.3f, AudioListener.volume);

		// Controls: the tab buttons are locked while the panel shows.
		ShowPanel(opt, 2);
		Assert.All(opt.btn, b => Assert.False(b.GetComponent<UIButton>().isEnabled));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PressingANewKeyRebindsAControl()
	{
		Host.Boot();
		OptionController opt = OpenOptions();
		ShowPanel(opt, 2);
		DatacInput reload = Scenes.Add<DatacInput>("ReloadRow");
		reload.enumDataInput = DatacInput.eDataInput.Reload;
		// Index 8 is the Reload row, matching the "R" at position 8 of the bindings list checked
		// in the bindings test.
		Assert.Equal("R", opt.lblcInput[8].text);

		// ChangeKey waits for the next key press and shows it on the label; the 0.3 s run gives
		// that wait time to finish.
		opt.ChangeKey(reload, opt.lblcInput[8]);
		Host.Press(KeyCode.Mouse1);
		Host.Press(KeyCode.K);
		Engine.Run(0.3f);
		Assert.Equal("K", opt.lblcInput[8].text);
		Input.PressKey(KeyCode.K);
		// The new key works through cInput, not only on the label; K is released and stepped so
		// later key presses start clean.
		Assert.True(cInput.GetKeyDown("Reload"));
		Input.ReleaseKey(KeyCode.K);
		Engine.Step();

		// A second click on the row stops waiting for a key.
		opt.ChangeKey(reload, opt.lblcInput[8]);
		// The second call on the same row cancels the wait, so the J below changes nothing.
		opt.ChangeKey(reload, opt.lblcInput[8]);
		Host.Press(KeyCode.J);
		Engine.Run(0.3f);
		Assert.Equal("K", opt.lblcInput[8].text);

		// Default on the controls panel puts the game's keys back.
		opt.OnDefault();
		// Controls default restores the game's own keys in both the label and cInput.
		Assert.Equal("R", opt.lblcInput[8].text);
		Assert.Equal("R", cInput.GetText("Reload"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SavedResolutionPastTheListOpensOnTheLastSize()
	{
		Host.Boot();
		Screen.resolutions = new[] { Res(1024, 768), Res(1280, 720), Res(1366, 768), Res(1600, 900) };
		// After filtering, only 1280, 1366 and 1600 remain (1024 + 768 = 1792 is dropped), so
		// valid indexes are 0 to 2. The saved 9 is out of range.
		PlayerPrefs.SetInt(Tags.PF_IndexRes, 9);
		OptionController opt = OpenOptions();
		Assert.Empty(Engine.Errors);
		Assert.Equal("1600 x 900 @ 60Hz", opt.lstResolution.value);
		Assert.Equal(1600, Screen.width);
		// The out-of-range index is clamped to the last entry, 2, and that clamped value is saved
		// back.
		Assert.Equal(2, PlayerPrefs.GetInt(Tags.PF_IndexRes));
	}

	[Fact]
	public void GameActionsAreBoundToKeysAndShownOnTheControlsPanel()
	{
		Host.Boot();
		// Keys D and W and a negative scroll drive the Horizontal, Vertical and Zoom axes to 1, 1
		// and -1. All three are reset before the panel is built.
		Input.PressKey(KeyCode.D);
		Input.PressKey(KeyCode.W);
		Input.SetAxis("Mouse ScrollWheel", -1f);
		Assert.Equal(1f, cInput.GetAxis("Horizontal"));
		Assert.Equal(1f, cInput.GetAxis("Vertical"));
		Assert.Equal(-1f, cInput.GetAxis("Zoom"));
		Input.ReleaseKey(KeyCode.D);
		Input.ReleaseKey(KeyCode.W);
		Input.SetAxis("Mouse ScrollWheel", 0f);

		tmpInput panel = null;
		Host.Build(() => { panel = Scenes.Add<tmpInput>("Controls"); panel.lblcInput = Labels("Key"); });
		Engine.Step();
		// Each label shows its action's key name, with "" for rows bound to nothing; the order
		// matches the DatacInput row indexes.
		Assert.Equal(new[] { "W", "S", "A", "D", "LeftShift", "", "", "", "R", "LeftControl", "Q", "F", "X", "O", "M", "E",
			"Space", "G", "H", "Y", "C", "" }, panel.lblcInput.Select(l => l.text));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirstRunResetsBindingsOnceAndTurnsSeeThroughOff()
	{
		Host.Boot();
		// Boot records the binding-reset marker, so later launches keep custom keys.
		Assert.Equal(1, PlayerPrefs.GetInt(Tags.PF_FixInput));
		// cInput waits for the next key, and the K press below becomes the new binding.
		cInput.ChangeKey("Reload", 1);
		Host.Press(KeyCode.K);
		PlayerPrefs.SetInt(Tags.PF_BoolSeeThrough, 1);

		// With the marker present, a relaunch keeps K and leaves see-through on.
		Restart();
		Assert.Equal("K", cInput.GetText("Reload"));
		Assert.Equal(1, PlayerPrefs.GetInt(Tags.PF_BoolSeeThrough));

		// A save from before the fix: bindings reset and see-through off, once.
		PlayerPrefs.DeleteKey(Tags.PF_FixInput);
		// Without the marker, the launch resets Reload to R, turns see-through off and writes the
		// marker again, so this happens only once.
		Restart();
		Assert.Equal("R", cInput.GetText("Reload"));
		Assert.Equal(0, PlayerPrefs.GetInt(Tags.PF_BoolSeeThrough));
		Assert.Equal(1, PlayerPrefs.GetInt(Tags.PF_FixInput));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SceneMusicFadesInAndMenuMusicCarriesOn()
	{
		Host.Boot();
		// Saved volumes are set before Restart because they are read on launch.
		PlayerPrefs.SetFloat(Tags.PF_FlMasterVol, 0.6f);
		PlayerPrefs.SetFloat(Tags.PF_FlMusicVol, 0.4f);
		PlayerPrefs.SetFloat(Tags.PF_FlSoundVol, 0.5f);
		Restart();
		AudioManager am = AudioManager.audioManager;
		AudioSource music = am.musicSource;
		Assert.Equal(0.6f, AudioListener.volume);
		Assert.Equal(0.5f, am.sfxVolume);
		Assert.Equal("MenuMusic", music.clip.name);
		Assert.True(music.isPlaying);
		// Music starts near silent and reaches its target in about 3 s. The target is 0.4 × 0.25 =
		// 0.1.
		Assert.True(music.volume < 0.02f);
		Engine.Run(3f);
		Assert.Equal(0.1f, music.volume, 4);

		// The store keeps the menu track playing at full volume without fading again.
		GameManager.SwitchScene(Tags.SCENE_STORE);
		Engine.Run(0.1f);
		Assert.Equal("MenuMusic", music.clip.name);
		Assert.Equal(0.1f, music.volume, 4);

		// A gameplay scene switches to its own clip and fades it in from near silence.
		GameManager.SwitchScene(Tags.SCENE_GAMEPLAY1);
		Engine.Run(0.1f);
		Assert.Equal("GamePlayMusic1", music.clip.name);
		Assert.True(music.volume < 0.02f);
		Engine.Run(3f);
		Assert.Equal(0.1f, music.volume, 4);

		// FadeOutMusic brings the volume to 0 within 3 s but keeps playing; StopMusic is what
		// stops it.
		am.FadeOutMusic();
		Engine.Run(3f);
		Assert.Equal(0f, music.volume);
		am.StopMusic();
		Assert.False(music.isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MoneyLevelAndCharacterAreSavedAndLoaded()
	{
		Host.Boot();
		GameData gd = GameData.gameData;
		// A fresh save starts with 3000 money at level 1, with no character created.
		Assert.Equal(3000, gd.money);
		Assert.Equal(1, gd.curLevel);
		Assert.False(gd.createdChar);
		gd.IncMoney(700);
		gd.DecMoney(200);
		gd.CreatedCharacter();
		gd.SaveDataLevel();

		Restart();
		gd = GameData.gameData;
		// 3000 + 700 − 200 = 3500 survives the relaunch, and SaveDataLevel saved level 2, one past
		// the current level.
		Assert.Equal(3500, gd.money);
		Assert.Equal(2, gd.curLevel);
		Assert.True(gd.createdChar);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NewGameMoneyFloorAndLastLevelWrap()
	{
		Host.Boot();
		GameData gd = GameData.gameData;
		// A non-new game loads money below 3000 as it is.
		PlayerPrefs.SetInt(Tags.GD_Money, 1200);
		PlayerPrefs.SetInt(Tags.GD_CURRENT_LEVEL, 5);
		gd.LoadGameData();
		Assert.Equal(1200, gd.money);
		Assert.Equal(5, gd.curLevel);

		// After OnNewGame, loading gives 3000 and level 1; a saved 5000 then still loads as 5000.
		Host.Find<MenuController>().OnNewGame();
		gd.LoadGameData();
		Assert.Equal(3000, gd.money);
		Assert.Equal(1, gd.curLevel);
		PlayerPrefs.SetInt(Tags.GD_Money, 5000);
		gd.LoadGameData();
		Assert.Equal(5000, gd.money);

		gd.isNewGame = false;
		gd.createdChar = true;
		// Saving from maxLevel − 1 stores maxLevel. Saving again at maxLevel wraps to level 1,
		// marks a new game and clears the created character.
		gd.curLevel = gd.maxLevel - 1;
		gd.SaveDataLevel();
		Assert.Equal(gd.maxLevel, PlayerPrefs.GetInt(Tags.GD_CURRENT_LEVEL));
		Assert.False(gd.isNewGame);
		gd.SaveDataLevel();
		Assert.Equal(1, gd.curLevel);
		Assert.Equal(1, PlayerPrefs.GetInt(Tags.GD_CURRENT_LEVEL));
		Assert.True(gd.isNewGame);
		Assert.False(gd.createdChar);

		// A test build starts and wraps at its chosen level.
		gd.testLevel = true;
		// With testLevel on, the wrap goes to startAtLevel (4), and a saved level of 9 also loads
		// as 4.
		gd.startAtLevel = 4;
		gd.curLevel = gd.maxLevel;
		gd.SaveDataLevel();
		Assert.Equal(4, PlayerPrefs.GetInt(Tags.GD_CURRENT_LEVEL));
		PlayerPrefs.SetInt(Tags.GD_CURRENT_LEVEL, 9);
		gd.LoadDataLevel();
		Assert.Equal(4, gd.curLevel);
	}

	/// <summary>
	/// Three hidden-or-shown variants under the profile, for each body slot.
	/// </summary>
	static GameObject[] Parts(string prefix, Transform parent)
	{
		GameObject[] parts = new GameObject[3];
		for (int i = 0; i < 3; i++) parts[i] = Scenes.Add<Transform>(prefix + i, parent).gameObject;
		return parts;
	}

	static int Shown(GameObject[] parts)
	{
		// Returns the index of the only active part; zero or several active parts give -1.
		return parts.Count(p => p.activeSelf) == 1 ? System.Array.FindIndex(parts, p => p.activeSelf) : -1;
	}

	[Fact]
	public void ProfileAppliesSavedCharacterWeaponsBuddyAndSeeThrough()
	{
		Host.Boot();
		string[] keys = { Tags.PF_Head, Tags.PF_Scarf, Tags.PF_Body, Tags.PF_Equip, Tags.PF_Legs, Tags.PF_Skin,
			Tags.PF_CurrentPriWeapon, Tags.PF_CurrentSecWeapon, Tags.PF_CurrentBuddy, Tags.PF_BoolSeeThrough };
		// Slot indexes pick the shown part and the skin texture. The weapon and buddy values are
		// copied as they are, and a see-through value of 1 turns the system on.
		int[] saved = { 2, 1, 0, 2, 1, 2, 3, 1, 2, 1 };
		for (int i = 0; i < keys.Length; i++) PlayerPrefs.SetInt(keys[i], saved[i]);
		Texture[] skins = { new Texture2D(8, 8), new Texture2D(8, 8), new Texture2D(8, 8) };
		PlayerProfile p = null;
		InitTexBuddy buddy = null;
		SeeThroughSystem see = null;
		Host.Build(() => {
			see = Scenes.Add<SeeThroughSystem>("SeeThrough");
			// See-through starts disabled so that the assertion below shows the profile enabling
			// it.
			see.enabled = false;
			p = Scenes.Add<PlayerProfile>("Player");
			p.objHead = Parts("Head", p.transform);
			p.objScarf = Parts("Scarf", p.transform);
			p.objBody = Parts("Body", p.transform);
			p.objEquip = Parts("Equip", p.transform);
			p.objLegs = Parts("Legs", p.transform);
			p.objSkin = skins;
			p.mat = new Material();
			buddy = Scenes.Add<InitTexBuddy>("Buddy");
			buddy.objSkin = skins;
			buddy.mat = new Material();
		});
		Engine.Step();
		// Each slot shows only the part at its saved index.
		Assert.Equal(new[] { 2, 1, 0, 2, 1 }, new[] { p.objHead, p.objScarf, p.objBody, p.objEquip, p.objLegs }.Select(Shown));
		// Skin 2 becomes the main texture of both the player's and the buddy's material.
		Assert.Same(skins[2], p.mat.mainTexture);
		Assert.Same(skins[2], buddy.mat.mainTexture);
		Assert.Equal(3, p.weaponPri);
		Assert.Equal(1, p.weaponSec);
		Assert.Equal(2, p.buddyID);
		Assert.True(see.enabled);
		Assert.Equal(GameData.gameData.money, p.GetMoney());
		Assert.Empty(Engine.Errors);
	}
}
