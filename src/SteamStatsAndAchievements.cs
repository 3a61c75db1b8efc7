/*
 * Tracks gameplay counters, turns them into Steam achievements and keeps them in sync with Steam
 * user stats through Steamworks. Only one instance is kept: Awake destroys any duplicate and keeps
 * the first one across scene loads. OnEnable registers three Steam callbacks. Update then requests
 * the current stats every frame until Steam accepts the request, and OnUserStatsReceived loads the
 * achievement flags and the fourteen int counters and sets m_bStatsValid. After that, each public
 * counter method raises one counter and sets m_bStoreStats, and Update unlocks any achievement
 * whose threshold is reached and sends all counters back to Steam while that flag is set.
 */
using UnityEngine;
using Steamworks;


public class SteamStatsAndAchievements : MonoBehaviour
{
	/// <summary>
	/// Set by Awake in the first component, or by OnEnable if it is still null; other code reaches
	/// the one live component through it.
	/// </summary>
	public static SteamStatsAndAchievements instance;
	/// <summary>
	/// Private accessor that creates a host GameObject when needed. AddComponent runs Awake at
	/// once, and Awake stores the new component in instance, so later reads return that same
	/// component.
	/// </summary>
	static SteamStatsAndAchievements Instance {
		get {
			if (instance == null) {
				return new GameObject("SteamStatsAndAchievements").
						AddComponent<SteamStatsAndAchievements>();
			} 
			else {
				return instance;
			}
		}
	}
	/// <summary>
	/// Keeps only the first component. Any later one destroys its whole GameObject and returns
	/// before it touches instance, and the first one survives scene loads.
	/// </summary>
	void Awake () {
		if (instance != null) {
			Destroy(this.gameObject);
			return;
		}
		
		instance = this;
		
		DontDestroyOnLoad(this.gameObject);
	}
	
	/// <summary>
	/// ToString of each member is the API name passed to SetAchievement and GetAchievement, so
	/// renaming a member breaks its link to the Steam achievement. For example, Zombies_killer is
	/// sent exactly as spelled.
	/// </summary>
	enum Achievement : int
	{
		Beginner,
		Zombies_killer,
		Zombie_hunter,
		Zombie_destroyer,
		Zombie_eliminator,
		Robot_killer,
		Robot_hunter,
		Robot_destroyer,
		Robot_eliminator,
		Researcher,
		Arsenal,
		Commander,
		Friendly_man,
		One_man_show,
		Rambo,
		Rambo_II,
		The_shooter,
		Lucky_man,
		Cyborg_hunter,
		The_last_day,
		Zomborg_Eliminator
	};

	// Achievement array which will hold data about the achievements and their state
	Achievement_t[] m_Achievements = new Achievement_t[] {
		new Achievement_t(Achievement.Beginner, "Beginner", "First kill a zombie"),
		new Achievement_t(Achievement.Zombies_killer, "Zombie killer", "Kill 50 zombies"),
		new Achievement_t(Achievement.Zombie_hunter, "Zombie hunter", "Kill 100 zombies"),
		new Achievement_t(Achievement.Zombie_destroyer, "Zombie destroyer", "Kill 500 zombies"),
		new Achievement_t(Achievement.Zombie_eliminator, "Zombie eliminator", "Kill 1000 zombies"),
		new Achievement_t(Achievement.Robot_killer, "Robot killer", "First kill a robot"),
		new Achievement_t(Achievement.Robot_hunter, "Robot hunter", "Kill 10 robots"),
		new Achievement_t(Achievement.Robot_destroyer, "Robot destroyer", "Kill 30 robots"),
		new Achievement_t(Achievement.Robot_eliminator, "Robot eliminator", "Kill 50 robots"),
		new Achievement_t(Achievement.Researcher, "Researcher", "Discovered research evidences for the first time"),
		new Achievement_t(Achievement.Arsenal, "Arsenal", "Unlock all weapons"),
		new Achievement_t(Achievement.Commander, "Commander", "The mission is complete without anyone dying"),
		new Achievement_t(Achievement.Friendly_man, "Friendly man", "Unlock all buddy"),
		new Achievement_t(Achievement.One_man_show, "One man show", "Win 3 missions alone"),
		new Achievement_t(Achievement.Rambo, "Rambo", "Unlock PKM gun"),
		new Achievement_t(Achievement.Rambo_II, "Rambo II", "Unlock RPG gun"),
		new Achievement_t(Achievement.The_shooter, "The shooter", "Unlock SSG3000 gun"),
		new Achievement_t(Achievement.Lucky_man, "Lucky man", "Discovered a usable helicopter for the first time"),
		new Achievement_t(Achievement.Cyborg_hunter, "Cyborg hunter", "Eliminated the leader of mutated human name is jackson"),
		new Achievement_t(Achievement.The_last_day, "The last day", "Discover the secret factory"),
		new Achievement_t(Achievement.Zomborg_Eliminator, "Zomborg Eliminator", "Eliminated the leader of mutated human name is jason")
	};

