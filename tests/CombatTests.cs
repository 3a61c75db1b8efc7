// Combat, enemies, spawning and items in level 1: the player's weapons, the buddy's aim, the enemies' AI and
// health, the spawn zones, and the items, doors, supplies and hostages the player uses with E.
using AutoLocalization;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Host;

/// <summary>
/// Each test builds a fresh level with Gameplay.Start and ends by asserting that Engine.Errors is
/// empty, so anything the engine collects there during the frames that ran fails the test.
/// </summary>
public class CombatTests
{
	/// <summary>An enemy whose agent is off, so it keeps its place; its root carries the kinematic body the
	/// buddy aims at (its centre of mass).</summary>
	static EnemyStat Standing(EnemyBaseAI.EnemyType type, Level level, Vector3 position)
	{
		EnemyStat e = Gameplay.Enemy(type, level, position);
		e.GetComponent<NavMeshAgent>().enabled = false;
		return e;
	}

	/// <summary>
	/// Moves the player by setting its position directly, then runs one frame so the assertions
	/// that follow see the game's response, such as a prompt switching on.
	/// </summary>
	static void Walk(Level level, Vector3 position) { level.player.transform.position = position; Engine.Step(); }

	/// <summary>An object the player uses with E: a trigger sphere and a localized prompt label.</summary>
	static T Usable<T>(string name, Vector3 position, string required) where T : MonoBehaviour
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<SphereCollider>().isTrigger = true;
		go.GetComponent<SphereCollider>().radius = 2;
		UILabel label = Scenes.LocalizedLabel(name + "Prompt");
		T t = go.AddComponent<T>();
		// Scenes.Set fills members by name: the prompt label, the item the player must hold, and
		// the text shown while that item is missing, which the door test reads back as Locked.
		Scenes.Set(t, "lblDetail", label);
		Scenes.Set(t, "requiredItem", required);
		Scenes.Set(t, "txtCanNotInteractItem", "Locked");
		return t;
	}

	static ItemManager Item(ItemManager.eTypeItem type, string name, Vector3 position, string required = "")
	{
		ItemManager item = Usable<ItemManager>(name, position, required);
		item.typeItem = type;
		item.itemName = name;
		item.txtCanInteractItem = LocalizedTextKey.prompt_take_item;
		return item;
	}

	// ---- 17. Combat ----

	[Fact]
	public void PlayerShootsTheZombieInFrontAndReloads()
	{
		Level level = Gameplay.Start();
		EnemyStat zombie = Gameplay.Enemy(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(0, 0, 6));
		WeaponLauncher gun = level.weapons[0];
		Engine.Step();
		Input.PressMouse(0);
		Engine.Run(0.08f);
		Input.ReleaseMouse(0);
		Engine.Step();
		// The magazine starts at 30, so the shots fired are the drop in Ammo; at 20 damage a shot,
		// three shots leave the zombie at 100 - 60 = 40.
		int shots = 30 - gun.Ammo;
		Assert.InRange(shots, 2, 4);
		Assert.Equal(gun.Ammo + "/30", level.gp.lblGun.text);
		Assert.Equal(100 - 20 * shots, zombie.currentHealth);

		Host.Press(KeyCode.R);
		Assert.True(level.player.GetComponent<Animator>().IsTriggerSet("Reload"));
		// Right after R the label still shows the old count, and it reads 30/30 only after the 1.1
		// seconds below, so the refill comes at the end of the reload and not at the key press.
		Assert.Equal(gun.Ammo + "/30", level.gp.lblGun.text);
		Engine.Run(1.1f);
		Assert.Equal("30/30", level.gp.lblGun.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EmptyMagazineReloadsItselfButAnRpgStaysEmpty()
	{
		Level level = Gameplay.Start(weaponSec: 7);
		Input.PressMouse(0);
		Engine.Run(0.8f);
		Input.ReleaseMouse(0);
		Engine.Step();
		// Holding fire for 0.8 seconds empties all 30 rounds; the next second refills the magazine
		// with no R pressed.
		Assert.Equal("0/30", level.gp.lblGun.text);
		Engine.Run(1f);
		Assert.Equal("30/30", level.gp.lblGun.text);

		// The launcher holds one rocket; empty, neither firing nor R reloads it.
		WeaponLauncher rpg = level.weapons[7];
		rpg.Ammo = rpg.AmmoMax = 1;
		// X draws the secondary, weapons[7] through weaponSec: 7, whose ammo and capacity were
		// just set to one rocket.
		Host.Press(KeyCode.X);
		Input.PressMouse(0);
		Engine.Run(0.1f);
		Input.ReleaseMouse(0);
		Host.Press(KeyCode.R);
		Engine.Run(1.5f);
		Assert.Equal(0, rpg.Ammo);
		Assert.Equal("0/1", level.gp.lblGun.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SwapDrawsTheOtherWeaponWithTheFlashlightState()
	{
		Level level = Gameplay.Start();
		Animator anim = level.player.GetComponent<Animator>();
		Assert.True(level.weapons[0].flashLight.enabled);
		Host.Press(KeyCode.F);
		Assert.False(level.weapons[0].flashLight.enabled);

		Host.Press(KeyCode.X);
		Assert.True(level.weapons[1].gameObject.activeSelf);
		Assert.False(level.weapons[0].gameObject.activeSelf);
		Assert.Equal("AK", level.gp.spGun.sprite2D.name);
		Assert.Equal(1, anim.GetInteger("WeaponID"));
		// The drawn AK takes the flashlight state of the weapon put away, which is off after the F
		// above.
		Assert.False(level.weapons[1].flashLight.enabled);

		// No swap while the fire button is held.
		Input.PressMouse(0);
		Host.Press(KeyCode.X);
		Input.ReleaseMouse(0);
		Engine.Step();
		Assert.True(level.weapons[1].gameObject.activeSelf);
		// The held button fired the AK while X was ignored, so its count is below 30, while the M4
		// shows 30/30 once it is drawn again.
		Assert.Equal(level.weapons[1].Ammo + "/30", level.gp.lblGun.text);
		Assert.True(level.weapons[1].Ammo < 30);

		Host.Press(KeyCode.X);
		Assert.True(level.weapons[0].gameObject.activeSelf);
		Assert.Equal("M4", level.gp.spGun.sprite2D.name);
		Assert.Equal("30/30", level.gp.lblGun.text);
		Assert.Equal(0, anim.GetInteger("WeaponID"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GrenadeLandsAtTheCursorAndHurtsTheEnemiesThere()
	{
		Level level = Gameplay.Start();
		EnemyStat there = Standing(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(0, 0, 8));
		EnemyStat near = Standing(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(-3, 0, -2));
		// The camera looks down from above with 10 units from the screen's centre to its top edge.
		Input.MoveMouse(Screen.width / 2f, Screen.height * 0.9f);
		// 0.9 of the screen height is 0.4 of it above the centre, or 0.8 of the half-height: 0.8 ×
		// 10 = 8 units ahead, where the zombie named there stands.
		Engine.Run(0.2f);
		Host.Press(KeyCode.Q);
		Assert.True(level.player.GetComponent<Animator>().IsTriggerSet("ThrowG"));
		Assert.Equal(3, level.grenade.Ammo);
		// Q only sets the throw trigger and leaves 3 grenades; the count drops when ThrowGrenade
		// is called, which here is done by SendMessage.
		level.player.SendMessage("ThrowGrenade");
		Assert.Equal("X 2", level.gp.lblGrenade.text);
		Engine.Run(1.1f);
		Assert.True(there.isDead);
		// near stands 3 across and 10 back from the landing point, about 10.4 units away, and
		// keeps its full 100.
		Assert.Equal(100, near.currentHealth);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BuddyLocksTheNearestLiveEnemyAndFiresOnceItIsVisible()
	{
		Level level = Gameplay.Start(buddyId: 0);
		PlayerAttack buddy = level.buddies[0].GetComponent<PlayerAttack>();
		EnemyStat dead = Standing(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(3, 0, 4));
		// Beyond the 50-unit reach, though within the 60 at which a lock is dropped.
		Standing(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(2, 0, 53));
		Engine.Step();
		// The nearer enemy dies after one frame and the other stands beyond reach, so four seconds
		// later the buddy has nothing locked.
		dead.TakeDamage(100, dead.transform.position);
		Engine.Run(4f);
		Assert.Null(buddy.lockTarget);

		// A wall hides the live one in reach: locked, but no shot until the wall is gone.
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(2, 0, 6);
		wall.AddComponent<CapsuleCollider>().radius = 2;
		wall.GetComponent<CapsuleCollider>().height = 6;
		EnemyStat live = Standing(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(2, 0, 12));
		Engine.Run(4f);
		Assert.Equal(live.gameObject, buddy.lockTarget);
		Assert.Equal(30, buddy.weapon.Ammo);

		Object.Destroy(wall);
		// Destroy takes effect at the end of the frame; within 0.6 seconds after that the buddy
		// must see the target and fire.
		Engine.Run(0.6f);
		Assert.True(buddy.weapon.Ammo < 30);
		Assert.True(live.currentHealth < 100);

		// Told to aim at the cursor while its locked target dies and is removed, it searches again afterwards.
		Input.PressKey(KeyCode.Space);
		live.TakeDamage(100, live.transform.position);
		// 10.5 seconds gives the dead body time to be removed, the same wait KillOne uses, while
		// Space keeps the buddy aimed at the cursor.
		Engine.Run(10.5f);
		Input.ReleaseKey(KeyCode.Space);
		// This == is Object's operator, which is true once the enemy is destroyed; Assert.Null
		// would still see the reference.
		Assert.True(live == null);
		EnemyStat next = Standing(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(-2, 0, 8));
		Engine.Run(4f);
		Assert.Equal(next.gameObject, buddy.lockTarget);
		Assert.Empty(Engine.Errors);
	}

	// ---- 19. Enemies ----

	[Fact]
	public void ZombieWandersPursuesAndHitsThePlayer()
	{
		Level level = Gameplay.Start();
		EnemyStat zombie = Gameplay.Enemy(EnemyBaseAI.EnemyType.Zombie, level, new Vector3(0, 0, 30));
		EnemyBaseAI ai = zombie.GetComponent<EnemyBaseAI>();
		Animator anim = zombie.GetComponent<Animator>();
		// The prefab's sound lists.
		ai.attSound = new[] { new AudioClip("Swing") };
		ai.impactSound = new[] { new AudioClip("Bite") };
		Engine.Run(1f);
		Assert.Equal(EnemyBaseAI.States.Wander, ai.states);
		Assert.NotEqual(new Vector3(0, 0, 30), zombie.transform.position);

		Walk(level, zombie.transform.position + Vector3.back * 8);
		Engine.Step();
		Assert.Equal(EnemyBaseAI.States.Pursue, ai.states);
		Engine.Run(3f);
		Assert.Equal(EnemyBaseAI.States.Attack, ai.states);
		Assert.True(anim.IsTriggerSet("Attack"));
		zombie.SendMessage("AttackDamage");
		Assert.Equal(90, level.playerStat.Health);
		// 10 of the 100 health is lost: 90 remains, shown as 0.9 on the bar and compared to three
		// decimal places.
		Assert.Equal(0.9f, level.playerStat.pbHealth.value, 3);
		// A target that stepped out of reach takes no hit.
		Walk(level, level.player.transform.position + Vector3.back * 5);
		zombie.SendMessage("AttackDamage");
		Assert.Equal(90, level.playerStat.Health);
		// Two AttackDamage calls: the hit plays the swing and the bite, and the miss plays the
		// swing alone.
		Assert.Equal(new[] { "Swing", "Bite", "Swing" }, zombie.GetComponent<AudioSource>().oneShots.ConvertAll(c => c.name));
		Assert.NotNull(GameObject.Find("BloodFx(Clone)"));

		// A hit staggers it in place, then it chases again.
		zombie.TakeDamage(20, zombie.transform.position);
		Assert.True(anim.IsTriggerSet("TakeDamage"));
		Vector3 at = zombie.transform.position;
		Engine.Run(0.4f);
		// Unmoved 0.4 seconds after the hit, but pursuing and moved by 0.7 seconds: the stagger
		// ends somewhere between the two.
		Assert.Equal(at, zombie.transform.position);
		Engine.Run(0.3f);
		Assert.Equal(EnemyBaseAI.States.Pursue, ai.states);
		Assert.NotEqual(at, zombie.transform.position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void KillsCountPerTypeAndTheBodyFallsAsARagdoll()
	{
		Level level = Gameplay.Start();
		EnemyBaseAI.EnemyType[] types = (EnemyBaseAI.EnemyType[])System.Enum.GetValues(typeof(EnemyBaseAI.EnemyType));
		EnemyStat[] enemies = new EnemyStat[types.Length];
		// One enemy of each type, 10 units apart along x starting at -30, at z = 30.
		for (int i = 0; i < types.Length; i++)
			enemies[i] = Gameplay.Enemy(types[i], level, new Vector3(-30 + 10 * i, 0, 30), types[i] == EnemyBaseAI.EnemyType.Zombie);
		Engine.Step();
		EnemyStat zombie = enemies[0];
		Rigidbody bone = zombie.bip.GetComponentInChildren<Rigidbody>();
		Assert.True(bone.isKinematic);
		Assert.False(bone.GetComponent<Collider>().enabled);

		foreach (EnemyStat e in enemies) e.TakeDamage(1000, e.transform.position);
		Engine.Step();
		// Seven kills in all, yet the four stats below add up to six, so one of the types raises
		// none of them.
		Assert.Equal(7, level.gp.GetKills());
		Assert.Equal(1, Stat("Kill_zombies_ct"));
		Assert.Equal(3, Stat("Kill_robots_ct"));
		Assert.Equal(1, Stat("Kill_jackson"));
		Assert.Equal(1, Stat("Kill_jason"));
		// Only one of the seven kills counts toward the first objective, which shows 1 of 2.
		Assert.EndsWith("(1/2)", level.mission.Objective[0].lblRemaining.text);
		// On death the first bone under bip stops being kinematic and its collider turns on, while
		// the enemy's capsule and agent turn off.
		Assert.False(bone.isKinematic);
		Assert.True(bone.GetComponent<Collider>().enabled);
		Assert.False(zombie.GetComponent<CapsuleCollider>().enabled);
		Assert.False(zombie.GetComponent<NavMeshAgent>().enabled);
		Engine.Run(10f);
		Assert.True(zombie == null);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Hits the boss once per amount and tells which hits sent it running to a flee point.</summary>
	static bool[] Hits(EnemyStat boss, params int[] damage)
	{
		Animator anim = boss.GetComponent<Animator>();
		bool[] fled = new bool[damage.Length];
		for (int i = 0; i < damage.Length; i++)
		{
			// Clearing the trigger first means a Chase set by an earlier hit cannot count for this
			// one.
			anim.ResetTrigger("Chase");
			boss.TakeDamage(damage[i], boss.transform.position);
			fled[i] = anim.IsTriggerSet("Chase") && boss.GetComponent<EnemyBaseAI>().states == EnemyBaseAI.States.Flee;
			// Half a second of frames runs after each hit, so the next hit may land while the boss
			// is already running.
			Engine.Run(0.5f);
		}
		return fled;
	}

	[Fact]
	public void BossesFleeOncePerHealthBand()
	{
		Level level = Gameplay.Start();
		EnemyStat jackson = Gameplay.Enemy(EnemyBaseAI.EnemyType.Cyborg_Jackson, level, new Vector3(-20, 0, 30));
		EnemyStat stalled = Gameplay.Enemy(EnemyBaseAI.EnemyType.Cyborg_Jackson, level, new Vector3(0, 0, 30));
		EnemyStat jason = Gameplay.Enemy(EnemyBaseAI.EnemyType.Cyborg_Jason, level, new Vector3(20, 0, 30));
		Engine.Step();
		// Health after each hit: 98 96 86 50 30 15 12 11.
		Assert.Equal(new[] { true, false, true, true, true, true, true, false }, Hits(jackson, 2, 2, 10, 36, 20, 15, 3, 1));
		// 98, then 50 skips the 95..60 band: no more flight.
		Assert.Equal(new[] { true, false, false, false }, Hits(stalled, 2, 48, 20, 15));
		// 98 70 50 30 15 12 11: only below 60%.
		Assert.Equal(new[] { false, false, true, true, true, true, false }, Hits(jason, 2, 28, 20, 20, 15, 3, 1));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BossHitIntoAFleeBandWhileStunnedStillReachesItsFleePoint()
	{
		Level level = Gameplay.Start();
		GameObject prefab = Gameplay.EnemyPrefab(EnemyBaseAI.EnemyType.Cyborg_Jason, level);
		prefab.GetComponent<EnemyStat>().startingHealth = 1000;
		EnemyStat jason = Object.Instantiate(prefab, new Vector3(20, 0, 30), Quaternion.identity).GetComponent<EnemyStat>();
		EnemyBaseAI ai = jason.GetComponent<EnemyBaseAI>();
		Engine.Step();
		// 1000 - 149 leaves 851, or 85.1%, above the 60% below which Jason flees, so it does not
		// flee; 0.2 seconds later, still stunned from that hit, 300 more leave 551, or 55.1%.
		jason.TakeDamage(149, jason.transform.position);
		Engine.Run(0.2f);
		jason.TakeDamage(300, jason.transform.position);
		Assert.Equal(EnemyBaseAI.States.Flee, ai.states);
		Transform fleePoint = ai.target.transform;
		// Steps until the state leaves Flee, capped at 1500 frames so that a boss that never
		// arrives fails the assertions below instead of looping forever.
		for (int frame = 0; frame < 1500 && ai.states == EnemyBaseAI.States.Flee; frame++) Engine.Step();
		Assert.Equal(EnemyBaseAI.States.Idle, ai.states);
		Assert.True(Vector3.Distance(fleePoint.position, jason.transform.position) < 1);
		// After arrival the AI's target is no longer the flee point's object.
		Assert.NotSame(fleePoint.gameObject, ai.target);
		Engine.Run(1f);
		Assert.Empty(Engine.Errors);
	}

	// ---- 20. Spawning ----

	static int Alive(EnemySpawnPt pt) { return pt.GetComponentsInChildren<EnemyStat>().Length; }

	static void KillOne(EnemySpawnPt pt)
	{
		EnemyStat e = pt.GetComponentInChildren<EnemyStat>();
		e.TakeDamage(1000, e.transform.position);
		Engine.Run(10.5f);
	}

	[Fact]
	public void ZoneSpawnsEnemiesUpToTheAliveAndTotalLimits()
	{
		Level level = Gameplay.Start();
		EnemySpawnPt pt = new GameObject("SpawnPt").AddComponent<EnemySpawnPt>();
		pt.transform.position = new Vector3(0, 0, 40);
		pt.pfZombies = new[] { Gameplay.EnemyPrefab(EnemyBaseAI.EnemyType.Zombie, level) };
		pt.maxUnit = 2;
		pt.limitUnit = 3;
		GameObject zone = new GameObject("Zone");
		zone.transform.position = new Vector3(40, 0, 0);
		zone.AddComponent<SphereCollider>().isTrigger = true;
		zone.GetComponent<SphereCollider>().radius = 5;
		zone.AddComponent<ZoneTrigger>().enemySpawnPt = new[] { pt };
		new GameObject("EnemyManager").AddComponent<EnemyManager>().enemySpawnPt = new[] { pt };
		// The player at the origin is 40 units from the zone of radius 5, so two seconds pass with
		// nothing spawned.
		Engine.Run(2f);
		Assert.Equal(0, Alive(pt));

		Walk(level, zone.transform.position);
		Engine.Run(2f);
		// Two alive matches maxUnit, although limitUnit allows three in all.
		Assert.Equal(2, Alive(pt));
		Assert.Equal(pt.transform, pt.GetComponentInChildren<EnemyStat>().transform.parent);

		Walk(level, Vector3.zero);
		// The kill happens while the player is away from the zone and the count stays at 1:
		// nothing respawns until the player enters again.
		KillOne(pt);
		Assert.Equal(1, Alive(pt));
		Walk(level, zone.transform.position);
		Engine.Run(1f);
		Assert.Equal(2, Alive(pt));
		// Three have spawned so far, which is limitUnit, so no fourth appears even though the
		// player stays in the zone for the 10.5 seconds KillOne waits.
		KillOne(pt);
		Assert.Equal(1, Alive(pt));
		Assert.Empty(Engine.Errors);
	}

	// ---- 21. Items and interaction ----

	[Fact]
	public void TakingADocumentStoresItAndCountsTheObjectiveOnce()
	{
		Level level = Gameplay.Start(itemName: "Doc");
		ItemManager doc = Item(ItemManager.eTypeItem.Doc, "Doc", new Vector3(0, 0, 20));
		Engine.Step();
		// At z = 20 the item is outside its 2-unit trigger, so the prompt is off and E takes
		// nothing.
		Assert.False(doc.lblDetail.enabled);
		Host.Press(KeyCode.E);
		Assert.Empty(level.inventory.Items);

		Walk(level, doc.transform.position);
		Assert.True(doc.lblDetail.enabled);
		Assert.Equal(LocalizedTextKey.prompt_take_item, doc.lblDetail.GetComponent<TextLocalizer>().Key);
		Host.Press(KeyCode.E);
		// The second press finds the document already taken, so everything checked below counts
		// once.
		Host.Press(KeyCode.E);
		Assert.Equal(new[] { "Doc" }, level.inventory.Items);
		Assert.EndsWith("(1/2)", level.mission.Objective[0].lblRemaining.text);
		Assert.Equal(1, Played(AudioManager.audioManager.SoundAct_Doc));
		Assert.Equal(1, Stat("Discovered"));
		Assert.False(doc.lblDetail.enabled);
		Assert.True(doc == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EachItemTypeTakesItsOwnActionOnce()
	{
		Level level = Gameplay.Start(itemName: "Body");
		// From 100, 70 damage leaves 30; one use of the health pack brings it to 80, so a pack
		// gives 50.
		level.playerStat.ApplyDamage(70);
		ItemManager money = Item(ItemManager.eTypeItem.MoneyBag, "Money", new Vector3(20, 0, 0));
		ItemManager health = Item(ItemManager.eTypeItem.HealthPack, "Health", new Vector3(-20, 0, 0));
		ItemManager radio = Item(ItemManager.eTypeItem.Radio, "Radio", new Vector3(0, 0, -20), "Body");
		ItemManager body = Item(ItemManager.eTypeItem.Body, "Body", new Vector3(0, 0, 20));
		// Taking the body instantiates this prefab under it, the Fire(Clone) child checked below,
		// and the body itself stays.
		body.objFire = Engine.MakePrefab(new GameObject("Fire"));
		Engine.Step();
		// The radio needs Body, so the first visit finds it Locked, and the second visit, after
		// the body is taken, lets it be taken; each item gets two presses to show that its action
		// runs once.
		foreach (ItemManager item in new[] { money, health, radio, body, radio })
		{
			Walk(level, item.transform.position);
			if (item == radio) Assert.Equal(level.inventory.ChkRequired("Body") ? "Press E to take the item" : "Locked", radio.lblDetail.text);
			Host.Press(KeyCode.E);
			Host.Press(KeyCode.E);
		}
		Assert.Equal(1, level.gp.GetMoney());
		Assert.Equal(80, level.playerStat.Health);
		Assert.True(money == null && health == null && radio == null);
		Assert.Equal("Fire(Clone)", body.transform.GetChild(0).name);
		Assert.Equal(new[] { "Body", "Radio" }, level.inventory.Items);
		Assert.EndsWith("(1/2)", level.mission.Objective[0].lblRemaining.text);
		AudioManager a = AudioManager.audioManager;
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Played(a.SoundAct_Money), Played(a.SoundAct_Health), Played(a.SoundAct_Burn), Played(a.SoundAct_Radio) });
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DoorNeedsItsKeyBeforeItOpens()
	{
		Level level = Gameplay.Start();
		InteractManager door = Usable<InteractManager>("Door", new Vector3(0, 0, 20), "Key");
		door.typeObject = InteractManager.eTypeObject.Door;
		door.txtCanInteractItem = LocalizedTextKey.prompt_open_door;
		// The key is an ordinary Doc item whose name matches the door's requiredItem.
		ItemManager key = Item(ItemManager.eTypeItem.Doc, "Key", new Vector3(20, 0, 0));
		Engine.Step();
		Walk(level, door.transform.position);
		Assert.True(door.lblDetail.enabled);
		Assert.Equal("Locked", door.lblDetail.text);
		Host.Press(KeyCode.E);
		Assert.True(door.lblDetail.enabled);

		Walk(level, key.transform.position);
		Host.Press(KeyCode.E);
		Walk(level, door.transform.position);
		Assert.True(door.lblDetail.enabled);
		Assert.Equal("Press E to open the door", door.lblDetail.text);
		Host.Press(KeyCode.E);
		Assert.False(door.lblDetail.enabled);
		// Walking away and back shows that an opened door never offers its prompt again.
		Walk(level, Vector3.zero);
		Walk(level, door.transform.position);
		Assert.False(door.lblDetail.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SwitchSlidesItsDoorAndSuppliesRefillTheWeapons()
	{
		Level level = Gameplay.Start(weaponPri: 3, weaponSec: 6);
		InteractManager gate = Usable<InteractManager>("Gate", new Vector3(0, 0, 30), "");
		gate.typeObject = InteractManager.eTypeObject.Door;
		// The tween starts off; the switch turning it on is what the assertion below checks as the
		// gate opening.
		gate.gameObject.AddComponent<TweenPosition>().enabled = false;
		InteractManager lever = Usable<InteractManager>("Switch", new Vector3(10, 0, 20), "");
		lever.typeObject = InteractManager.eTypeObject.Switch_Door;
		lever.DoorObj = gate.gameObject;
		InteractManager supplies = Usable<InteractManager>("Supplies", new Vector3(-10, 0, 20), "");
		supplies.typeObject = InteractManager.eTypeObject.Supplies;
		Engine.Step();
		Walk(level, lever.transform.position);
		Host.Press(KeyCode.E);
		Assert.True(gate.GetComponent<TweenPosition>().enabled);
		Assert.Equal(1, Played(AudioManager.audioManager.SoundOpenGate));
		Walk(level, gate.transform.position);
		// The gate was opened through its switch, so no prompt shows at the gate itself.
		Assert.False(gate.lblDetail.enabled);

		// The weapon in hand fires for 0.2 seconds and one grenade is thrown, so both need
		// refilling at the supplies.
		Input.PressMouse(0);
		Engine.Run(0.2f);
		Input.ReleaseMouse(0);
		Host.Press(KeyCode.Q);
		level.player.SendMessage("ThrowGrenade");
		Assert.Equal("X 2", level.gp.lblGrenade.text);
		Walk(level, supplies.transform.position);
		// Two rounds, with weapons[6] set to 5 each time: supplies refill on every use, bringing
		// the weapon in hand, the other weapon and the grenades back to full.
		for (int i = 0; i < 2; i++)
		{
			level.weapons[6].Ammo = 5;
			Host.Press(KeyCode.E);
			Assert.Equal("30/30", level.gp.lblGun.text);
			Assert.Equal("X 3", level.gp.lblGrenade.text);
			Assert.Equal(30, level.weapons[6].Ammo);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RescuedHostageRunsToSafetyWithItsLabel()
	{
		Level level = Gameplay.Start(itemName: "Hostage");
		GameObject hud = new GameObject("HUD");
		hud.AddComponent<HUDRoot>();
		GameObject labelPrefab = Engine.MakePrefab(new GameObject("ItemLabel"));
		Scenes.Add<HUDText>("Text", labelPrefab.transform);
		ItemManager item = Item(ItemManager.eTypeItem.Hostage, "Hostage", new Vector3(0, 0, 20));
		item.gameObject.AddComponent<NavMeshAgent>().stoppingDistance = 0.5f;
		item.gameObject.AddComponent<Animator>();
		Hostage hostage = item.gameObject.AddComponent<Hostage>();
		hostage.targetSafe = new GameObject("Safe").transform;
		hostage.targetSafe.position = new Vector3(0, 0, 50);
		item.gameObject.AddComponent<ItemDetail>().prefab = labelPrefab;
		ColliderDisplayText sign = new GameObject("Sign").AddComponent<ColliderDisplayText>();
		sign.prefab = labelPrefab;
		sign.target = hostage.targetSafe;
		Engine.Step();
		// After two frames the HUD holds two follow labels, one from ItemDetail and one from the
		// sign; the sign's label stays on the safe point.
		Engine.Step();
		UIFollowTarget[] labels = hud.GetComponentsInChildren<UIFollowTarget>();
		Assert.Equal(2, labels.Length);
		Assert.Equal(hostage.targetSafe.position, labels[1].transform.position);

		Walk(level, hostage.transform.position);
		Host.Press(KeyCode.E);
		Assert.Equal(new[] { "Hostage" }, level.inventory.Items);
		Assert.EndsWith("(1/2)", level.mission.Objective[0].lblRemaining.text);
		Assert.Equal(1, Played(AudioManager.audioManager.SoundAct_Host));
		Engine.Run(1f);
		// Starting from z = 20, the hostage has moved more than 5 units toward the safe point at z
		// = 50 in one second, and its label follows it.
		Assert.True(hostage.transform.position.z > 25);
		Assert.Equal(hostage.transform.position, labels[0].transform.position);
		Engine.Run(5f);
		Assert.True(hostage == null);
		Assert.Empty(Engine.Errors);
	}
}
