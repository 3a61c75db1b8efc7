/*
 * Checks that events reported to GameData raise the platform's stat counters and unlock
 * achievements at set counts. Each test saves stats through SteamUserStats before the game starts,
 * raises events, steps a frame, and then reads achievements and stats back through SteamUserStats
 * and Stat.
 */
using Steamworks;
using UnityEngine;
using Xunit;
using static Host;

public class AchievementTests
{
	/// <summary>Boots with these stats saved on the platform; the first frames fetch them.</summary>
	static void Boot(string saved, int value)
	{
		Host.Fresh();
		SteamUserStats.SetStat(saved, value);
		Scenes.Start();
		Engine.Run(0.1f);
	}

	static bool Achieved(string name) { bool done; SteamUserStats.GetAchievement(name, out done); return done; }

	[Fact]
	public void FiftiethZombieKillUnlocksZombieKillerAndStoresTheCount()
	{
		// Saved at 49, one kill short of 50: the boot unlocks Beginner only, and the single kill
		// below brings the count to 50, where Zombies_killer is expected.
		Boot("Kill_zombies_ct", 49);
		Assert.True(Achieved("Beginner"));
		Assert.False(Achieved("Zombies_killer"));
		GameData.gameData.KillZombies();
		Engine.Step();
		Assert.True(Achieved("Zombies_killer"));
		Assert.False(Achieved("Zombie_hunter"));
		Assert.Equal(50, Stat("Kill_zombies_ct"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CountersWaitForTheFetchedStatsAndSavedUnlocksAreNotStoredAgain()
	{
		Host.Fresh();
		SteamUserStats.SetStat("Kill_zombies_ct", 5);
		SteamUserStats.SetAchievement("Beginner");
		SteamUserStats.StoreStats();
		Scenes.Start();
		int stores = SteamUserStats.StoreStatsCount;
		GameData.gameData.KillZombies();
		Engine.Step();
		Engine.Step();
		Assert.Equal(stores, SteamUserStats.StoreStatsCount);
		GameData.gameData.KillZombies();
		Engine.Step();
		// The 5 saved plus two kills would make 7, so expecting 6 means the kill raised before any
		// frame ran is not in the stored count; the single extra store shows the saved Beginner
		// unlock is not stored again.
		Assert.Equal(6, Stat("Kill_zombies_ct"));
		Assert.Equal(stores + 1, SteamUserStats.StoreStatsCount);
	}

	[Fact]
	public void TiersAreCheckedIndependently()
	{
		Boot("Kill_zombies_ct", 120);
		Assert.True(Achieved("Beginner") && Achieved("Zombies_killer") && Achieved("Zombie_hunter"));
		Assert.False(Achieved("Zombie_destroyer"));
		GameData gd = GameData.gameData;
		for (int i = 0; i < 9; i++) gd.KillRobot();
		for (int i = 0; i < 9; i++) gd.UnlockWeapon();
		gd.UnlockBuddy(); gd.UnlockBuddy(); gd.WinAlone(); gd.WinAlone();
		Engine.Step();
		Assert.True(Achieved("Robot_killer"));
		Assert.False(Achieved("Robot_hunter") || Achieved("Arsenal") || Achieved("Friendly_man") || Achieved("One_man_show"));
		// One more of each brings the counts to 10 robots, 10 weapons, 3 buddies and 3 solo wins,
		// where the four unlocks below are expected; at 9, 9, 2 and 2 only Robot_killer was
		// unlocked.
		gd.KillRobot(); gd.UnlockWeapon(); gd.UnlockBuddy(); gd.WinAlone();
		Engine.Step();
		Assert.True(Achieved("Robot_hunter") && Achieved("Arsenal") && Achieved("Friendly_man") && Achieved("One_man_show"));
		Assert.False(Achieved("Robot_destroyer"));
		Assert.Equal(10, Stat("Kill_robots_ct"));
	}

	[Fact]
	public void EachOneOffEventUnlocksItsOwnAchievement()
	{
		Boot("Kill_zombies_ct", 0);
		GameData gd = GameData.gameData;
		var events = new (System.Action, string, string)[] {
			(gd.DiscoveredRS, "Discovered", "Researcher"), (gd.WinNotDie, "Win_notdie", "Commander"),
			(gd.UnlockPKM, "Unlock_pkm", "Rambo"), (gd.UnlockRPG, "Unlock_rpg", "Rambo_II"),
			(gd.UnlockSSG, "Unlock_ssg", "The_shooter"), (gd.LuckyMan, "Lucky", "Lucky_man"),
			(gd.KillJackson, "Kill_jackson", "Cyborg_hunter"), (gd.FinalLevel, "Final_Level", "The_last_day"),
			(gd.KillJason, "Kill_jason", "Zomborg_Eliminator") };
		foreach ((System.Action happen, string stat, string achievement) in events)
		{
			Assert.False(Achieved(achievement));
			happen();
			Engine.Step();
			Assert.True(Achieved(achievement), achievement);
			Assert.Equal(1, Stat(stat));
		}
	}
}