	/// <summary>
	/// Mutable record for one achievement. m_bAchieved is filled from Steam and set by
	/// UnlockAchievement so that Update skips entries already unlocked. The name and description
	/// given here are replaced by Steam's display attributes once stats load.
	/// </summary>
	class Achievement_t
	{
		public Achievement m_eAchievementID;
		public string m_strName;
		public string m_strDescription;
		public bool m_bAchieved;

		/// <summary>
		/// Creates an Achievement. You must also mirror the data provided here in https://partner.steamgames.com/apps/achievements/yourappid
		/// </summary>
		/// <param name="achievementID">The "API Name Progress Stat" used to uniquely identify the achievement.</param>
		/// <param name="name">The "Display Name" that will be shown to players in game and on the Steam Community.</param>
		/// <param name="desc">The "Description" that will be shown to players in game and on the Steam Community.</param>
		public Achievement_t(Achievement achievementID, string name, string desc)
		{
			m_eAchievementID = achievementID;
			m_strName = name;
			m_strDescription = desc;
			m_bAchieved = false;
		}
	}

	// Game ID for the game this example pertains to (Needed for storing stats on servers)
	CGameID m_GameID;

	// Did we get the stats from Steam?
	bool m_bRequestedStats;
	/// <summary>
	/// Stays false until a successful stats callback arrives for this app. While it is false,
	/// Update stops after the request step and every counter method ignores its call, so progress
	/// made before that point is not counted.
	/// </summary>
	bool m_bStatsValid;

	// Should we store stats this frame?
	bool m_bStoreStats;
	
	// Current Stat details
	float m_flGameFeetTraveled;
	float m_ulTickCountGameStart;
	double m_flGameDurationSeconds;

	/// <summary>
	/// Stat counters mirrored from Steam. Each field name matches the stat name string used in both
	/// GetStat and SetStat, and each field is raised only by its own public method.
	/// </summary>
	int Kill_zombies_ct;
	int Kill_robots_ct;
	int Discovered;
	int Unlock_weapon_ct;
	int Unlock_buddy_ct;
	int Win_notdie;
	int Win_alone_ct;
	int Unlock_pkm;
	int Unlock_rpg;
	int Unlock_ssg;
	int Lucky;
	int Kill_jackson;
	int Final_Level;
	int Kill_jason;

	/// <summary>
	/// Callback registrations created in OnEnable and held in fields for the life of this
	/// component.
	/// </summary>
	protected Callback<UserStatsReceived_t> m_UserStatsReceived;
	protected Callback<UserStatsStored_t> m_UserStatsStored;
	protected Callback<UserAchievementStored_t> m_UserAchievementStored;

