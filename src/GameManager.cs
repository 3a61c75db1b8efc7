using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the first scene's object with the managers (GameData, AudioManager, CursorManager, cGameInputSetup,
/// ForFixBug, SteamStatsAndAchievements), keeps that object across scene loads and opens the menu. Every
/// screen changes scene through SwitchScene, and a loaded scene's Fading is faded in.
/// </summary>
public class GameManager : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		SceneManager.activeSceneChanged += OnSceneChanged;
	}

	void Start()
	{
		SwitchScene(Tags.SCENE_MENU);
	}

	public static void SwitchScene(string name)
	{
		// A level left from its pause menu or its slowed ending must not slow the next scene.
		Time.timeScale = 1f;
		SceneManager.LoadScene(name);
	}

	void OnSceneChanged(Scene oldScene, Scene newScene)
	{
		// Fading covers the screen until told to fade in.
		Fading fading = FindObjectOfType<Fading>();
		if (fading)
		{
			fading.BeginFade(-1);
		}
	}

	void OnDestroy()
	{
		SceneManager.activeSceneChanged -= OnSceneChanged;
	}
}
