// Stand-in for the platform client's user stats and achievements API: stats, achievements and
// callbacks live in memory, with no network, and every answer is delivered synchronously.

using System;
using System.Collections.Generic;

namespace Steamworks
{
	public enum EResult
	{
		k_EResultOK = 1,
		k_EResultFail = 2,
		k_EResultInvalidParam = 8
	}

	public struct AppId_t
	{
		public uint m_AppId;

		public AppId_t(uint value)
		{
			m_AppId = value;
		}

		public static explicit operator uint(AppId_t appId)
		{
			return appId.m_AppId;
		}
	}

	public struct CGameID
	{
		public ulong m_GameID;

		public CGameID(AppId_t appId)
		{
			m_GameID = appId.m_AppId;
		}

		public static explicit operator ulong(CGameID gameId)
		{
			return gameId.m_GameID;
		}
	}

	public struct UserStatsReceived_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserStatsStored_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserAchievementStored_t
	{
		public ulong m_nGameID;
		public string m_rgchAchievementName;
		public uint m_nCurProgress;
		public uint m_nMaxProgress;
	}

	public static class SteamUtils
	{
		/// <summary>This game's app id in the stand-in (any fixed value works).</summary>
		public const uint AppId = 1000;

		public static AppId_t GetAppID()
		{
			return new AppId_t(AppId);
		}
	}

	/// <summary>
	/// A registered handler for callback type T. Handlers stay registered until
	/// SteamUserStats.ResetStandIn() clears them.
	/// </summary>
	public class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		static readonly List<Callback<T>> registered = new List<Callback<T>>();

		readonly DispatchDelegate handler;

		Callback(DispatchDelegate handler)
		{
			this.handler = handler;
		}

		public static Callback<T> Create(DispatchDelegate func)
		{
			Callback<T> callback = new Callback<T>(func);
			registered.Add(callback);
			CallbackRegistry.Track(registered.Clear);
			return callback;
		}

		/// <summary>Calls every registered handler for T, in registration order.</summary>
		internal static void Dispatch(T param)
		{
			// A snapshot, so a handler that registers another one does not break the loop.
			foreach (Callback<T> callback in registered.ToArray()) {
				if (callback.handler != null)
					callback.handler(param);
			}
		}
	}

	/// <summary>Remembers how to clear each callback type's handlers, for ResetStandIn.</summary>
	static class CallbackRegistry
	{
		static readonly List<Action> clearers = new List<Action>();

		internal static void Track(Action clear)
		{
			if (!clearers.Contains(clear))
				clearers.Add(clear);
		}

		internal static void ClearAll()
		{
			foreach (Action clear in clearers)
				clear();
			clearers.Clear();
		}
	}

	public static class SteamUserStats
	{
		static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
		static readonly Dictionary<string, bool> achievements = new Dictionary<string, bool>();
		// Achievements set since the last StoreStats, in the order they were first set.
		static readonly List<string> pendingAchievements = new List<string>();

		/// <summary>How many times StoreStats has been called since the last reset.</summary>
		public static int StoreStatsCount { get; private set; }

		/// <summary>How many times RequestCurrentStats has been called since the last reset.</summary>
		public static int RequestCurrentStatsCount { get; private set; }

		static ulong GameId {
			get { return (ulong)new CGameID(SteamUtils.GetAppID()); }
		}

		/// <summary>Answers at once through every UserStatsReceived_t handler with result OK.</summary>
		public static bool RequestCurrentStats()
		{
			RequestCurrentStatsCount++;
			UserStatsReceived_t received = new UserStatsReceived_t();
			received.m_nGameID = GameId;
			received.m_eResult = EResult.k_EResultOK;
			Callback<UserStatsReceived_t>.Dispatch(received);
			return true;
		}

		/// <summary>A stat never set reads as 0.</summary>
		public static bool GetStat(string pchName, out int pData)
		{
			if (pchName == null) {
				pData = 0;
				return false;
			}
			stats.TryGetValue(pchName, out pData);
			return true;
		}

		public static bool SetStat(string pchName, int nData)
		{
			if (pchName == null)
				return false;
			stats[pchName] = nData;
			return true;
		}

		/// <summary>An achievement never set reads as not achieved.</summary>
		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			if (pchName == null) {
				pbAchieved = false;
				return false;
			}
			achievements.TryGetValue(pchName, out pbAchieved);
			return true;
		}

		public static bool SetAchievement(string pchName)
		{
			if (pchName == null)
				return false;
			achievements[pchName] = true;
			if (!pendingAchievements.Contains(pchName))
				pendingAchievements.Add(pchName);
			return true;
		}

		/// <summary>"name" gives the achievement's API name; any other key gives "".</summary>
		public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
		{
			if (pchKey == "name")
				return pchName ?? "";
			return "";
		}

		/// <summary>
		/// Answers at once: one UserStatsStored_t (OK), then one UserAchievementStored_t (max progress 0)
		/// for each achievement set since the previous store.
		/// </summary>
		public static bool StoreStats()
		{
			StoreStatsCount++;
			string[] unlocked = pendingAchievements.ToArray();
			pendingAchievements.Clear();

			UserStatsStored_t stored = new UserStatsStored_t();
			stored.m_nGameID = GameId;
			stored.m_eResult = EResult.k_EResultOK;
			Callback<UserStatsStored_t>.Dispatch(stored);

			foreach (string name in unlocked) {
				UserAchievementStored_t achievement = new UserAchievementStored_t();
				achievement.m_nGameID = GameId;
				achievement.m_rgchAchievementName = name;
				achievement.m_nCurProgress = 0;
				achievement.m_nMaxProgress = 0;
				Callback<UserAchievementStored_t>.Dispatch(achievement);
			}
			return true;
		}

		/// <summary>Host-side: forgets all stats, achievements, counters and registered callbacks.</summary>
		public static void ResetStandIn()
		{
			stats.Clear();
			achievements.Clear();
			pendingAchievements.Clear();
			StoreStatsCount = 0;
			RequestCurrentStatsCount = 0;
			CallbackRegistry.ClearAll();
		}
	}
}
