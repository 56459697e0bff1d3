// Stand-in for Steamworks.NET and the Steam client: records stats and achievements locally and delivers its callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
	public struct AppId_t
	{
		public uint m_AppId;
	}

	public struct CGameID
	{
		private ulong m_GameID;

		public CGameID(AppId_t p_appId)
		{
			m_GameID = p_appId.m_AppId;
		}

		public static explicit operator ulong(CGameID p_id)
		{
			return p_id.m_GameID;
		}
	}

	public struct UserStatsReceived_t
	{
	}

	public struct UserStatsStored_t
	{
	}

	public struct UserAchievementStored_t
	{
		public ulong m_nGameID;
		public string m_rgchAchievementName;
		public uint m_nCurProgress;
		public uint m_nMaxProgress;
	}

	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	public class Callback<T>
	{
		public delegate void DispatchDelegate(T p_param);

		private DispatchDelegate m_handler;

		public static Callback<T> Create(DispatchDelegate p_handler)
		{
			Callback<T> l_callback = new Callback<T>();
			l_callback.m_handler = p_handler;
			SteamAPI.s_handlers.Add(l_value => { if (l_value is T) l_callback.m_handler((T)l_value); });
			return l_callback;
		}
	}

	public static class SteamAPI
	{
		internal const uint APP_ID = 480;
		internal static List<Action<object>> s_handlers = new List<Action<object>>();
		private static List<object> s_queue = new List<object>();

		public static bool Init()
		{
			s_handlers.Clear();
			s_queue.Clear();
			SteamUserStats.s_stats.Clear();
			SteamUserStats.s_achievements.Clear();
			SteamUserStats.s_progress.Clear();
			return true;
		}

		public static void RunCallbacks()
		{
			object[] l_queued = s_queue.ToArray();
			s_queue.Clear();
			foreach (object l_value in l_queued)
			{
				foreach (Action<object> l_handler in s_handlers.ToArray())
				{
					l_handler(l_value);
				}
			}
		}

		internal static void Post(object p_value)
		{
			s_queue.Add(p_value);
		}

		// Stand-in-only: the overlay opening or closing, which the Steam client reports.
		public static void ActivateOverlay(bool p_active)
		{
			Post(new GameOverlayActivated_t { m_bActive = (byte)(p_active ? 1 : 0) });
		}
	}

	public static class SteamUtils
	{
		public static AppId_t GetAppID()
		{
			return new AppId_t { m_AppId = SteamAPI.APP_ID };
		}
	}

	public static class SteamUserStats
	{
		internal static Dictionary<string, int> s_stats = new Dictionary<string, int>();
		internal static HashSet<string> s_achievements = new HashSet<string>();
		internal static Dictionary<string, uint> s_progress = new Dictionary<string, uint>();

		public static bool RequestCurrentStats()
		{
			SteamAPI.Post(new UserStatsReceived_t());
			return true;
		}

		public static bool IndicateAchievementProgress(string p_name, uint p_current, uint p_max)
		{
			s_progress[p_name] = p_current;
			SteamAPI.Post(new UserAchievementStored_t { m_nGameID = SteamAPI.APP_ID, m_rgchAchievementName = p_name, m_nCurProgress = p_current, m_nMaxProgress = p_max });
			return true;
		}

		public static bool SetStat(string p_name, int p_value)
		{
			s_stats[p_name] = p_value;
			return true;
		}

		public static bool SetAchievement(string p_name)
		{
			s_achievements.Add(p_name);
			SteamAPI.Post(new UserAchievementStored_t { m_nGameID = SteamAPI.APP_ID, m_rgchAchievementName = p_name });
			return true;
		}

		public static bool GetAchievement(string p_name, out bool p_achieved)
		{
			p_achieved = s_achievements.Contains(p_name);
			return true;
		}

		public static bool GetStat(string p_name, out int p_value)
		{
			return s_stats.TryGetValue(p_name, out p_value);
		}

		// Stand-in-only: the progress last shown for an achievement.
		public static uint GetAchievementProgress(string p_name)
		{
			uint l_value;
			s_progress.TryGetValue(p_name, out l_value);
			return l_value;
		}
	}
}

public class SteamManager : MonoBehaviour
{
	private static SteamManager s_instance;

	public static bool Initialized
	{
		get { return s_instance != null; }
	}

	void Awake()
	{
		if (Steamworks.SteamAPI.Init())
		{
			s_instance = this;
		}
	}

	void Update()
	{
		Steamworks.SteamAPI.RunCallbacks();
	}
}