	/// <summary>
	/// On enable, we need to create a GameID for our game and setup our Steam Callbacks.
	/// </summary>
	void OnEnable()
	{
		if (instance == null) {
			instance = this;
		}
		// Without an initialized Steam manager nothing is registered and the game ID keeps its
		// default, so no stats callback is handled.
		if (!SteamManager.Initialized)
			return;

		// Cache the GameID for use in the Callbacks
		m_GameID = new CGameID(SteamUtils.GetAppID());

		// Callbacks
		m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
		m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
		m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

		// These need to be reset to get the stats upon an Assembly reload in the Editor.
		m_bRequestedStats = false;
		m_bStatsValid = false;
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{		
		if (!SteamManager.Initialized)
			return;

		// Get info from Steam
		if (!m_bRequestedStats)
		{
			if (!SteamManager.Initialized) {
				m_bRequestedStats = true;
				return;
			}
			// The request is asynchronous and its result arrives in OnUserStatsReceived. A false
			// return leaves m_bRequestedStats false, so the request is tried again next frame.
			bool bSuccess = SteamUserStats.RequestCurrentStats();
			m_bRequestedStats = bSuccess;
		}

		// Nothing below runs until OnUserStatsReceived has loaded the stats, so local zero
		// counters never overwrite Steam's values.
		if (!m_bStatsValid) {
			return;
		}

		// Get Achievement data
		foreach (Achievement_t achievement in m_Achievements) {
			if (achievement.m_bAchieved)
				continue;

			// Thresholds are checked every frame against the current counters. For example, with
			// Kill_zombies_ct at 120, Beginner, Zombies_killer and Zombie_hunter all unlock in the
			// same pass, while Zombie_destroyer waits for 500. The one-time stats only need to be
			// non-zero.
			switch (achievement.m_eAchievementID) {
			case Achievement.Beginner:
				if (Kill_zombies_ct != 0)
					UnlockAchievement(achievement);

				break;
			case Achievement.Zombies_killer:
					if (Kill_zombies_ct >= 50)
							UnlockAchievement(achievement);
					break;
			case Achievement.Zombie_hunter:
					if (Kill_zombies_ct >= 100)
							UnlockAchievement(achievement);
					break;
			case Achievement.Zombie_destroyer:
					if (Kill_zombies_ct >= 500)
							UnlockAchievement(achievement);
					break;
			case Achievement.Zombie_eliminator:
					if (Kill_zombies_ct >= 1000)
						UnlockAchievement(achievement);
					break;
			case Achievement.Robot_killer:
					if (Kill_robots_ct != 0)
							UnlockAchievement(achievement);
					break;
			case Achievement.Robot_hunter:
					if (Kill_robots_ct >= 10)
							UnlockAchievement(achievement);
					break;
			case Achievement.Robot_destroyer:
					if (Kill_robots_ct >= 30)
							UnlockAchievement(achievement);
					break;
			case Achievement.Robot_eliminator:
					if (Kill_robots_ct >= 50)
							UnlockAchievement(achievement);
					break;
			case Achievement.Researcher:
					if (Discovered != 0)
							UnlockAchievement(achievement);
					break;
			case Achievement.Arsenal:
					// Arsenal needs ten calls to UnlockWeapon, and Friendly_man below needs three
					// calls to UnlockBuddy.
					if (Unlock_weapon_ct >= 10)
							UnlockAchievement(achievement);
					break;
			case Achievement.Commander:
					if (Win_notdie != 0)
							UnlockAchievement(achievement);
					break;
			case Achievement.Friendly_man:
					if (Unlock_buddy_ct >= 3)
							UnlockAchievement(achievement);
					break;
			case Achievement.One_man_show:
					if (Win_alone_ct >= 3)
							UnlockAchievement(achievement);
					break;
			case Achievement.Rambo:
					if (Unlock_pkm != 0)
							UnlockAchievement(achievement);
					break;
			case Achievement.Rambo_II:
					if (Unlock_rpg != 0)
							UnlockAchievement(achievement);
					break;
			case Achievement.The_shooter:
					if (Unlock_ssg != 0)
							UnlockAchievement(achievement);
					break;
			case Achievement.Lucky_man:
					if (Lucky != 0)
							UnlockAchievement(achievement);
					break;
			case Achievement.Cyborg_hunter:
					if (Kill_jackson != 0)
							UnlockAchievement(achievement);
					break;
			case Achievement.The_last_day:
					if (Final_Level != 0)
							UnlockAchievement(achievement);
					break;
			case Achievement.Zomborg_Eliminator:
					if (Kill_jason != 0)
							UnlockAchievement(achievement);
					break;
			}
		}

		// Set by any counter method or unlock. All fourteen stats are written together, so a
		// change to one counter still sends every value.
		if (m_bStoreStats)
		{
			// Set stats
			SteamUserStats.SetStat("Kill_zombies_ct", Kill_zombies_ct);
			SteamUserStats.SetStat("Kill_robots_ct", Kill_robots_ct);
			SteamUserStats.SetStat("Discovered", Discovered);
			SteamUserStats.SetStat("Unlock_weapon_ct", Unlock_weapon_ct);
			SteamUserStats.SetStat("Unlock_buddy_ct", Unlock_buddy_ct);
			SteamUserStats.SetStat("Win_notdie", Win_notdie);
			SteamUserStats.SetStat("Win_alone_ct", Win_alone_ct);
			SteamUserStats.SetStat("Unlock_pkm", Unlock_pkm);
			SteamUserStats.SetStat("Unlock_rpg", Unlock_rpg);
			SteamUserStats.SetStat("Unlock_ssg", Unlock_ssg);
			SteamUserStats.SetStat("Lucky", Lucky);
			SteamUserStats.SetStat("Kill_jackson", Kill_jackson);
			SteamUserStats.SetStat("Final_Level", Final_Level);
			SteamUserStats.SetStat("Kill_jason", Kill_jason);

			// StoreStats sends the stats and the achievements set since the last store; the
			// server's answer comes back through OnUserStatsStored and OnAchievementStored.
			bool bSuccess = SteamUserStats.StoreStats();
			// If this failed, we never sent anything to the server, try
			// again later.
			m_bStoreStats = !bSuccess;
		}
	}
	//-----------------------------------------------------------------------------
	// Purpose: Unlock this achievement
	//-----------------------------------------------------------------------------
	void UnlockAchievement(Achievement_t achievement)
	{
		// Marking it locally first stops Update from calling SetAchievement for it again on the
		// next frame, even before the server confirms.
		achievement.m_bAchieved = true;
		// mark it down
		SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());
		// Store stats end of frame
		m_bStoreStats = true;
	}

