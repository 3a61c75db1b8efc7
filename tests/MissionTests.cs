// The level's HUD, missions, movement and health, played through level 1 as Gameplay builds it.
using AutoLocalization;
using UnityEngine;
using Xunit;
using static Host;

/// <summary>
/// Each test starts level 1 fresh through Gameplay.Start, drives it with simulated keys, mouse and
/// engine frames, and ends by checking that the engine logged no errors.
/// </summary>
public class MissionTests
{
	/// <summary>
	/// 1000 damage is the amount the tests below use to kill an enemy with a single call; after one
	/// call the kill counter already shows 1.
	/// </summary>
	static void Kill(EnemyStat enemy) { enemy.TakeDamage(1000, enemy.transform.position); }

	/// <summary>
	/// The mission panel is hidden and shown through its UIPanel alpha, not by deactivating it, so
	/// the tests compare alpha with 0 and 1.
	/// </summary>
	static float Alpha(GameObject panel) { return panel.GetComponent<UIPanel>().alpha; }

	/// <summary>
	/// The extra Step after the release lets the release take effect before the caller asserts on
	/// position or animation.
	/// </summary>
	static void Hold(KeyCode key, float seconds) { Input.PressKey(key); Engine.Run(seconds); Input.ReleaseKey(key); Engine.Step(); }

	/// <summary>Moves the mouse over a floor point, for the level's camera looking down from above (54 pixels a unit).</summary>
	static void Point(Vector3 world) { Input.MoveMouse(960 + world.x * 54, 540 + world.z * 54); }

	/// <summary>
	/// Distance in the XZ plane with height ignored; for example (0,0,0) and (3,5,4) are 5 apart.
	/// </summary>
	static float Flat(Vector3 a, Vector3 b) { return new Vector2(a.x - b.x, a.z - b.z).magnitude; }

	/// <summary>A money bag as a level holds it: a trigger the player walks into and takes with the interaction key.</summary>
	static GameObject MoneyBag(Vector3 at)
	{
		// The object is made outside the Build callback so the caller keeps a reference and can
		// later test that it was destroyed.
		GameObject bag = new GameObject("MoneyBag");
		Host.Build(() =>
		{
			bag.transform.position = at;
			// A trigger collider lets the player walk into the bag instead of being blocked by it.
			bag.AddComponent<SphereCollider>().isTrigger = true;
			ItemManager item = bag.AddComponent<ItemManager>();
			// The item type is what makes taking the bag count as money rather than as a mission
			// item.
			item.typeItem = ItemManager.eTypeItem.MoneyBag;
			item.itemName = "Money";
			item.requiredItem = "";
			// The detail label and the prompt key give the bag the interaction text the player
			// sees.
			item.lblDetail = Scenes.LocalizedLabel("BagPrompt");
			item.txtCanInteractItem = LocalizedTextKey.prompt_take_item;
		});
		return bag;
	}

	/// <summary>A second objective row of the mission panel, as the inspector holds one.</summary>
	static MissionManager.clsObjective Objective(string itemName, int max)
	{
		// The banner starts with both tweens disabled so a test can see the mission manager enable
		// TweenAlpha when the count changes.
		GameObject banner = new GameObject(itemName + "Banner");
		banner.AddComponent<UIWidget>();
		banner.AddComponent<TweenAlpha>().enabled = false;
		banner.AddComponent<TweenPosition>().enabled = false;
		// strDataText gets one entry per count up to max, and every entry starts at the enum's
		// default value; callers may overwrite single entries.
		return new MissionManager.clsObjective
		{
			chkToggle = Scenes.Add<UIToggle>(itemName + "Check"), chkToggleBanner = Scenes.Add<UIToggle>(itemName + "BannerCheck"),
			lblRemaining = Scenes.LocalizedLabel(itemName + "Remaining"), lblRemainingBanner = Scenes.LocalizedLabel(itemName + "BannerRemaining"),
			objBanner = banner, maxObjective = max, itemName = itemName, strLabel = LocalizedTextKey.objective_find_documents,
			strDataText = new LocalizedTextKey[max]
		};
	}

