// The menu-side screens: boot and scene switching, main menu, languages, intro, customization, store, story and
// end story, loading and credits, driven through the handlers their buttons call.
using System;
using AutoLocalization;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Host;

/// <summary>
/// Screens are reached by booting to the menu or by switching scenes, then driven through the same
/// handlers their buttons call; each test ends by checking that the engine logged no errors.
/// </summary>
public class ScreenTests
{
	/// <summary>Switches scene and runs the frame that starts the new scene's objects.</summary>
	static T Open<T>(string scene) where T : UnityEngine.Object
	{
		GameManager.SwitchScene(scene);
		Engine.Step();
		// One Step is enough for Scene() to report the new scene; values set when a screen starts,
		// such as labels and pnCollider, need this second Step.
		Engine.Step();
		return Host.Find<T>();
	}

	/// <summary>
	/// -99 tells an unset key apart from the 0 and -1 values the tests expect.
	/// </summary>
	static int Pref(string key) { return PlayerPrefs.GetInt(key, -99); }

	/// <summary>The bar is held at the end once it has been hidden and shown again, until the writer finishes.</summary>
	static void Pins(UIScrollBar bar, Action update, Action writerFinished)
	{
		// While the bar is visible, a value set by the user stays after an update.
		bar.value = 0.3f;
		update();
		Assert.Equal(0.3f, bar.value);
		bar.alpha = 0f;
		update();
		bar.alpha = 1f;
		update();
		Assert.Equal(1f, bar.value);
		// Once the writer has finished, the bar is free again, and 0.3 survives the update.
		writerFinished();
		bar.value = 0.3f;
		update();
		Assert.Equal(0.3f, bar.value);
	}

