/*
 * Wraps Steam user stats and achievements behind a lazily created singleton that survives scene
 * loads. OnEnable registers Steam callbacks and requests the current stats, but only if
 * SteamManager is already initialized. ReportAchievement then either records progress together
 * with a per-achievement stat, or unlocks the achievement. The score, leaderboard and display
 * methods have empty bodies.
 */
using UnityEngine;
using Steamworks;

public class GameCenterScript : MonoBehaviour 
{
	private static GameCenterScript mInstance = null;
	
	/// <summary>
	/// Finds an existing instance, or else adds one to an object named GameCenterManager, creating
	/// that object if needed. Initialize runs whenever the instance is first resolved here.
	/// </summary>
	public static GameCenterScript Instance 
	{
		get 
		{
            if (mInstance == null) 
			{
                mInstance = FindObjectOfType(typeof (GameCenterScript)) as GameCenterScript;

                if (mInstance == null)
				{
					if (GameObject.Find("GameCenterManager") != null)
					{
                    	mInstance = GameObject.Find("GameCenterManager").AddComponent<GameCenterScript>();
					}
					else
					{	
						GameObject singleton 			= new GameObject();
						singleton.name 					= "GameCenterManager";
						mInstance 						= singleton.AddComponent<GameCenterScript>();
					}
				}
				
				mInstance.Initialize();
            }

            return mInstance;
        }
    }

    void Awake () 
	{
        // Routes the first wake through the Instance getter so the singleton is resolved and
        // initialized the same way as for other callers.
        if (mInstance == null)
		{
            mInstance = Instance;
        }
    }
	
	void Start () 
	{
        // Keeps this object alive across scene loads, along with the callbacks registered in
        // OnEnable.
        DontDestroyOnLoad(this);
    }
	
	CGameID	m_GameID;

	protected Callback<UserStatsReceived_t> m_UserStatsReceived;
	protected Callback<UserStatsStored_t> m_UserStatsStored;
	protected Callback<UserAchievementStored_t> m_UserAchievementStored;

	bool m_bStoreStats;

	int m_visibleLoginAppempts;
	
	public void Initialize () 
	{				
		
	}
	
	private void OnEnable () 
	{
		// When Steam is not initialized, no callbacks are registered, m_GameID is not set and no
		// stats are requested.
		if (!SteamManager.Initialized)
			return;
		
		Debug.Log("initializing");
		
		m_GameID = new CGameID(SteamUtils.GetAppID());
		
		m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
		m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
		m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

		SteamUserStats.RequestCurrentStats();
		
		m_bStoreStats = false;
	}
	
	// ----------- PUBLIC METHODS ---------
	
	/// <summary>
	/// Determines whether Steam is initialized
	/// </summary>
	/// <returns>
	/// true, if Steam is initialized, false otherwise.
	/// </returns>
	public bool IsUserAuthenticated() 
	{
		if (SteamManager.Initialized)
			return true;
		
		return false;
		
	}
	
	public void ShowGC() 
	{		
		
	}
	
	public void ShowGCLeaderboards() 
	{		
		
	}
	
	public void ReportScore(int score) 
	{
	}
	
	/// <summary>
	/// Reports achievement progress and unlocks the achievement once the maximum is reached.
	/// </summary>
	public void ReportAchievement(string p_achievementID, int p_value, int p_maxValue) 
	{
		Debug.Log("ReportAchievement 1");
		
		if (!SteamManager.Initialized)
		{
			return;
		}
		
		Debug.Log("ReportAchievement 2");
		
		// Below the maximum, this shows progress and copies the value into the stat matched to the
		// ID; IDs not listed only get the progress display. At or above the maximum, the
		// achievement is unlocked.
		if (p_value < p_maxValue)
		{				
			Debug.Log("ReportAchievement 3");
			
			SteamUserStats.IndicateAchievementProgress(p_achievementID, (uint)p_value, (uint)p_maxValue);
			
			if (p_achievementID.Equals("playMoreThan5Mins"))
			{
				SteamUserStats.SetStat("stat_2", p_value);
			}
			else if (p_achievementID.Equals("playMoreThan60Mins"))
			{
				SteamUserStats.SetStat("stat_3", p_value);
			}
			else if (p_achievementID.Equals("playMoreThan240Mins"))
			{
				SteamUserStats.SetStat("stat_4", p_value);
			}
			else if (p_achievementID.Equals("bounceBall5k"))
			{
				SteamUserStats.SetStat("stat_5", p_value);
			}
			else if (p_achievementID.Equals("bounceBall1k"))
			{
				Debug.Log("ReportAchievement 4");
				
				SteamUserStats.SetStat("stat_6", p_value);
			}
			else if (p_achievementID.Equals("Destroy1kBlocks"))
			{
				SteamUserStats.SetStat("stat_7", p_value);
			}
			else if (p_achievementID.Equals("Destroy10kBlocks"))
			{
				SteamUserStats.SetStat("stat_8", p_value);
			}
			else if (p_achievementID.Equals("Magnet100"))
			{
				SteamUserStats.SetStat("stat_9", p_value);
			}
			else if (p_achievementID.Equals("finish60Levels"))
			{
				SteamUserStats.SetStat("stat_10", p_value);
			}
		}
		else
		{
			SteamUserStats.IndicateAchievementProgress(p_achievementID, (uint)p_value, (uint)p_maxValue);
			
			SteamUserStats.SetAchievement(p_achievementID);
		}
	}
	
	void OnUserStatsReceived(UserStatsReceived_t pCallback) 
	{	
		
	}
	
	void OnUserStatsStored(UserStatsStored_t pCallback) 
	{	
	}
	
	void OnAchievementStored(UserAchievementStored_t pCallback) 
	{	
		// Only callbacks for this game's ID are logged; a maximum progress of 0 marks an unlock
		// rather than a progress update.
		if ((ulong) m_GameID == pCallback.m_nGameID)
		{
			if (pCallback.m_nMaxProgress == 0)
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