	[Fact]
	public void LevelActivatesTheBuddyAndCountsWeaponsKillsAndMoney()
	{
		// buddyId picks which of the level's three buddies is switched on.
		Level level = Gameplay.Start(buddyId: 1);
		GamePlayController gp = level.gp;
		Engine.Run(0.5f);
		// Only the chosen buddy is active; the other two stay off.
		Assert.True(level.buddies[1].activeSelf);
		Assert.False(level.buddies[0].activeSelf || level.buddies[2].activeSelf);
		// At start the HUD shows 3 grenades, a full 30-round magazine and the M4 sprite.
		Assert.Equal("X 3", gp.lblGrenade.text);
		Assert.Equal("30/30", gp.lblGun.text);
		Assert.Equal("M4", gp.spGun.sprite2D.name);

		// One press of the fire button spends one round: 30 becomes 29.
		Host.Press(KeyCode.Mouse0);
		Assert.Equal("29/30", gp.lblGun.text);
		// X swaps to the second gun; the sprite tweens play and the label shows that gun's own
		// full magazine, not the 29 left in the M4.
		Host.Press(KeyCode.X);
		Assert.Equal("AK", gp.spGun.sprite2D.name);
		Assert.True(gp.spGun.GetComponent<TweenAlpha>().enabled && gp.spGun.GetComponent<TweenPosition>().enabled);
		Assert.Equal("30/30", gp.lblGun.text);

		// The zombie is placed away from the player, so only the Kill call below can end it.
		EnemyStat enemy = Gameplay.Enemy(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(-8, 0, 25));
		// The bag sits exactly at the player's position, so the player is already inside its
		// trigger.
		GameObject bag = MoneyBag(level.player.transform.position);
		// This frame lets the trigger register the player before E is pressed.
		Engine.Step();
		Kill(enemy);
		Host.Press(KeyCode.E);
		Assert.Equal(1, gp.GetKills());
		Assert.Equal(1, gp.GetMoney());
		// A destroyed Unity object compares as false, so this checks that taking the bag removed
		// it.
		Assert.False(bag);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void KilledObjectivesShowTheGoalAndReachingItShowsTheWinScreen()
	{
		// With the default settings the first objective asks for 2 zombie kills.
		Level level = Gameplay.Start();
		MissionManager mm = level.mission;
		MissionManager.clsObjective obj = mm.Objective[0];
		Assert.Equal("Kill zombies (0/2)", obj.lblRemaining.text);
		Assert.Equal("Kill zombies (0/2)", obj.lblRemainingBanner.text);
		// The goal is moved before it is revealed, so the compass direction checked below has a
		// known target.
		level.goal.transform.position = new Vector3(8, 0, 32);
		EnemyStat a = Gameplay.Enemy(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(-8, 0, 25), true);
		EnemyStat b = Gameplay.Enemy(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(8, 0, 25), true);
		Engine.Step();

		// One kill moves both labels to 1/2, fades the banner in and shows the progress line, but
		// the objective stays unticked and the goal and compass stay hidden.
		Kill(a);
		Engine.Step();
		Assert.Equal("Kill zombies (1/2)", obj.lblRemaining.text);
		Assert.Equal("Kill zombies (1/2)", obj.lblRemainingBanner.text);
		Assert.True(obj.objBanner.GetComponent<TweenAlpha>().enabled);
		Assert.Equal("I found a document. Keep looking.", mm.lblTextBR.text);
		Assert.False(obj.chkToggle.value || level.goal.activeSelf || level.compass.activeSelf);

		// The second kill finishes the only objective, which ticks both toggles and reveals the
		// goal and compass.
		Kill(b);
		Engine.Step();
		Assert.Equal("Kill zombies (2/2)", obj.lblRemaining.text);
		Assert.True(obj.chkToggle.value && obj.chkToggleBanner.value);
		Assert.True(level.goal.activeSelf && level.compass.activeSelf);
		Assert.Equal("Mission complete. Head to the exit point.", mm.lblTextBR.text);
		// (8,0,32) normalised is about (0.24, 0, 0.97), so the compass must point toward the moved
		// goal.
		Assert.True(Vector3.Distance(level.compass.transform.forward, new Vector3(8, 0, 32).normalized) < 0.01f);
		Assert.True(level.compass.transform.GetChild(0).gameObject.activeSelf);

		// The bag adds one to the money count that the win screen reports.
		MoneyBag(level.player.transform.position);
		Engine.Step();
		Host.Press(KeyCode.E);
		// D for 1 s moves the player about 8 units along +x, in line with the goal at x = 8, so
		// holding W then walks toward it.
		Hold(KeyCode.D, 1f);
		Input.PressKey(KeyCode.W);
		// Walking stops as soon as the win panel appears, with a limit of 400 frames.
		for (int i = 0; i < 400 && !mm.pnWin.activeSelf; i++) Engine.Step();
		Input.ReleaseKey(KeyCode.W);
		Engine.Step();
		Assert.True(mm.pnWin.activeSelf);
		// The win is reached within the 2 units before the goal's z of 32.
		Assert.InRange(level.player.transform.position.z, 30f, 32f);
		Assert.False(level.compass.transform.GetChild(0).gameObject.activeSelf);
		Assert.Contains(AudioManager.audioManager.SoundWin, AudioManager.audioManager.audioSourceUIFX.oneShots);
		// Earnings: 2 kills * 10 + 1 bag * 100, plus the mission's 1000, on top of the new game's 3000.
		Assert.Equal("2", mm.lblKills.text);
		// The money label counts bags taken, not their value.
		Assert.Equal("1", mm.lblMoney.text);
		Assert.Equal("120", mm.lblEarn.text);
		Assert.Equal("1000", mm.lblMissionMoney.text);
		Assert.Equal("4120", mm.lblTotal.text);
		// The new total, 3000 + 120 + 1000 = 4120, is also saved to PlayerPrefs.
		Assert.Equal(4120, PlayerPrefs.GetInt(Tags.GD_Money));
		Assert.Equal(1, Stat("Win_alone_ct"));
		Assert.Equal(0, Stat("Win_notdie"));

		// The scene only changes on the next frame; after it the store opens and the saved level
		// moves from 1 to 2.
		mm.OnWinContinue();
		Assert.Equal(Tags.SCENE_GAMEPLAY1, Scene());
		Engine.Step();
		Assert.Equal(Tags.SCENE_STORE, Scene());
		Assert.Equal(2, PlayerPrefs.GetInt(Tags.GD_CURRENT_LEVEL));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ObjectivesCountTheirOwnItemUntilFinishedAndTheGoalWaitsForAll()
	{
		// maxObjective raises the zombie goal to 4.
		Level level = Gameplay.Start(maxObjective: 4);
		MissionManager mm = level.mission;
		MissionManager.clsObjective zombies = mm.Objective[0], docs = Objective("Document", 1);
		// Entry 2 is the line shown at the third count; the other entries keep the default, which
		// shows the document line.
		zombies.strDataText[2] = LocalizedTextKey.line_hostage_rescued;
		// isCheckLastPoint makes this row's finishing point the one the goal moves to.
		docs.isCheckLastPoint = true;
		// The manager now tracks two rows: zombies with 4 and documents with 1.
		mm.Objective = new[] { zombies, docs };
		Engine.Step();

		// Names are matched by case: "zombie" does not count toward "Zombie".
		mm.AddCompleted("zombie");
		Assert.Equal("Kill zombies (0/4)", zombies.lblRemaining.text);
		// The first match gives 1/4 and, from entry 0, the default line.
		mm.AddCompleted("Zombie");
		Assert.Equal("Kill zombies (1/4)", zombies.lblRemaining.text);
		Assert.Equal("I found a document. Keep looking.", mm.lblTextBR.text);
		mm.AddCompleted("Zombie");
		Assert.Equal("I found a document. Keep looking.", mm.lblTextBR.text);
		// The third count uses entry 2, so the hostage line replaces the default one.
		mm.AddCompleted("Zombie");
		Assert.Equal("The hostage is safe. Stay close to me.", mm.lblTextBR.text);

		// The document objective finishes first and keeps the point where it finished for the goal.
		mm.vecGetLastPoint = new Vector3(12, 0, 6);
		mm.AddCompleted("Document");
		// This later point is not used; the goal keeps the point that was stored when the document
		// row finished.
		mm.vecGetLastPoint = new Vector3(-5, 0, -5);
		Assert.Equal("Find documents (1/1)", docs.lblRemaining.text);
		Assert.True(docs.chkToggle.value && docs.chkToggleBanner.value);
		Assert.False(zombies.chkToggle.value || level.goal.activeSelf || level.compass.activeSelf);

		// The fourth zombie finishes the last open row, and only then do the goal and compass
		// appear.
		mm.AddCompleted("Zombie");
		Assert.Equal("Kill zombies (4/4)", zombies.lblRemaining.text);
		Assert.True(zombies.chkToggle.value && level.goal.activeSelf && level.compass.activeSelf);
		// The goal sits at the point kept from the document row, not at (-5, 0, -5).
		Assert.Equal(new Vector3(12, 0, 6), level.goal.transform.position);
		Assert.Equal("Mission complete. Head to the exit point.", mm.lblTextBR.text);
		// Extra kills after the goal is reached are ignored; the count stays at 4.
		mm.AddCompleted("Zombie");
		Assert.Equal("Kill zombies (4/4)", zombies.lblRemaining.text);
		Assert.Equal(4, zombies.ctObjective);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FinalLevelReportsItsAchievementAndEndsWithTheStory()
	{
		// On a normal level the Final_Level stat stays 0.
		Gameplay.Start();
		Engine.Step();
		Assert.Equal(0, Stat("Final_Level"));
		// Reloading the gameplay scene with curLevel equal to maxLevel makes it the final level,
		// and the stat is set within 0.1 s.
		GameData.gameData.curLevel = GameData.gameData.maxLevel;
		GameManager.SwitchScene(Tags.SCENE_GAMEPLAY1);
		Engine.Run(0.1f);
		Assert.Equal(1, Stat("Final_Level"));

		MissionManager mm = Host.Find<MissionManager>();
		// Both kills finish the mission on the final level.
		mm.AddCompleted("Zombie");
		mm.AddCompleted("Zombie");
		// On the final level, finishing slows time to 0.1 and the goal is never shown.
		Assert.Equal(0.1f, Time.timeScale);
		Assert.False(mm.objGoal.activeSelf);
		// After 20 s of running the level is still open and shows the completion line.
		Engine.Run(20f);
		Assert.Equal(Tags.SCENE_GAMEPLAY1, Scene());
		Assert.Equal("Mission complete. Head to the exit point.", mm.lblTextBR.text);
		// After 6 more seconds the end story opens, normal time comes back and the saved current
		// level is 1.
		Engine.Run(6f);
		Assert.Equal(Tags.SCENE_ENDSTORY, Scene());
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt(Tags.GD_CURRENT_LEVEL));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EscapePausesAndKeysToggleObjectivesAndMinimapUntilTheLoseScreen()
	{
		// At start the mission panel is visible and the minimap is on.
		Level level = Gameplay.Start();
		MissionManager mm = level.mission;
		Engine.Run(0.2f);
		// O toggles the mission panel's alpha between 1 and 0.
		Assert.Equal(1f, Alpha(mm.pnMission));
		Assert.True(mm.pnMinimap.activeSelf);
		Host.Press(KeyCode.O);
		Assert.Equal(0f, Alpha(mm.pnMission));
		Host.Press(KeyCode.O);
		Assert.Equal(1f, Alpha(mm.pnMission));

		// The first Escape only hides the mission panel and does not open the menu.
		Host.Press(KeyCode.Escape);
		Assert.Equal(0f, Alpha(mm.pnMission));
		Assert.False(mm.pnMenu.activeSelf);
		// The second Escape opens the menu, stops time and switches to the arrow cursor.
		Host.Press(KeyCode.Escape);
		Assert.True(mm.pnMenu.activeSelf);
		Assert.True(Time.timeScale < 0.001f);
		Assert.Equal("Arrow", Cursor.texture.name);
		// The third Escape closes the menu, restores time scale 1 and brings back the aiming
		// cursor.
		Host.Press(KeyCode.Escape);
		Assert.False(mm.pnMenu.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Aim", Cursor.texture.name);

		// M toggles the minimap on and off.
		Host.Press(KeyCode.M);
		Assert.False(mm.pnMinimap.activeSelf);
		Host.Press(KeyCode.M);
		Assert.True(mm.pnMinimap.activeSelf);

		// 200 damage kills the player, and the lose screen is up after 3.1 s.
		level.playerStat.ApplyDamage(200);
		Engine.Run(3.1f);
		Assert.True(mm.pnLose.activeSelf);
		// With the lose screen up, Escape does not open the menu and M does not hide the minimap;
		// the mission panel ends at alpha 0.
		Host.Press(KeyCode.Escape);
		Host.Press(KeyCode.O);
		Host.Press(KeyCode.M);
		Assert.False(mm.pnMenu.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, Alpha(mm.pnMission));
		Assert.True(mm.pnMinimap.activeSelf && mm.pnLose.activeSelf);

		// Quitting from the lose screen returns to the main menu after a frame.
		mm.OnLoseQuit();
		Engine.Step();
		Assert.Equal(Tags.SCENE_MENU, Scene());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DamageAndHealingMoveTheHealthBarAndDeathShowsTheLoseScreen()
	{
		// buddyId 0 switches on the first buddy, whose own health is tested below.
		Level level = Gameplay.Start(buddyId: 0);
		MissionManager mm = level.mission;
		PlayerStat stat = level.playerStat;
		Engine.Run(0.2f);
		// 30 damage leaves the bar at 0.7, so the bar is health over 100, and it fades and
		// triggers TakeDamage.
		stat.ApplyDamage(30);
		Assert.Equal(0.7f, stat.pbHealth.value, 3);
		Assert.True(stat.tweenAlpha.enabled);
		Assert.True(level.player.GetComponent<Animator>().IsTriggerSet("TakeDamage"));
		level.player.GetComponent<Animator>().ResetTrigger("TakeDamage");
		// Healing 50 from 0.7 stops at a full bar (1), and healing never sets TakeDamage.
		stat.IncHealth(50);
		Assert.Equal(1f, stat.pbHealth.value, 3);
		Assert.False(level.player.GetComponent<Animator>().IsTriggerSet("TakeDamage"));

		PlayerStat buddy = level.buddies[0].GetComponent<PlayerStat>();
		// 150 damage drops the buddy's bar to 0, not below it.
		buddy.ApplyDamage(150);
		Assert.Equal(0f, buddy.pbHealth.value);
		Assert.True(buddy.isDie);
		// Once the buddy dies, -1 is saved as the current buddy.
		Assert.Equal(-1, PlayerPrefs.GetInt(Tags.PF_CurrentBuddy));
		// A buddy's death never opens the lose screen, even 3.5 s later.
		Engine.Run(3.5f);
		Assert.False(mm.pnLose.activeSelf);

		// The player's death sets Die and turns off its collider.
		stat.ApplyDamage(100);
		Assert.Equal(0f, stat.pbHealth.value);
		Assert.True(stat.isDie && level.player.GetComponent<Animator>().IsTriggerSet("Die"));
		Assert.False(stat.coll.enabled);
		// The lose screen appears between 2.9 and 3.1 s after death, never together with the win
		// screen, and it plays the lose sound.
		Engine.Run(2.9f);
		Assert.False(mm.pnLose.activeSelf);
		Engine.Run(0.2f);
		Assert.True(mm.pnLose.activeSelf);
		Assert.False(mm.pnWin.activeSelf);
		Assert.Contains(AudioManager.audioManager.SoundLose, AudioManager.audioManager.audioSourceUIFX.oneShots);

		// Restarting from the lose screen goes to the store, not back to the level.
		mm.OnLoseRestart();
		Engine.Step();
		Assert.Equal(Tags.SCENE_STORE, Scene());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayerMovesWithTheKeysRelativeToTheCameraAndTurnsToTheCursor()
	{
		// A billboard and a sky object are added to check that they follow the camera.
		Level level = Gameplay.Start();
		Transform player = level.player.transform, cam = Camera.main.transform;
		// RotateFollowCam keeps this object's rotation equal to the camera's.
		Transform billboard = new GameObject("Billboard").AddComponent<RotateFollowCam>().transform;
		DirectionForCamEnviro sky = new GameObject("Sky").AddComponent<DirectionForCamEnviro>();
		sky.trnCam = cam.gameObject;
		Engine.Run(0.2f);
		// 1 s of W moves about 8 units along +z with the level's camera, ending near (0,0,8); the
		// Forward parameter goes above 0.5.
		Hold(KeyCode.W, 1f);
		Assert.True(Flat(player.position, new Vector3(0, 0, 8)) < 0.3f);
		Assert.True(level.player.GetComponent<Animator>().GetFloat("Forward") > 0.5f);
		// 0.5 s of D adds about 4 units along +x.
		Hold(KeyCode.D, 0.5f);
		Assert.True(Flat(player.position, new Vector3(4, 0, 8)) < 0.3f);

		// With the camera looking straight down and turned 90° about y, screen-up points to +x, so
		// W now moves from (4,0,8) to (8,0,8).
		cam.rotation = Quaternion.Euler(90, 90, 0);
		cam.position = new Vector3(4, 20, 8);
		Hold(KeyCode.W, 0.5f);
		Assert.True(Flat(player.position, new Vector3(8, 0, 8)) < 0.3f);
		Assert.True(Quaternion.Angle(cam.rotation, billboard.rotation) < 0.1f);
		Assert.Equal(cam.position, sky.transform.position);

		// Straight down over the origin, matching the mapping Point assumes.
		cam.rotation = Quaternion.Euler(90, 0, 0);
		cam.position = new Vector3(0, 20, 0);
		// (8,0,-2) maps to mouse (1392, 432), straight behind the player at (8,0,8), but one frame
		// with no mouse movement does not turn the player.
		Point(new Vector3(8, 0, -2));
		Engine.Step();
		Assert.True(Vector3.Distance(player.forward, Vector3.forward) < 0.01f);
		// Once the Mouse X axis reports movement, the player turns to the cursor and faces -z.
		Input.SetAxis("Mouse X", 1);
		Engine.Step();
		Assert.True(Vector3.Distance(player.forward, Vector3.back) < 0.01f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BuddyFollowsMovesToTheCursorHoldsAimsAndFleesWhenHit()
	{
		// The first buddy is active and is driven by the keys below.
		Level level = Gameplay.Start(buddyId: 0);
		Transform player = level.player.transform, buddy = level.buddies[0].transform;
		PlayerAttack attack = buddy.GetComponent<PlayerAttack>();
		Engine.Run(0.2f);
		// After 2 s of walking and 2 s of waiting, the buddy settles 7 to 9 units from the player.
		Hold(KeyCode.W, 2f);
		Engine.Run(2f);
		Assert.InRange(Flat(buddy.position, player.position), 7f, 9f);

		// The crate has radius 1, so an approach that stops at its surface ends within about 1.1
		// of its centre.
		GameObject crate = new GameObject("Crate");
		crate.transform.position = new Vector3(12, 0, 5);
		crate.AddComponent<SphereCollider>().radius = 1;
		Point(crate.transform.position);
		Engine.Run(0.2f);
		// G sends the buddy to the point under the cursor.
		Host.Press(KeyCode.G);
		Engine.Run(3f);
		Assert.True(Flat(buddy.position, crate.transform.position) < 1.1f);

		// C releases the buddy from the crate, and within 1 s it is more than 3 units away.
		Host.Press(KeyCode.C);
		Engine.Run(1f);
		Assert.True(Flat(buddy.position, crate.transform.position) > 3f);
		// H holds the buddy where it stands, even when the player is more than 9 units off.
		Host.Press(KeyCode.H);
		Vector3 held = buddy.position;
		Engine.Run(2f);
		Assert.True(Flat(buddy.position, held) < 0.01f);
		Assert.True(Flat(buddy.position, player.position) > 9f);

		// The cursor is set 6 units behind the buddy, and Mouse X is moved so the frames see mouse
		// movement.
		Point(buddy.position + Vector3.back * 6);
		Input.SetAxis("Mouse X", 1);
		// After the first Y, holding Space fires no rounds but turns the buddy toward the cursor.
		Host.Press(KeyCode.Y);
		Hold(KeyCode.Space, 0.3f);
		Assert.Equal(30, attack.weapon.Ammo);
		Assert.True(Vector3.Distance(buddy.forward, Vector3.back) < 0.01f);
		// After the second Y, holding Space spends ammo.
		Host.Press(KeyCode.Y);
		Hold(KeyCode.Space, 0.3f);
		Assert.True(attack.weapon.Ammo < 30);

		// A hit makes the buddy leave its held point and play TakeDamage.
		buddy.GetComponent<PlayerStat>().ApplyDamage(10);
		Engine.Run(1f);
		Assert.True(Flat(buddy.position, held) > 1f);
		Assert.True(buddy.GetComponent<Animator>().IsTriggerSet("TakeDamage"));
		Assert.Empty(Engine.Errors);
	}
}