	[Fact]
	public void BootKeepsTheManagersAndSwitchesScenesWithAFadeIn()
	{
		// Fresh clears state so the boot runs from the first scene.
		Host.Fresh();
		Scenes.Start();
		// Boot opens the main scene and moves to the menu on the next frame.
		Assert.Equal(Tags.SCENE_MAIN, Scene());
		GameObject managers = GameObject.Find("GameManager");
		Engine.Step();
		Assert.Equal(Tags.SCENE_MENU, Scene());
		Assert.NotNull(Host.Find<MenuController>());

		// Switching scenes destroys the menu's objects but keeps the managers object.
		GameManager.SwitchScene(Tags.SCENE_STORE);
		Engine.Step();
		Assert.Equal(Tags.SCENE_STORE, Scene());
		Assert.Null(Host.Find<MenuController>());
		// GameData, AudioManager and the Steam stats all live on that single kept object.
		Assert.Same(managers, GameObject.Find("GameManager"));
		Assert.Same(managers, GameData.gameData.gameObject);
		Assert.Same(managers, AudioManager.audioManager.gameObject);
		Assert.Same(managers, SteamStatsAndAchievements.instance.gameObject);
		// The fade-in lowers GUI alpha by 0.2 a second from 1: 0.9 after 0.5 s and 0.8 after 1 s.
		Engine.Run(0.5f);
		Assert.Equal(0.9f, GUI.color.a, 3);
		Engine.Run(0.5f);
		Assert.Equal(0.8f, GUI.color.a, 3);

		// Scene buttons work on their own: quit requests that the application close, and start
		// loads the scene named "GamePlay".
		SceneController buttons = Scenes.Add<SceneController>("Buttons");
		buttons.clickQuit();
		Assert.True(Application.quitRequested);
		buttons.clickStart();
		Engine.Step();
		Assert.Equal("GamePlay", Scene());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuRoutesToItsScreensAndEnablesResumeOnceACharacterExists()
	{
		// Before any character exists, Resume is disabled and shown in the disabled colour.
		MenuController menu = Host.Boot();
		AudioManager am = AudioManager.audioManager;
		Assert.False(menu.btnResume.enabled);
		Assert.Equal((Color)menu.disabledColor, menu.lblResume.color);
		// A second hover with no OnHoverOut in between plays no new sound; after a hover-out, the
		// next hover plays it again.
		menu.OnHover();
		menu.OnHover();
		Assert.Equal(1, Played(am.SoundHover));
		menu.OnHoverOut();
		menu.OnHover();
		Assert.Equal(2, Played(am.SoundHover));
		// A click plays the apply sound.
		menu.OnClick();
		Assert.Equal(1, Played(am.SoundApply));

		// New game turns on the click-blocking collider, opens the intro on the next frame and
		// marks the game as new.
		menu.OnNewGame();
		Assert.True(menu.pnCollider.activeSelf);
		Engine.Step();
		Assert.Equal(Tags.SCENE_INTRO, Scene());
		Assert.True(GameData.gameData.isNewGame);
		// Training goes through the loading screen with isTraining set, and reopening the menu
		// clears isTraining.
		Open<MenuController>(Tags.SCENE_MENU).OnTraining();
		Engine.Step();
		Assert.Equal(Tags.SCENE_LOADING, Scene());
		Assert.True(GameData.gameData.isTraining);
		menu = Open<MenuController>(Tags.SCENE_MENU);
		Assert.False(GameData.gameData.isTraining);
		menu.OnOption();
		Engine.Step();
		Assert.Equal(Tags.SCENE_OPTIONS, Scene());
		Open<MenuController>(Tags.SCENE_MENU).OnCredit();
		Engine.Step();
		Assert.Equal(Tags.SCENE_CREDITS, Scene());

		// Once a character is created, Resume is enabled and goes to the store, clearing
		// isNewGame.
		GameData.gameData.CreatedCharacter();
		menu = Open<MenuController>(Tags.SCENE_MENU);
		Assert.True(menu.btnResume.enabled);
		Assert.Equal((Color)menu.enabledColor, menu.lblResume.color);
		menu.OnResume();
		Engine.Step();
		Assert.Equal(Tags.SCENE_STORE, Scene());
		Assert.False(GameData.gameData.isNewGame);
		// Quit from the menu also requests that the application close.
		Open<MenuController>(Tags.SCENE_MENU).OnQuit();
		Assert.True(Application.quitRequested);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LanguageChangeRefreshesLabelsAndImagesAndIsRemembered()
	{
		// These labels and the sprite are created after boot and still follow each language
		// change.
		MenuController menu = Host.Boot();
		UILabel newGame = GameObject.Find("NewGame").GetComponent<UILabel>();
		UILabel tip = null;
		UI2DSprite logo = null;
		// Two distinct sprites are used so that Assert.Same can tell which language's image is
		// shown.
		Sprite en = new Sprite(), th = new Sprite();
		Host.Build(() =>
		{
			tip = Scenes.Label("Tip", LocalizedTextKey.tutorial_flashlight_swap);
			logo = Scenes.Add<UI2DSprite>("Logo");
			ImageLocalizer image = logo.gameObject.AddComponent<ImageLocalizer>();
			image.SetSprite(AvailableLanguage.English, en);
			image.SetSprite(AvailableLanguage.Thai, th);
		});
		Assert.Equal("New Game", newGame.text);
		Assert.Equal("Press F to switch the flashlight on and off.\n\nPress X to swap your gun.", tip.text);
		Assert.Same(en, logo.sprite2D);

		// Each call toggles between English and Thai.
		menu.OnChangeLanguages();
		Assert.Equal("เกมใหม่", newGame.text);
		// Thai text is shown in its adjusted form, not as the raw string, and with the Thai font.
		Assert.Equal(ThaiFontAdjuster.Adjust("กด F เพื่อเปิดและปิดไฟฉาย\n\nกด X เพื่อสลับปืน"), tip.text);
		Assert.Contains('\uF701', tip.text);
		Assert.Equal("Thai", tip.trueTypeFont.name);
		Assert.Same(th, logo.sprite2D);
		Assert.Equal("Thai", PlayerPrefs.GetString("UNI_LOCALIZATION_CURRENT_LANGUAGE_SAVE_KEY"));

		// The second call returns to English and saves that choice.
		menu.OnChangeLanguages();
		Assert.Equal("New Game", newGame.text);
		Assert.Same(en, logo.sprite2D);
		Assert.Equal("English", PlayerPrefs.GetString("UNI_LOCALIZATION_CURRENT_LANGUAGE_SAVE_KEY"));
		// Each language change plays the apply sound once, so two changes play it twice.
		Assert.Equal(2, Played(AudioManager.audioManager.SoundApply));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ImageFallsBackToTheDefaultLanguageAndKeyNamesFollowTheBindings()
	{
		// Only an English sprite is set, so switching to Thai keeps showing it.
		Host.Boot();
		UI2DSprite logo = Scenes.Add<UI2DSprite>("Logo");
		Sprite en = new Sprite();
		logo.gameObject.AddComponent<ImageLocalizer>().SetSprite(AvailableLanguage.English, en);
		LocalizationData.Entity.ChangeLanguage(AvailableLanguage.Thai);
		Assert.Same(en, logo.sprite2D);

		LocalizationData.Entity.ChangeLanguage(AvailableLanguage.English);
		// Pressing UpArrow here rebinds MoveForward, and RightArrow does the same for MoveRight.
		cInput.ChangeKey("MoveForward", 1);
		Host.Press(KeyCode.UpArrow);
		cInput.ChangeKey("MoveRight", 1);
		Host.Press(KeyCode.RightArrow);
		UILabel move = null;
		Host.Build(() => move = Scenes.Label("Move", LocalizedTextKey.tutorial_move));
		// The tutorial text is built from the current bindings; the two keys not changed stay at A
		// and S.
		Assert.Equal("Press UpArrow A S RightArrow to move.", move.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void IntroSkipsToCustomizationAndPinsItsScrollbar()
	{
		// Two frames open the intro and run its start.
		MenuController menu = Host.Boot();
		menu.OnNewGame();
		Engine.Step();
		Engine.Step();
		IntroController intro = Host.Find<IntroController>();
		// The collider starts off, so the intro accepts clicks.
		Assert.False(intro.pnCollider.activeSelf);
		Pins(intro.vScrollbar, intro.UpdateVerticalScrollbar, intro.WriterFinished);
		// Skip turns on the collider, goes to customization on the next frame and plays the feed
		// sound once.
		intro.OnSkip();
		Assert.True(intro.pnCollider.activeSelf);
		Engine.Step();
		Assert.Equal(Tags.SCENE_CUSTOMIZE, Scene());
		Assert.Equal(1, Played(AudioManager.audioManager.SoundFeed));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CustomizationStepsPartsTurnsTheModelAndConfirmsTheCharacter()
	{
		Host.Boot();
		// Head starts at TYPE 1 and the scarf at NONE.
		CustomizeController c = Open<CustomizeController>(Tags.SCENE_CUSTOMIZE);
		Assert.Equal("TYPE 1", c.lblTypeHead.text);
		Assert.Equal("NONE", c.lblTypeScarf.text);
		// Going back from the first head wraps to the third, and only that head is shown.
		c.OnHeadPrev();
		Assert.Equal("TYPE 3", c.lblTypeHead.text);
		Assert.Single(c.objHead, o => o.activeSelf);
		Assert.True(c.objHead[2].activeSelf);
		// NONE is the step just before the scarf's TYPE 1.
		c.OnScarfNext();
		Assert.Equal("TYPE 1", c.lblTypeScarf.text);
		// Three steps forward land the equipment on NONE.
		c.OnEquipNext();
		c.OnEquipNext();
		c.OnEquipNext();
		Assert.Equal("NONE", c.lblTypeEquip.text);
		// Skin TYPE 2 puts texture objSkin[1] on the material.
		c.OnSkinNext();
		Assert.Equal("TYPE 2", c.lblTypeSkin.text);
		Assert.Same(c.objSkin[1], c.mat.mainTexture);
		// Reset restores the first head, no scarf and the first skin.
		c.OnReset();
		Assert.True(c.objHead[0].activeSelf);
		Assert.Equal("TYPE 1", c.lblTypeHead.text);
		Assert.Equal("NONE", c.lblTypeScarf.text);
		Assert.Same(c.objSkin[0], c.mat.mainTexture);

		// Random picks any parts; each label reads TYPE index+1 for the part that is shown.
		c.OnRandom();
		int head = Array.FindIndex(c.objHead, o => o.activeSelf);
		int legs = Array.FindIndex(c.objLegs, o => o.activeSelf);
		int skin = Array.IndexOf(c.objSkin, c.mat.mainTexture);
		Assert.Single(c.objHead, o => o.activeSelf);
		Assert.Equal("TYPE " + (head + 1), c.lblTypeHead.text);
		Assert.Equal("TYPE " + (legs + 1), c.lblTypeLegs.text);
		Assert.Equal("TYPE " + (skin + 1), c.lblTypeSkin.text);

		// The model carries DragMouse and is turned by dragging with the left button.
		Transform model = Host.Find<DragMouse>().transform;
		// The press lands just below the screen centre.
		Input.MoveMouse(Screen.width / 2f, Screen.height / 2f - 20f);
		Input.SetAxis("Mouse X", 1f);
		Input.PressMouse(0);
		Engine.Step();
		Engine.Step();
		Input.ReleaseMouse(0);
		Engine.Step();
		// Two held frames with Mouse X at 1 leave the model near 346° of yaw.
		Assert.InRange(model.eulerAngles.y, 345.5f, 346.5f);

		// Confirm saves the chosen indices and the created flag, then opens the store.
		c.OnConfirm();
		Engine.Step();
		Assert.Equal(Tags.SCENE_STORE, Scene());
		Assert.Equal(head, Pref(Tags.PF_Head));
		Assert.Equal(legs, Pref(Tags.PF_Legs));
		Assert.Equal(skin, Pref(Tags.PF_Skin));
		Assert.Equal(Array.FindIndex(c.objScarf, o => o.activeSelf), Pref(Tags.PF_Scarf));
		Assert.Equal(1, Pref(Tags.GD_CreatedChar));
		Assert.True(GameData.gameData.createdChar);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StoreResetsANewGameAndBuysAndSelectsWeaponsAndBuddies()
	{
		Host.Boot();
		// The pref values that a new game must reset are set first.
		PlayerPrefs.SetInt(Tags.PF_UnlockWeapon3, 1);
		PlayerPrefs.SetInt(Tags.PF_CurrentPriWeapon, 2);
		PlayerPrefs.SetInt(Tags.PF_UnlockBuddy2, 1);
		PlayerPrefs.SetInt(Tags.PF_CurrentBuddy, 1);
		// With isNewGame set, opening the store resets the unlocks, selections and money checked
		// below.
		GameData.gameData.isNewGame = true;
		StoreController s = Open<StoreController>(Tags.SCENE_STORE);
		// After the reset only weapon 1 is unlocked, the primary is 0, no buddy is chosen and
		// there is 3000 money.
		Assert.Equal(1, Pref(Tags.PF_UnlockWeapon1));
		Assert.Equal(0, Pref(Tags.PF_UnlockWeapon3));
		Assert.Equal(0, Pref(Tags.PF_CurrentPriWeapon));
		Assert.Equal(0, Pref(Tags.PF_UnlockBuddy2));
		Assert.Equal(-1, Pref(Tags.PF_CurrentBuddy));
		Assert.Equal("M4", s.lblTypePri.text);
		Assert.Equal("0$", s.lblPrice.text);
		Assert.Equal("3000$", s.lblMoney.text);
		Assert.False(s.btnUnlock.activeSelf);
		Assert.False(s.btnSelect.activeSelf);

		// AK costs 1000 and shows its own stat bars.
		s.OnNext();
		Assert.Equal("AK", s.lblTypePri.text);
		Assert.Equal("1000$", s.lblPrice.text);
		Assert.Equal(0.4f, s.damagePri.value);
		Assert.Equal(0.3f, s.rangePri.value);
		Assert.Equal(0.8f, s.fireratePri.value);
		Assert.Equal(0.5f, s.accuracyPri.value);
		Assert.True(s.btnUnlock.activeSelf);
		// 3000 - 1000 leaves 2000, which is also saved.
		s.OnUnlockWeapon();
		Assert.Equal("2000$", s.lblMoney.text);
		Assert.Equal(2000, Pref(Tags.GD_Money));
		Assert.Equal(1, Pref(Tags.PF_UnlockWeapon2));
		// The bought weapon becomes the primary at once, so neither button is shown.
		Assert.Equal(1, Pref(Tags.PF_CurrentPriWeapon));
		Assert.False(s.btnUnlock.activeSelf);
		Assert.False(s.btnSelect.activeSelf);
		// An owned weapon that is not current shows Select.
		s.OnPrev();
		Assert.True(s.btnSelect.activeSelf);
		s.OnSelectWeapon();
		Assert.Equal(0, Pref(Tags.PF_CurrentPriWeapon));
		Assert.False(s.btnSelect.activeSelf);

		// The secondary tab shows its own bar values for the same M4.
		s.OnTabSecondary();
		Assert.Equal("M4", s.lblTypeSec.text);
		Assert.Equal(0.3f, s.damageSec.value);
		// 2000 - 1500 for Buddy 1 leaves 500, and the buddy becomes current (0).
		s.OnTabBuddy();
		Assert.Equal("Buddy 1", s.lblTypeBuddy.text);
		Assert.Equal("1500$", s.lblBuddyPrice.text);
		Assert.True(s.btnUnlockBuddy.activeSelf);
		s.OnUnlockBuddy();
		Assert.Equal("500$", s.lblMoney.text);
		Assert.Equal(1, Pref(Tags.PF_UnlockBuddy1));
		Assert.Equal(0, Pref(Tags.PF_CurrentBuddy));
		// After OnTabWeapon, OnNext moves the secondary list and leaves the primary at M4.
		s.OnTabWeapon();
		s.OnNext();
		Assert.Equal("AK", s.lblTypeSec.text);
		Assert.Equal("M4", s.lblTypePri.text);
		// The unlock stats are read after a frame.
		Engine.Step();
		Assert.Equal(1, Stat("Unlock_weapon_ct"));
		Assert.Equal(1, Stat("Unlock_buddy_ct"));

		// Play opens the story.
		s.OnPlay();
		Engine.Step();
		Assert.Equal(Tags.SCENE_STORY, Scene());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StoreTakesMoneyOnlyWhenThereIsEnoughAndWrapsAround()
	{
		Host.Boot();
		// LoadGameData reads the 999 that was just saved.
		PlayerPrefs.SetInt(Tags.GD_Money, 999);
		GameData.gameData.LoadGameData();
		StoreController s = Open<StoreController>(Tags.SCENE_STORE);
		AudioManager am = AudioManager.audioManager;
		// Going back from M4 wraps to the last weapon, SSG3000.
		s.OnPrev();
		Assert.Equal("SSG3000", s.lblTypePri.text);
		Assert.Equal("4500$", s.lblPrice.text);
		s.OnNext();
		Assert.Equal("M4", s.lblTypePri.text);
		// AK costs 1000, which 999 cannot pay.
		s.OnNext();
		// A refused purchase keeps the money and the lock and plays only the cannot sound.
		s.OnUnlockWeapon();
		Assert.Equal(999, GameData.gameData.money);
		Assert.Equal(0, Pref(Tags.PF_UnlockWeapon2));
		Assert.True(s.btnUnlock.activeSelf);
		Assert.Equal(1, Played(am.SoundCannot));
		Assert.Equal(0, Played(am.SoundUnlock));
		// Exactly 1000 is enough, leaving 0.
		GameData.gameData.IncMoney(1);
		s.OnUnlockWeapon();
		Assert.Equal(0, GameData.gameData.money);
		Assert.Equal(1, Pref(Tags.PF_UnlockWeapon2));

		// Going back from the first buddy wraps to Buddy 3, and going forward from it wraps to
		// Buddy 1.
		s.OnTabBuddy();
		s.OnPrev();
		Assert.Equal("Buddy 3", s.lblTypeBuddy.text);
		// With 0 money the buddy purchase is refused.
		s.OnUnlockBuddy();
		Assert.Equal(0, Pref(Tags.PF_UnlockBuddy3));
		Assert.Equal(2, Played(am.SoundCannot));
		s.OnNext();
		Assert.Equal("Buddy 1", s.lblTypeBuddy.text);

		// Back returns to the menu.
		s.OnBack();
		Engine.Step();
		Assert.Equal(Tags.SCENE_MENU, Scene());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StoreOpensOnTheSavedWeapon()
	{
		Host.Boot();
		// No new-game reset happens here, so the saved primary 2 is kept.
		PlayerPrefs.SetInt(Tags.PF_CurrentPriWeapon, 2);
		PlayerPrefs.SetInt(Tags.PF_UnlockWeapon3, 1);
		StoreController s = Open<StoreController>(Tags.SCENE_STORE);
		// The store opens on MP5, shows its model and hides M4's.
		Assert.Equal("MP5", s.lblTypePri.text);
		Assert.Equal("1200$", s.lblPrice.text);
		Assert.True(s.objWeaponPri[2].activeSelf);
		Assert.False(s.objWeaponPri[0].activeSelf);
		// The current weapon hides Select.
		Assert.False(s.btnSelect.activeSelf);
		// The weapon after MP5 is Shotgun.
		s.OnNext();
		Assert.Equal("Shotgun", s.lblTypePri.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BuyingThePkmOnTheSecondaryTabCountsItsAchievement()
	{
		Host.Boot();
		// 5000 money is enough for the PKM here.
		PlayerPrefs.SetInt(Tags.GD_Money, 5000);
		GameData.gameData.LoadGameData();
		StoreController s = Open<StoreController>(Tags.SCENE_STORE);
		s.OnTabSecondary();
		// PKM is six steps after M4 in the secondary list.
		for (int i = 0; i < 6; i++) s.OnNext();
		Assert.Equal("PKM", s.lblTypeSec.text);
		s.OnUnlockWeapon();
		// The stat and the Rambo achievement are read after a frame.
		Engine.Step();
		bool rambo;
		SteamUserStats.GetAchievement("Rambo", out rambo);
		Assert.Equal(1, Stat("Unlock_pkm"));
		Assert.True(rambo);
		Assert.Empty(Engine.Errors);
	}

	static EndStoryController EndStory()
	{
		// The end-story fields are filled by hand, and the sceneLoaded handler below calls this
		// when that scene loads.
		EndStoryController e = Scenes.Add<EndStoryController>("EndStory");
		e.pnCollider = Scenes.Panel("Collider");
		e.vScrollbar = Scenes.Add<UIScrollBar>("Scrollbar");
		e.dataStory = Scenes.StoryData(LocalizedTextKey.end_story_chapter, LocalizedTextKey.end_story_level_name, LocalizedTextKey.end_story_text);
		e.lblChapter = Scenes.LocalizedLabel("Chapter");
		e.lblNameLevel = Scenes.LocalizedLabel("LevelName");
		e.lblStory = Scenes.LocalizedLabel("StoryText");
		return e;
	}

	[Fact]
	public void StoryShowsTheCurrentLevelAndSkipsOn()
	{
		Host.Boot();
		// Level 2 decides which chapter and level name the story shows.
		GameData.gameData.curLevel = 2;
		LocalizationData.Entity.ChangeLanguage(AvailableLanguage.Thai);
		StoryController story = Open<StoryController>(Tags.SCENE_STORY);
		Assert.False(story.pnCollider.activeSelf);
		// The chapter label carries the level number.
		Assert.Equal("บทที่ 2", story.lblChapter.text);
		Assert.Equal("ตัวประกัน", story.lblNameLevel.text);
		// Changing the language updates the open story without reopening it.
		LocalizationData.Entity.ChangeLanguage(AvailableLanguage.English);
		Assert.Equal("The Hostage", story.lblNameLevel.text);
		Assert.Equal("A survivor is trapped in the old factory.\n\nKill the zombies and bring the survivor out alive.", story.lblStory.text);
		// The story and end-story scrollbars follow the same pin rule.
		Pins(story.vScrollbar, story.UpdateVerticalScrollbar, story.WriterFinished);
		story.OnSkip();
		Engine.Step();
		Assert.Equal(Tags.SCENE_LOADING, Scene());

		// The handler builds the end-story controller whenever that scene loads.
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == Tags.SCENE_ENDSTORY) EndStory(); };
		EndStoryController end = Open<EndStoryController>(Tags.SCENE_ENDSTORY);
		Assert.False(end.pnCollider.activeSelf);
		Assert.Equal("Epilogue", end.lblChapter.text);
		Assert.Equal("Escape", end.lblNameLevel.text);
		Assert.StartsWith("The boat carried us away from the burning town.\n\nWe are alive", end.lblStory.text);
		Pins(end.vScrollbar, end.UpdateVerticalScrollbar, end.WriterFinished);
		end.OnSkip();
		Engine.Step();
		Assert.Equal(Tags.SCENE_MENU, Scene());
		// Each skip plays the feed sound once: two in all.
		Assert.Equal(2, Played(AudioManager.audioManager.SoundFeed));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LoadingOpensTheTrainingOrTheCurrentLevelAfterOneSecond()
	{
		MenuController menu = Host.Boot();
		// Training keeps the loading screen for 1 s and then opens GAMEPLAY0.
		menu.OnTraining();
		Engine.Step();
		Engine.Run(0.9f);
		Assert.Equal(Tags.SCENE_LOADING, Scene());
		Engine.Run(0.2f);
		Assert.Equal(Tags.SCENE_GAMEPLAY0, Scene());

		// Outside training, curLevel 3 opens GAMEPLAY3.
		GameData.gameData.isTraining = false;
		GameData.gameData.curLevel = 3;
		Open<LoadingController>(Tags.SCENE_LOADING);
		Engine.Run(1.1f);
		Assert.Equal(Tags.SCENE_GAMEPLAY3, Scene());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CreditsSwitchPagesAndGoBackToTheMenu()
	{
		MenuController menu = Host.Boot();
		// The credits controller and its pages are built by hand when the credits scene loads.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name != Tags.SCENE_CREDITS) return;
			CreditController credits = Scenes.Add<CreditController>("Credits");
			credits.pnCollider = Scenes.Panel("Collider");
			credits.pnCredits1 = Scenes.Panel("Page1", true);
			credits.pnCredits2 = Scenes.Panel("Page2");
			credits.lblSwitchButton = Scenes.Label("More");
		};
		// The first Step loads the scene and the second starts the controller.
		menu.OnCredit();
		Engine.Step();
		Engine.Step();
		CreditController c = Host.Find<CreditController>();
		// Page 1 shows first, with ">>" on the button.
		Assert.Equal(">>", c.lblSwitchButton.text);
		// OnMore swaps between the two pages and flips the arrow each time.
		c.OnMore();
		Assert.False(c.pnCredits1.activeSelf);
		Assert.True(c.pnCredits2.activeSelf);
		Assert.Equal("<<", c.lblSwitchButton.text);
		c.OnMore();
		Assert.True(c.pnCredits1.activeSelf);
		Assert.False(c.pnCredits2.activeSelf);
		Assert.Equal(">>", c.lblSwitchButton.text);
		// Back returns to the menu and plays the feed sound once.
		c.OnBack();
		Engine.Step();
		Assert.Equal(Tags.SCENE_MENU, Scene());
		Assert.Equal(1, Played(AudioManager.audioManager.SoundFeed));
		Assert.Empty(Engine.Errors);
	}
}
