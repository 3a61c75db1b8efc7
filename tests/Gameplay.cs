// A level scene as the game's level scenes hold it, built through the stand-in engine for the gameplay tests:
// the HUD and mission objects, the player (tagged Player, named TS_militias), the three buddies, an enemy
// prefab maker and the camera. The floor is y = 0; the camera looks straight down from above.
using AutoLocalization;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Holds the objects Gameplay.Build wires together, so tests can reach the player, buddies,
/// weapons, goal and managers directly.
/// </summary>
public class Level
{
	public GamePlayController gp;
	public MissionManager mission;
	public InventoryManager inventory;
	public GameObject player;
	public GameObject[] buddies;
	public GameObject goal, compass;
	public WeaponLauncher[] weapons;
	public WeaponLauncher grenade;
	public Transform[] fleePoints;

	/// <summary>
	/// These read the component from the player or controller on every access, so they follow
	/// whatever the scene currently holds.
	/// </summary>
	public PlayerStat playerStat { get { return player.GetComponent<PlayerStat>(); } }
	public PlayerAttack playerAttack { get { return player.GetComponent<PlayerAttack>(); } }
	public GameObject buddy { get { return gp.GetBuddyObj(); } }
}

public static class Gameplay
{
	/// <summary>Boots the game, saves the chosen buddy (-1 for none) and weapons, and loads level 1 with one objective.</summary>
	public static Level Start(int buddyId = -1, int maxObjective = 2, string itemName = "Zombie", int weaponPri = 0, int weaponSec = 1)
	{
		Host.Boot();
		// The buddy and weapon choices are written before the scene switch so the level can read
		// them as it loads.
		PlayerPrefs.SetInt(Tags.PF_CurrentBuddy, buddyId);
		PlayerPrefs.SetInt(Tags.PF_CurrentPriWeapon, weaponPri);
		PlayerPrefs.SetInt(Tags.PF_CurrentSecWeapon, weaponSec);
		Level level = null;
		// level is set only inside this handler, so Start returns null unless a scene named
		// SCENE_GAMEPLAY1 loads during the two steps below.
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (s, m) => { if (s.name == Tags.SCENE_GAMEPLAY1) level = Build(maxObjective, itemName); };
		GameManager.SwitchScene(Tags.SCENE_GAMEPLAY1);
		Engine.Step();
		Engine.Step();
		return level;
	}

	/// <summary>
	/// Creates a named object holding T, optionally parented, and returns that component.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component { return Scenes.Add<T>(name, parent); }

	/// <summary>
	/// Both tweens start disabled, so the object stays still and opaque until game code enables
	/// one.
	/// </summary>
	static GameObject Tweened(string name, bool panel)
	{
		GameObject go = new GameObject(name);
		if (panel) go.AddComponent<UIPanel>(); else go.AddComponent<UIWidget>();
		go.AddComponent<TweenAlpha>().enabled = false;
		go.AddComponent<TweenPosition>().enabled = false;
		return go;
	}

	static UILabel TweenedLabel(string name)
	{
		UILabel label = Scenes.LocalizedLabel(name);
		label.gameObject.AddComponent<TweenAlpha>().enabled = false;
		return label;
	}