	//-----------------------------------------------------------------------------
	// Purpose: We have stats data from Steam. It is authoritative, so update
	//			our data with those results now.
	//-----------------------------------------------------------------------------
	private void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
		if (!SteamManager.Initialized)
			return;

		Debug.Log(pCallback.m_nGameID);
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("Received stats and achievements from Steam\n");

				// Set in the same call as the loads below, so the next Update sees the flag, the
				// achievement states and the counters together.
				m_bStatsValid = true;

				// load achievements
				foreach (Achievement_t ach in m_Achievements)
				{
					// GetAchievement writes straight into m_bAchieved, so Update skips
					// achievements already unlocked on Steam. A false return means Steam does not
					// know the API name, and the local name and description are kept.
					bool ret = SteamUserStats.GetAchievement(ach.m_eAchievementID.ToString(), out ach.m_bAchieved);
					if (ret)
					{
						ach.m_strName = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "name");
						ach.m_strDescription = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "desc");
					}
					else
					{
						Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + ach.m_eAchievementID + "\nIs it registered in the Steam Partner site?");
					}
				}
				// Each GetStat overwrites the local counter with Steam's value and discards any
				// local count, which is why the counter methods refuse to run before this point.
				SteamUserStats.GetStat("Kill_zombies_ct", out Kill_zombies_ct);
				SteamUserStats.GetStat("Kill_robots_ct", out Kill_robots_ct);
				SteamUserStats.GetStat("Discovered", out Discovered);
				SteamUserStats.GetStat("Unlock_weapon_ct", out Unlock_weapon_ct);
				SteamUserStats.GetStat("Unlock_buddy_ct", out Unlock_buddy_ct);
				SteamUserStats.GetStat("Win_notdie", out Win_notdie);
				SteamUserStats.GetStat("Win_alone_ct", out Win_alone_ct);
				SteamUserStats.GetStat("Unlock_pkm", out Unlock_pkm);
				SteamUserStats.GetStat("Unlock_rpg", out Unlock_rpg);
				SteamUserStats.GetStat("Unlock_ssg", out Unlock_ssg);
				SteamUserStats.GetStat("Lucky", out Lucky);
				SteamUserStats.GetStat("Kill_jackson", out Kill_jackson);
				SteamUserStats.GetStat("Final_Level", out Final_Level);
				SteamUserStats.GetStat("Kill_jason", out Kill_jason);
			}
			else
			{
				Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
			}
		}
	}
	
	// Kill_zombies_ct
	public void KillZombies()
	{
		// Calls made before stats are valid are dropped, not queued.
		if (!m_bStatsValid)
			return;

		// Update saves the new count at the end of the frame and re-checks the thresholds there;
		// for example, the 50th call unlocks Zombies_killer.
		Kill_zombies_ct++;
		Debug.Log("Kill_zombies_ct" + Kill_zombies_ct);
		m_bStoreStats = true;
	}

	public void KillRobots()
	{
		if (!m_bStatsValid)
			return;

		// Robot thresholds are the first kill, then 10, 30 and 50.
		Kill_robots_ct++;
		Debug.Log("Kill_robots_ct" + Kill_robots_ct);
		m_bStoreStats = true;
	}
	
	public void DiscoveredRS()
	{
		if (!m_bStatsValid)
			return;
		
		// Any non-zero value unlocks Researcher; later calls only raise the stat.
		Discovered++;
		Debug.Log("Discovered" + Discovered);
		m_bStoreStats = true;
	}
	
	// Unlock_weapon_ct
	public void UnlockWeapon()
	{
		if (!m_bStatsValid)
			return;
		
		// The tenth call reaches the Arsenal threshold.
		Unlock_weapon_ct++;
		Debug.Log("Unlock_weapon_ct" + Unlock_weapon_ct);
		m_bStoreStats = true;
	}
	
	public void UnlockBuddy()
	{
		if (!m_bStatsValid)
			return;
		
		// The third call reaches the Friendly_man threshold.
		Unlock_buddy_ct++;
		Debug.Log("Unlock_buddy_ct" + Unlock_buddy_ct);
		m_bStoreStats = true;
	}
	
	public void WinNotDie()
	{
		if (!m_bStatsValid)
			return;
		
		// The first call unlocks Commander.
		Win_notdie++;
		Debug.Log("Win_notdie" + Win_notdie);
		m_bStoreStats = true;
	}
	
	public void WinAlone()
	{
		if (!m_bStatsValid)
			return;
		
		// The third call unlocks One_man_show.
		Win_alone_ct++;
		Debug.Log("Win_alone_ct" + Win_alone_ct);
		m_bStoreStats = true;
	}
	
	public void UnlockPKM()
	{
		if (!m_bStatsValid)
			return;
		
		// Only the change from zero matters for Rambo; Rambo_II and The_shooter follow the same
		// pattern in the next two methods.
		Unlock_pkm++;
		Debug.Log("Unlock_pkm" + Unlock_pkm);
		m_bStoreStats = true;
	}
	
	public void UnlockRPG()
	{
		if (!m_bStatsValid)
			return;
		
		Unlock_rpg++;
		Debug.Log("Unlock_rpg" + Unlock_rpg);
		m_bStoreStats = true;
	}
	
	public void UnlockSSG()
	{
		if (!m_bStatsValid)
			return;
		
		Unlock_ssg++;
		Debug.Log("Unlock_ssg" + Unlock_ssg);
		m_bStoreStats = true;
	}
	
	public void LuckyMan()
	{
		if (!m_bStatsValid)
			return;
		
		// The first call unlocks Lucky_man.
		Lucky++;
		Debug.Log("Lucky" + Lucky);
		m_bStoreStats = true;
	}
	
	public void KillJackson()
	{
		if (!m_bStatsValid)
			return;
		
		// The first call unlocks Cyborg_hunter.
		Kill_jackson++;
		Debug.Log("Kill_jackson" + Kill_jackson);
		m_bStoreStats = true;
	}
	
	public void FinalLevel()
	{
		if (!m_bStatsValid)
			return;
		
		// The first call unlocks The_last_day.
		Final_Level++;
		Debug.Log("Final_Level" + Final_Level);
		m_bStoreStats = true;
	}
	
	public void KillJason()
	{
		if (!m_bStatsValid)
			return;
		
		// The first call unlocks Zomborg_Eliminator.
		Kill_jason++;
		Debug.Log("Kill_jason" + Kill_jason);
		m_bStoreStats = true;
	}
	//-----------------------------------------------------------------------------
	// Purpose: Our stats data was stored!
	//-----------------------------------------------------------------------------
	private void OnUserStatsStored(UserStatsStored_t pCallback)
	{
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong) m_GameID == pCallback.m_nGameID)
		{
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("StoreStats - success");
			}
			else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
			{
				// One or more stats we set broke a constraint. They've been reverted,
				// and we should re-iterate the values now to keep in sync.
				Debug.Log("StoreStats - some failed to validate");
				// Fake up a callback here so that we re-load the values.
				UserStatsReceived_t callback = new UserStatsReceived_t();
				// A success result with this app's ID makes OnUserStatsReceived pass both of its
				// checks. It then re-reads every achievement and stat from Steam's reverted values
				// and overwrites the local counters.
				callback.m_eResult = EResult.k_EResultOK;
				callback.m_nGameID = (ulong)m_GameID;
				OnUserStatsReceived(callback);
			}
			else
			{
				Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
			}
		}
	}
	//-----------------------------------------------------------------------------
	// Purpose: An achievement was stored
	//-----------------------------------------------------------------------------
	private void OnAchievementStored(UserAchievementStored_t pCallback)
	{
		// We may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			// A max progress of zero marks a real unlock; a non-zero value reports progress toward
			// an achievement tied to a progress stat, such as 3 of 10.
			if (0 == pCallback.m_nMaxProgress)
			{
				Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
			}
			else
			{
				Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
			}
		}
	}
}
