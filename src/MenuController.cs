/*
 * Drives the main menu buttons. Each navigation handler sets the GameData flag the next scene
 * reads, activates pnCollider, and switches scenes through GameManager. Start enables Resume only
 * when a character has been created, and it clears the training flag.
 */
using UnityEngine;
using AutoLocalization;

public class MenuController : MonoBehaviour {

	public 	GameObject 			pnCollider;

	public UnityEngine.Color32		disabledColor;
	public UnityEngine.Color32		enabledColor;

	public UIButton btnResume;
	public UILabel	lblResume;

	public GameObject objLang;

	public int idLanguages;

	bool isHover;

	// Use this for initialization
	void Start () 
	{
		
		// Stays inactive until a button handler turns it on.
		pnCollider.SetActive(false);
		if (GameData.gameData.createdChar)
		{
			btnResume.enabled = true;
			lblResume.color = enabledColor;
		}
		else
		{
			btnResume.enabled = false;
			lblResume.color =disabledColor;
		}
		
		// Cleared here so the loading scene picks its level by curLevel unless Training is chosen.
		GameData.gameData.isTraining = false;

		// Read at start so OnChangeLanguages cycles onward from the language currently in use.
		idLanguages = SingletonScriptableObject<LocalizationData>.Entity.GetLanguageID();


		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick()
	{
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundApply, AudioManager.audioManager.sfxVolume);
	}

	public void OnHover()
	{
		// isHover stops the hover sound from replaying until OnHoverOut resets it.
		if (!isHover)
		{
			isHover = true;
			AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundHover, AudioManager.audioManager.sfxVolume);
		}
		

	}

	public void OnHoverOut()
	{
		isHover = false;
	}

	public void OnResume()
	{
		GameData.gameData.isNewGame = false;
		pnCollider.SetActive(true);
		GameManager.SwitchScene(Tags.SCENE_STORE);
		
	}
	
	public void OnNewGame()
	{
		GameData.gameData.isNewGame = true;
		pnCollider.SetActive(true);
		GameManager.SwitchScene(Tags.SCENE_INTRO);
	}
	
	public void OnTraining()
	{
		GameData.gameData.isTraining = true;
		pnCollider.SetActive(true);
		GameManager.SwitchScene(Tags.SCENE_LOADING);
	}
	
	public void OnOption()
	{
		pnCollider.SetActive(true);
		GameManager.SwitchScene(Tags.SCENE_OPTIONS);
	}

		
		public void OnCredit()
	{
		pnCollider.SetActive(true);
		GameManager.SwitchScene(Tags.SCENE_CREDITS);
	}
	
	public void OnQuit()
	{
		pnCollider.SetActive(true);
		// Application.Quit has no effect when running inside the Unity editor.
		Application.Quit();
	}

	public void OnChangeLanguages()
	{
		// IDs cycle from 1 up to the language count. With a count of 3, ID 3 becomes 4, which
		// exceeds 3, so it wraps to 1. ID 0 is never reached by cycling.
		idLanguages++;
		if (idLanguages > SingletonScriptableObject<LocalizationData>.Entity.GetLanguagesCount())
		{
			idLanguages = 1;
		}
		SingletonScriptableObject<LocalizationData>.Entity.ChangeLanguage((AvailableLanguage)idLanguages);
		AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundApply, AudioManager.audioManager.sfxVolume);
	}










}