	/// <summary>
	/// Builds the camera, HUD, mission manager, player, buddies, goal and compass, and wires their
	/// references both ways before any of their updates run.
	/// </summary>
	static Level Build(int maxObjective, string itemName)
	{
		Level level = new Level();
		Camera cam = Add<Camera>("Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 20, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		cam.gameObject.AddComponent<TopDownCamera>();
		Add<Transform>("CamMinimap");
		Add<SeeThroughSystem>("SeeThrough");
		// The two flee points at (-30, 0, -30) and (30, 0, -30) are handed by reference to every
		// enemy made with EnemyPrefab.
		level.fleePoints = new[] { Add<Transform>("Flee1"), Add<Transform>("Flee2") };
		level.fleePoints[0].position = new Vector3(-30, 0, -30);
		level.fleePoints[1].position = new Vector3(30, 0, -30);

		GameObject root = new GameObject("GamePlay");
		// The GamePlay component is stored through its GamePlayController type, so tests call it
		// through that type.
		GamePlayController gp = level.gp = root.AddComponent<GamePlay>();
		MissionManager mm = level.mission = root.AddComponent<MissionManager>();
		level.inventory = root.AddComponent<InventoryManager>();

		gp.lblGrenade = Scenes.Label("Grenades");
		gp.lblGun = Scenes.Label("Gun");
		gp.lblDebug = Scenes.Label("Debug");
		gp.objGrenade = Tweened("GrenadeIcon", false);
		gp.spGun = Tweened("GunIcon", false).AddComponent<UI2DSprite>();
		gp.spUIWeapon = new Sprite[10];
		// Sprite i is named after weapon i, the same name used for inventory slot i below.
		for (int i = 0; i < 10; i++) gp.spUIWeapon[i] = new Sprite { name = Scenes.WeaponNames[i] };

		// strDataText gets maxObjective entries but only the first is set, so maxObjective must be
		// at least 1 or the next assignment throws.
		MissionManager.clsObjective obj = new MissionManager.clsObjective
		{
			chkToggle = Add<UIToggle>("Check"), chkToggleBanner = Add<UIToggle>("BannerCheck"),
			lblRemaining = Scenes.LocalizedLabel("Remaining"), lblRemainingBanner = Scenes.LocalizedLabel("BannerRemaining"),
			objBanner = Tweened("Banner", false), maxObjective = maxObjective, itemName = itemName,
			strLabel = LocalizedTextKey.objective_kill_zombies, strDataText = new LocalizedTextKey[maxObjective]
		};
		obj.strDataText[0] = LocalizedTextKey.line_document_found;
		mm.Objective = new[] { obj };
		mm.pnMission = Tweened("MissionPanel", true);
		mm.pnWin = Scenes.Panel("WinPanel");
		mm.pnLose = Scenes.Panel("LosePanel");
		mm.pnMenu = Tweened("MenuPanel", true);
		mm.pnControl = Tweened("ControlPanel", true);
		mm.pnMinimap = Scenes.Panel("Minimap");
		// The labels are created first and then found by name, so each of these names must be
		// unique in the scene.
		foreach (string n in new[] { "Kills", "MoneyPicked", "Earn", "MissionMoney", "Total" }) Scenes.Label(n);
		mm.lblKills = GameObject.Find("Kills").GetComponent<UILabel>();
		mm.lblMoney = GameObject.Find("MoneyPicked").GetComponent<UILabel>();
		mm.lblEarn = GameObject.Find("Earn").GetComponent<UILabel>();
		mm.lblMissionMoney = GameObject.Find("MissionMoney").GetComponent<UILabel>();
		mm.lblTotal = GameObject.Find("Total").GetComponent<UILabel>();
		mm.lblTextTR = TweenedLabel("SpeakTR");
		mm.lblTextBR = TweenedLabel("SpeakBR");
		mm.strFinishedText = LocalizedTextKey.line_mission_finished;

		GameObject player = level.player = Character("TS_militias", "Player", false);
		gp.objPlayer = player;
		PlayerProfile profile = player.AddComponent<PlayerProfile>();
		Transform model = Add<Transform>("Model", player.transform);
		profile.objHead = Parts("Head", model); profile.objScarf = Parts("Scarf", model); profile.objBody = Parts("Body", model);
		profile.objEquip = Parts("Equip", model); profile.objLegs = Parts("Legs", model);
		profile.objSkin = new Texture[] { new Texture2D(8, 8), new Texture2D(8, 8), new Texture2D(8, 8) };
		profile.mat = new Material();
		PlayerAttack attack = player.GetComponent<PlayerAttack>();
		attack.weaponInv = new GameObject[10];
		level.weapons = new WeaponLauncher[10];
		// Slot i in weaponInv and level.weapons is the same object; slot 7 becomes an RPG, slot 1
		// a rifle, the rest keep the default type, and slot 0 is equipped.
		for (int i = 0; i < 10; i++)
		{
			level.weapons[i] = Weapon(Scenes.WeaponNames[i], player.transform, false);
			attack.weaponInv[i] = level.weapons[i].gameObject;
		}
		level.weapons[7].weaponType = WeaponLauncher.eWeaponType.Rpg;
		level.weapons[1].weaponType = WeaponLauncher.eWeaponType.Rifle;
		attack.weapon = level.weapons[0];
		attack.grenade = level.grenade = Weapon("Grenade", player.transform, true);

		level.buddies = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Buddies stand at x = 2, 3 and 4, z = -2, follow the player, and start inactive;
			// gp.buddy holds all three.
			GameObject b = level.buddies[i] = Character("Buddy" + (i + 1), "Freind", true);
			b.transform.position = new Vector3(2 + i, 0, -2);
			b.GetComponent<PlayerMovement>().followTarget = player;
			b.GetComponent<PlayerAttack>().weapon = Weapon("BuddyGun", b.transform, false);
			b.GetComponent<PlayerAttack>().grenade = Weapon("BuddyGrenade", b.transform, true);
			b.SetActive(false);
		}
		gp.buddy = level.buddies;

		// The goal is a trigger sphere 40 units ahead that starts inactive; the mission manager
		// and the compass share the same object.
		level.goal = new GameObject("Goal");
		level.goal.transform.position = new Vector3(0, 0, 40);
		level.goal.AddComponent<SphereCollider>().isTrigger = true;
		level.goal.AddComponent<GoalTrigger>();
		level.goal.SetActive(false);
		mm.objGoal = level.goal;
		Compass compass = Add<Compass>("Compass");
		compass.objGoal = level.goal;
		compass.trnPlayer = player.transform;
		compass.objEasyDecal = Add<Transform>("Decal", compass.transform).gameObject;
		level.compass = mm.objCompass = compass.gameObject;
		compass.gameObject.SetActive(false);
		return level;
	}

