// The example: plays Unity's part for the game through the stand-in engine. It loads the first scene, then
// walks a new game as a player would, by calling the handlers the buttons call, and prints each screen.
// A second run starts from the saved game and resumes it.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main()
	{
		SceneManager.activeSceneChanged += (old, scene) => Console.WriteLine("\n== Scene: " + scene.name);
		Scenes.Start();
		Frames();
		Show();

		MenuController menu = UnityEngine.Object.FindObjectOfType<MenuController>();
		if (menu.btnResume.enabled)
		{
			Console.WriteLine("Saved game: money " + GameData.gameData.money + "$, character created, head TYPE " + (PlayerPrefs.GetInt(Tags.PF_Head) + 1) + ", level " + GameData.gameData.curLevel);
			Console.WriteLine("> Resume");
			menu.OnResume();
		}
		else
		{
			Console.WriteLine("> New Game");
			menu.OnNewGame();
			Frames();
			Show();
			Console.WriteLine("> Skip the intro");
			UnityEngine.Object.FindObjectOfType<IntroController>().OnSkip();
			Frames();
			CustomizeController custom = UnityEngine.Object.FindObjectOfType<CustomizeController>();
			Console.WriteLine("> Next head");
			custom.OnHeadNext();
			Show();
			Console.WriteLine("> Confirm the character");
			custom.OnConfirm();
		}
		Frames();
		Show();

		StoreController store = UnityEngine.Object.FindObjectOfType<StoreController>();
		Console.WriteLine("> Next weapon, buy it");
		store.OnNext();
		store.OnUnlockWeapon();
		Show();
		Console.WriteLine("> Play");
		store.OnPlay();
		Frames();
		Show();
		Console.WriteLine("> Skip the story");
		UnityEngine.Object.FindObjectOfType<StoryController>().OnSkip();
		Frames();
		Console.WriteLine("Loading...");
		Engine.Run(1.2f);
		Console.WriteLine("\n> Quit (saves the game)");
		Application.Quit();
		return SceneManager.GetActiveScene().name == Tags.SCENE_GAMEPLAY1 && Engine.Errors.Count == 0 ? 0 : 1;
	}

	static void Frames() { Engine.Run(0.1f); }

	static void Show()
	{
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (label.text != "") Console.WriteLine("  " + label.name + ": " + label.text.Replace("\n", " / "));
	}
}
