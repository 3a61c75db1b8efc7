/*
 * Drives the training tutorial end to end, with key presses, mouse input and characters placed on
 * trigger points. Build loads the training scene and creates eight step panels, all hidden. Each
 * step is shown by its Tutorial one at a time, and the steps that need a place get a green trigger
 * point. Walk moves a character onto a point and steps physics so its trigger fires. Next checks
 * the gap between steps, when the label is empty before the next text appears.
 */
using AutoLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests
{
	Tutorial tutorial;
	GameObject player, buddyBody, buddy, gate;
	/// <summary>
	/// Indexed by step id (1–8); only green steps fill their slot.
	/// </summary>
	readonly GameObject[] points = new GameObject[9];

	/// <summary>Boots, loads the training scene and builds the tutorial as it holds it: label, eight steps (hidden),
	/// green points with their triggers, the inactive buddy, helicopter, win panel and gate, a player and a buddy body.</summary>
	void Build(int firstStep)
	{
		Host.Boot();
		GameManager.SwitchScene(Tags.SCENE_GAMEPLAY0);
		Engine.Step();
		Host.Build(() =>
		{
			tutorial = Scenes.Add<Tutorial>("Tutorial");
			tutorial.stepTutorial = firstStep;
			tutorial.lblContent = Scenes.LocalizedLabel("Content");
			tutorial.heli = Scenes.Panel("Heli");
			tutorial.objWin = Scenes.Panel("Win");
			buddy = tutorial.buddy = Scenes.Panel("Buddy");
			buddy.AddComponent<PlayerMovement>();
			buddy.AddComponent<PlayerAttack>().playerHoldFire = true;
			player = new GameObject("Player") { tag = "Player" };
			player.AddComponent<SphereCollider>();
			buddyBody = new GameObject("BuddyBody") { tag = "Freind" };
			buddyBody.AddComponent<SphereCollider>();
			// Both characters start at x = −20, away from every green point, which sit at x = 40
			// to 80.
			buddyBody.transform.position = player.transform.position = new Vector3(-20, 0, 0);
			// The interact step is made first because its gate and buddy must be wired before it
			// joins the contents array.
			TutorialInteract interact = Step<TutorialInteract>(7, LocalizedTextKey.tutorial_interact, true);
			gate = new GameObject("Gate");
			interact.objGate = gate.AddComponent<TweenPosition>();
			interact.objGate.to = new Vector3(0, 5, 0);
			interact.objGate.enabled = false;
			interact.buddy = buddy;
			tutorial.contents = new DataTutorial[] {
				Step<TutorialMovement>(1, LocalizedTextKey.tutorial_move, false),
				Step<TutorialCamera>(2, LocalizedTextKey.tutorial_camera, false),
				Step<TutorialFLAndSwap>(3, LocalizedTextKey.tutorial_flashlight_swap, false),
				Step<TutorialShoot>(4, LocalizedTextKey.tutorial_shoot, true),
				Step<TutorialGrenade>(5, LocalizedTextKey.tutorial_grenade, true),
				Step<TutorialBuddyMoveToPt>(6, LocalizedTextKey.tutorial_buddy, true),
				interact,
				Step<TutorialFinal>(8, LocalizedTextKey.tutorial_final, true) };
		});
	}

	/// <summary>
	/// Makes a hidden step panel with its id and text key; green steps also get a trigger point
	/// that reports to that panel.
	/// </summary>
	T Step<T>(int id, LocalizedTextKey key, bool green) where T : DataTutorial
	{
		GameObject go = Scenes.Panel("Step" + id);
		T step = go.AddComponent<T>();
		step.idStep = id;
		step.strContent = key;
		if (!green) return step;
		GameObject point = points[id] = Scenes.Panel("Green" + id);
		// Point id n sits at x = 10n, so no two points' triggers overlap.
		point.transform.position = new Vector3(10 * id, 0, 0);
		point.AddComponent<SphereCollider>().isTrigger = true;
		point.AddComponent<TiggerGreen>().parent = go;
		// The step's point field is set by name through Scenes.Set, because the test does not
		// assign it directly.
		Scenes.Set(step, "objGreenPoint", point);
		return step;
	}

	void Walk(GameObject who, int point) { who.transform.position = points[point].transform.position; Engine.Step(); }

	/// <summary>The step is hidden at once, and the next one shows a second later.</summary>
	void Next(string text)
	{
		Assert.Equal("", tutorial.lblContent.text);
		// 1.04 s leaves a little slack over the one-second delay.
		Engine.Run(1.04f);
		Assert.Equal(text, tutorial.lblContent.text);
	}

	[Fact]
	public void StepsShowInOrderCompleteOnTheirInputsAndEndAtTheMenu()
	{
		Build(1);
		// The first text shows only between 2.9 s and 3.1 s after the scene starts.
		Engine.Run(2.9f);
		Assert.Equal("", tutorial.lblContent.text);
		Engine.Run(0.2f);
		Assert.Equal("Press W A S D to move.", tutorial.lblContent.text);
		// The buddy holds fire while the tutorial runs; the gate step releases it.
		Assert.True(buddy.GetComponent<PlayerMovement>().isHoldFire);
		Host.Press(KeyCode.W); Host.Press(KeyCode.S); Host.Press(KeyCode.A);
		// Movement finishes only after all four of W, A, S and D have been pressed.
		Assert.Equal(1, tutorial.stepTutorial);
		Host.Press(KeyCode.D);
		Next("Hold the right mouse button and move the mouse to turn the camera.\n\nRoll the mouse wheel to zoom.");
		Input.PressMouse(1); Input.SetAxis("Mouse X", 1f); Engine.Step();
		Input.SetAxis("Mouse X", 0f); Input.ReleaseMouse(1); Engine.Step();
		Assert.Equal(2, tutorial.stepTutorial);
		Input.SetAxis("Mouse ScrollWheel", 0.1f); Engine.Step(); Input.SetAxis("Mouse ScrollWheel", 0f);
		Next("Press F to switch the flashlight on and off.\n\nPress X to swap your gun.");
		Host.Press(KeyCode.F); Host.Press(KeyCode.X);
		Next("Go to the green point and shoot.");
		// A green step's point shows while its step is active and hides once it is done.
		Assert.True(points[4].activeSelf);
		Walk(player, 4);
		Host.Press(KeyCode.Mouse0);
		Assert.False(points[4].activeSelf);
		Next("Go to the green point and press Q to throw a grenade.");
		Walk(player, 5);
		Host.Press(KeyCode.Q);
		Assert.True(tutorial.heli.activeSelf);
		Next("Press G to send your buddy to the green point.\n\nThen press C to call your buddy back.");
		Host.Press(KeyCode.G);
		// The buddy body, not the player, must reach point 6 between G and C.
		Walk(buddyBody, 6);
		Host.Press(KeyCode.C);
		Next("Go to the gate and press E to open it.");
		Walk(player, 7);
		Host.Press(KeyCode.E);
		Assert.False(buddy.GetComponent<PlayerMovement>().isHoldFire);
		Assert.False(buddy.GetComponent<PlayerAttack>().playerHoldFire);
		Assert.Contains(AudioManager.audioManager.SoundOpenGate, AudioManager.audioManager.audioSourceUIFX.oneShots);
		Next("The helicopter is here. Run to it!");
		Assert.True(gate.transform.localPosition.y > 2f);
		Walk(player, 8);
		Assert.True(tutorial.objWin.activeSelf);
		Assert.Equal("", tutorial.lblContent.text);
		// The win panel appears, then the menu loads about 3 s later.
		Engine.Run(2.9f);
		Assert.Equal(Tags.SCENE_GAMEPLAY0, SceneManager.GetActiveScene().name);
		Engine.Run(0.2f);
		Assert.Equal(Tags.SCENE_MENU, SceneManager.GetActiveScene().name);
		Assert.NotNull(Host.Find<MenuController>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PointStepsWaitForTheRightCharacterAtThePointBeforeTheirKey()
	{
		Build(5);
		Engine.Run(3.1f);
		// Q before anyone stands on the point is ignored, and so is Q with only the buddy there.
		Host.Press(KeyCode.Q);
		Walk(buddyBody, 5);
		Host.Press(KeyCode.Q);
		Assert.False(tutorial.heli.activeSelf);
		Walk(player, 5);
		Host.Press(KeyCode.Q);
		Assert.True(tutorial.heli.activeSelf);
		Assert.Equal(6, tutorial.stepTutorial);
		Engine.Run(1f);
		// C before G is ignored, and G with only the player on the point leaves it shown.
		Host.Press(KeyCode.C);
		Walk(player, 6);
		Host.Press(KeyCode.G);
		Assert.True(points[6].activeSelf);
		Walk(buddyBody, 6);
		Assert.False(points[6].activeSelf);
		Assert.Equal(6, tutorial.stepTutorial);
		Host.Press(KeyCode.C);
		// The step advances only when C follows the buddy reaching the point.
		Assert.Equal(7, tutorial.stepTutorial);
		Assert.Empty(Engine.Errors);
	}
}