	static GameObject[] Parts(string prefix, Transform parent)
	{
		// Returns three children named prefix plus 1, 2 and 3.
		return new[] { Add<Transform>(prefix + "1", parent).gameObject, Add<Transform>(prefix + "2", parent).gameObject, Add<Transform>(prefix + "3", parent).gameObject };
	}

	/// <summary>The player or a buddy: controller, animator, aim, movement, attack, health bar and its focus point.</summary>
	static GameObject Character(string name, string tag, bool buddy)
	{
		GameObject go = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer("Player") };
		Animator anim = go.AddComponent<Animator>();
		anim.layers.Add("Weapon Action");
		go.AddComponent<AimIK>();
		CharacterController cc = go.AddComponent<CharacterController>();
		// Only buddies get a NavMeshAgent.
		if (buddy) go.AddComponent<NavMeshAgent>();
		PlayerMovement move = go.AddComponent<PlayerMovement>();
		move.isFreind = buddy;
		// ~0 lets movement target every layer, while aiming is limited to the Zombie layer that
		// enemies use.
		move.layerMaskTarget = ~0;
		move.layerMaskAimTarget = 1 << LayerMask.NameToLayer("Zombie");
		go.AddComponent<PlayerAnimation>();
		PlayerAttack attack = go.AddComponent<PlayerAttack>();
		attack.AimPt = Add<Transform>("AimPt", go.transform).gameObject;
		attack.AimPt.transform.localPosition = new Vector3(0, 1.5f, 0.6f);
		attack.delayTimeShoot = 0.5f;
		PlayerStat stat = go.AddComponent<PlayerStat>();
		stat.isBuddy = buddy;
		stat.coll = cc;
		// The health bar is created at the scene root, so its name includes the character's name
		// to keep it distinct.
		stat.pbHealth = Add<UIProgressBar>(name + "Health");
		stat.tweenAlpha = Tweened(name + "HealthFlash", false).GetComponent<TweenAlpha>();
		Add<Transform>("FocusPoint", go.transform).localPosition = new Vector3(0, 1.5f, 0);
		return go;
	}

	public static WeaponLauncher Weapon(string name, Transform parent, bool isThrow)
	{
		WeaponLauncher w = Add<WeaponLauncher>(name, parent);
		w.isThrow = isThrow;
		// Throwables get 3 rounds and 100 damage, guns get 30 rounds and 20 damage; a FireRate of
		// 0 allows a shot on every call, and reloading takes a second.
		w.Ammo = w.AmmoMax = isThrow ? 3 : 30;
		w.Damage = isThrow ? 100 : 20;
		w.FireRate = 0f;
		w.ReloadTime = 1f;
		Transform muzzle = Add<Transform>("Muzzle", w.transform);
		muzzle.localPosition = new Vector3(0, 1.5f, 0.8f);
		// The muzzle, 1.5 up and 0.8 ahead of the weapon, is its only launch point.
		w.MissileOuter = new[] { muzzle };
		w.flashLight = Add<Light>("Flashlight", w.transform);
		return w;
	}

	/// <summary>An enemy as its prefab holds it: body collider, agent, animator, health, AI and attack, and ragdoll bones.</summary>
	public static GameObject EnemyPrefab(EnemyBaseAI.EnemyType type, Level level, bool kill = false)
	{
		// Enemies use the Zombie layer, which is the layer the characters' aim mask accepts.
		GameObject go = Engine.MakePrefab(new GameObject(type.ToString()) { tag = "Enemy", layer = LayerMask.NameToLayer("Zombie") });
		go.AddComponent<CapsuleCollider>();
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<Animator>();
		go.AddComponent<AimIK>();
		EnemyStat stat = go.AddComponent<EnemyStat>();
		stat.bip = Add<Transform>("Bip", go.transform).gameObject;
		// The Spine bone's collider, body and joint give the ragdoll one part under Bip.
		GameObject bone = Add<Transform>("Spine", stat.bip.transform).gameObject;
		bone.AddComponent<SphereCollider>();
		bone.AddComponent<Rigidbody>();
		bone.AddComponent<CharacterJoint>();
		stat.pbHealth = Add<UIProgressBar>("Health", go.transform);
		stat.tweenAlpha = Tweened("HealthFlash", false).GetComponent<TweenAlpha>();
		// The flash object is created at the root and then moved under the enemy, so Instantiate
		// copies it together with the enemy.
		stat.tweenAlpha.transform.SetParent(go.transform);
		EnemyBaseAI ai = go.AddComponent<EnemyBaseAI>();
		ai.enemyType = type;
		ai.speed = 3;
		ai.trnFleePoint = level.fleePoints;
		matList blood = Add<matList>("Blood", go.transform);
		blood.pfEffect = new[] { Engine.MakePrefab(new GameObject("BloodFx")) };
		ai.blood = blood.gameObject;
		go.AddComponent<EnemyAttack>();
		// Only the two droid types and Cyborg_Jason carry a gun, and it reloads by itself.
		if (type == EnemyBaseAI.EnemyType.Assault_droid || type == EnemyBaseAI.EnemyType.Heavy_droid || type == EnemyBaseAI.EnemyType.Cyborg_Jason)
		{
			ai.weapon = Weapon("EnemyGun", go.transform, false);
			ai.weapon.AutoReload = true;
		}
		if (type == EnemyBaseAI.EnemyType.Cyborg_Kamikaze) go.AddComponent<Damage>();
		// The KillObjective item name matches Start's default itemName, so killing such an enemy
		// counts toward the default objective.
		if (kill) go.AddComponent<KillObjective>().itemName = "Zombie";
		return go;
	}

	/// <summary>An enemy placed in the level as a scene object.</summary>
	public static EnemyStat Enemy(EnemyBaseAI.EnemyType type, Level level, Vector3 position, bool kill = false)
	{
		// Each call builds a fresh prefab and places one copy at the position with no rotation,
		// returning the copy's EnemyStat.
		GameObject e = Object.Instantiate(EnemyPrefab(type, level, kill), position, Quaternion.identity);
		return e.GetComponent<EnemyStat>();
	}
}
