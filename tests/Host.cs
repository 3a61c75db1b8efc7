// Plays Unity's part for the tests: a fresh engine, preferences, Steam and language for each test. The tests
// share the engine's static state, so they run one at a time.
using System.IO;
using AutoLocalization;
using Steamworks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Host
{
	/// <summary>Starts a test from a fresh engine, with no saved game.</summary>
	public static void Fresh()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
		PlayerPrefs.DeleteAll();
		SteamUserStats.ResetStandIn();
		LocalizationData.Entity.ChangeLanguage(AvailableLanguage.English);
		Engine.Errors.Clear();
	}

	/// <summary>Loads the first scene with the example's scene set-up and runs until the menu is up.</summary>
	public static MenuController Boot()
	{
		Fresh();
		Scenes.Start();
		Engine.Run(0.1f);
		return Object.FindObjectOfType<MenuController>();
	}

	/// <summary>Builds objects as a loaded scene holds them, then wakes them.</summary>
	public static void Build(System.Action build) { Engine.Build(build); }

	public static void Press(KeyCode key) { Input.PressKey(key); Engine.Step(); Input.ReleaseKey(key); Engine.Step(); }

	public static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	public static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }

	/// <summary>The stat as the Steam stand-in holds it.</summary>
	public static int Stat(string name) { int v; SteamUserStats.GetStat(name, out v); return v; }

	/// <summary>How many times the UI sound source played the clip.</summary>
	public static int Played(AudioClip clip) { return AudioManager.audioManager.audioSourceUIFX.oneShots.FindAll(c => c == clip).Count; }
}
