/*
 * Runs one play session of a ball, pad and blocks game: it loads saved progress from PlayerPrefs,
 * keeps score, the score multiplier, lives and the level number, reports achievements through
 * GameCenterScript, and handles pausing. Start calls InitialGameSetup and then StartGame. Each
 * frame Update adds play time and turns taps, upward swipes and fire buttons into ball launches,
 * while FixedUpdate drains the multiplier bar. A finished level goes through LevelFinished, which
 * saves statistics and moves the level number on by one. InitNextLevel then stops gameplay and
 * lets it run again after a 1.25 second delay. Most methods read state through the static
 * mInstance, so they all act on that one shared instance.
 */
using UnityEngine;
using System.Collections;

public class GameplayManagerScript : MonoBehaviour {

	/// <summary>
	/// Set in Awake by the first instance that wakes. Methods that go through mInstance rather than
	/// this read and write that instance's fields.
	/// </summary>
	public static GameplayManagerScript mInstance;
	
	public GameObject m_padObject;
	
	public GameObject m_initialBallObject;
	
	public GameObject m_cameraTrgetToFollow;
	
	public GameObject m_currentLevelLayout;
	
	public GameObject mHUDControl;
	
	public GameObject m_mainLight;
	
	/// <summary>
	/// While true, Update skips the play timers, the time achievements and all ball-launch input.
	/// StopGameplay sets it. UnblockGameplay, the delayed coroutine and RestartGame clear it.
	/// </summary>
	private bool m_gameplayStopped = false;

	public float m_mainLightInitialIntensity = 0.0f;
	/// <summary>
	/// Counts seconds only while a ball is in play during main gameplay. It is capped at 3600 and
	/// set back to 0 in InitNextLevel.
	/// </summary>
	public float m_totalLevelPlayingTime = 0.0f;
	private float m_doubleTapDelay = 1.0f;
	
	private bool m_paused = false;

	public GUIText m_levelPlayTimeDisplay;
	
	public GameObject m_floorObject;
	
	/// <summary>
	/// If both force flags are set, RandomizeFloorShaderLook uses ON, because it checks ON first.
	/// </summary>
	public bool m_forceLightedFloorON = false;
	public bool m_forceLightedFloorOFF = false;
	public bool m_forceMagneticPickups = false;
	

	/// <summary>
	/// m_points is the running campaign total and is saved under "m_points". m_pointsOnLevelStart
	/// is a snapshot that RestartGame rolls back to. m_pointsOnSingleLevel is this level's score,
	/// used for the per-level high score and for the display outside the campaign. m_pointsString
	/// is the eight-digit, zero-padded text sent to the HUD.
	/// </summary>
	private int m_points = 0;
	private string m_pointsString;
	private int m_pointsOnLevelStart = 0;
	private int m_pointsOnSingleLevel = 0;

	/// <summary>
	/// The multiplier stays between 1 and 9. AddMultiplerFillBarValue stops raising it at 9, and
	/// FixedUpdate only lowers it while it is above 1.
	/// </summary>
	private int m_multipler = 1;
	private string m_multiplerString;
	
	//multipler progress bar
	private float m_multiplerFillBarValue = 0.0f;
	
	/// <summary>
	/// The current level number. GetCurrentLevel and SetCurrentLevel read and write it through
	/// mInstance.
	/// </summary>
	private int m_levelToLoad = 1;
	
	public int m_initialLives = 5;
	
	/// <summary>
	/// Lives left. AddExtraLive never lets it go above m_initialLives. LiveLost ends the game once
	/// it reaches 0.
	/// </summary>
	public int m_lives;

	/// <summary>
	/// Passed to PushBall so that the first launch after a level load restarts the scripted-object
	/// timers. PushBall clears it after that launch.
	/// </summary>
	private bool m_newLevelLoaded = false;
	
	public GameObject m_mainCamera;
	public GameObject m_hudCamera;
	
	//achevements
	private float m_gameplayTime = 0.0f;
	/// <summary>
	/// Lifetime counters. InitialGameSetup loads them and LevelFinished saves them, so progress
	/// since the last finished level is not saved.
	/// </summary>
	private int m_ballPadBounceCounter = 0;	
	/// <summary>
	/// Each flag is stored in PlayerPrefs as 1 once its time achievement is reported. This makes
	/// each one fire only once across sessions, and LevelFinished sends percentage progress only
	/// while the flag is false.
	/// </summary>
	private bool m_playMoreThan5MinsReported = false;
	private bool m_playMoreThan60MinsReported = false;
	private bool m_playMoreThan240MinsReported = false;

	/// <summary>
	/// Per-level flags and timer that LevelFinished checks for the no-bonus, no-magnet and
	/// under-30-second achievements.
	/// </summary>
	private bool m_bonusUsedOnLevel = false;
	private bool m_magnetUsedOnLevel = false;
	private float m_currentLevelGameplayTime = 0.0f;
	
	/// <summary>
	/// Start time and state of the last-block run. Update reports the achievement once this run
	/// reaches 30 seconds.
	/// </summary>
	private float m_playingWithLastBlockOnBoardStartTime = 0.0f;
	private bool m_playingWithLastBlockOnBoard = false;
	private bool m_playingWithLastBlockOnBoardReported = false;
	private int m_destroyedBlocksCounter = 0;

	private int m_magnetActivationsCounter = 0;
	
	public GameObject m_sealGapDeactivatedFX;
	private float m_sealGapDeactivatedFXDuration = 1.5f;
	private float m_sealGapDeactivatedFXStartTime = 0.0f;
	
	/// <summary>
	/// True when no single level was chosen. It decides whether points add to m_points and which
	/// PlayerPrefs key SetCurrentLevel saves progress to.
	/// </summary>
	private bool m_playingCampaing = false;
	
	public Material m_androidSealGapMaterial;
	
	public GameObject m_ads;
	
	/// <summary>
	/// Created in OnEnable only when SteamManager is initialized, so it stays null without Steam.
	/// </summary>
	protected Steamworks.Callback<Steamworks.GameOverlayActivated_t> m_GameOverlayActivated;
	
	private static GameplayManagerScript instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(GameplayManagerScript)) as GameplayManagerScript;
				if (mInstance == null)
				{
					mInstance = GameObject.Find("GameplayManager").AddComponent<GameplayManagerScript>();
				}
			}
			return mInstance;
		}
	}
	
	// Use this for initialization
	void Awake () {
		// Only the first instance becomes mInstance; later instances leave it unchanged.
		if (mInstance == null) 
		{
			mInstance = this;
		}
		
		PadUIControl.s_isInGame = true;
	}
	
	void Start () {
		// InitialGameSetup must run first so that level, lives and points are loaded before
		// StartGame refreshes the HUD and starts the substate manager.
		InitialGameSetup();
		StartGame();
		// Time.timeScale is global, so a pause that set it to 0 would otherwise carry over.
		Time.timeScale = 1.0f;
	}
	
	void OnEnable () {
		// Without an initialized Steam client, no overlay callback is registered.
		if(!SteamManager.Initialized){return;}
		m_GameOverlayActivated = Steamworks.Callback<Steamworks.GameOverlayActivated_t>.Create(OnGameOverlayActivated);
	}
	
	private void OnGameOverlayActivated(Steamworks.GameOverlayActivated_t pCallback) {
		// Reacts only during main gameplay. Pausing goes through the HUD's pause button handler,
		// and the m_paused checks keep the overlay from unpausing a game that was already paused
		// before it opened.
		if (GameplaySubstatesManager.GetCurrentGameplaySubstate() == GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY)
		{
			if (pCallback.m_bActive != 0) {
				Debug.Log("Steam Overlay has been activated");
				if (!m_paused) {
					mInstance.mHUDControl.GetComponent<HUDConrolScript>().PauseButtonPressed();
				}
			} else {
				Debug.Log("Steam Overlay has been closed");
				if (m_paused) {
					mInstance.mHUDControl.GetComponent<HUDConrolScript>().PauseButtonPressed();
				}
			}
		}
	}
	
	
	private void InitialGameSetup ()
	{
		// PlayerPrefs returns 0 for missing keys, so a first run starts every counter and flag at
		// zero.
		m_gameplayTime = PlayerPrefs.GetFloat("m_gameplayTime");
		m_ballPadBounceCounter = PlayerPrefs.GetInt("m_ballPadBounceCounter");
		m_destroyedBlocksCounter = PlayerPrefs.GetInt("m_destroyedBlocksCounter");
		m_magnetActivationsCounter = PlayerPrefs.GetInt("m_magnetActivationsCounter");
		
		Debug.Log("InitialGameSetup:: m_gameplayTime =  " + m_gameplayTime);
		Debug.Log("InitialGameSetup:: m_ballPadBounceCounter =  " + m_ballPadBounceCounter);
		Debug.Log("InitialGameSetup:: m_destroyedBlocksCounter =  " + m_destroyedBlocksCounter);
		Debug.Log("InitialGameSetup:: m_magnetActivationsCounter =  " + m_magnetActivationsCounter);
		
		m_playMoreThan5MinsReported = false;
		if (PlayerPrefs.GetInt("m_playMoreThan5MinsReported") == 1)
		{ 
			m_playMoreThan5MinsReported = true;		
		}
	
		m_playMoreThan60MinsReported = false;
		if (PlayerPrefs.GetInt("m_playMoreThan60MinsReported") == 1)
		{ 
			m_playMoreThan60MinsReported = true;		
		}
		
		m_playMoreThan240MinsReported = false;
		if (PlayerPrefs.GetInt("m_playMoreThan240MinsReported") == 1)
		{ 
			m_playMoreThan240MinsReported = true;		
		}
		
		m_playingWithLastBlockOnBoardReported = false;
		if (PlayerPrefs.GetInt("m_playingWithLastBlockOnBoardReported") == 1)
		{ 
			m_playingWithLastBlockOnBoardReported = true;		
		}
		
		m_bonusUsedOnLevel = false;
		m_magnetUsedOnLevel = false;
		m_currentLevelGameplayTime = 0.0f;
		
		m_playingWithLastBlockOnBoard = false;

		// A stored single-play level of 0, or no key at all, means campaign play. The campaign
		// resumes the saved level (default 1) and saved lives (default m_initialLives). A single
		// level always starts with full lives.
		if (PlayerPrefs.GetInt("singlePlayLevelToLoad") == 0)
		{
			m_playingCampaing = true;
			m_levelToLoad = PlayerPrefs.GetInt("m_levelToLoad", 1);
			m_lives = PlayerPrefs.GetInt("m_lives", m_initialLives);
		}
		else
		{
			m_playingCampaing = false;			
			m_levelToLoad = PlayerPrefs.GetInt("singlePlayLevelToLoad");
			m_lives = m_initialLives;
		}


		//set static var of previous level to 0, overwise at first start it might catch when previous level was alternative music level and current level is one of them also
		s_previousLevel = 0;
		

		// AddPoints(0.0f) changes no score. It only builds the display string and refreshes the
		// HUD; outside the campaign this shows the level score of 0.
		m_points = PlayerPrefs.GetInt("m_points");
		m_pointsString = m_points.ToString("00000000");
		m_pointsOnSingleLevel = 0;
		AddPoints(0.0f);
		
	}
	
	/// <summary>
	/// Clears the pause flag and hands off to GameplaySubstatesManager. When p_reinitLives is true,
	/// lives are refilled and the HUD is refreshed a second time to show them.
	/// </summary>
	public void StartGame (bool p_reinitLives = false)
	{
		m_paused = false;
	
		mHUDControl.GetComponent<HUDConrolScript>().UpdateLivesOnHUD();
		
		gameObject.GetComponent<GameplaySubstatesManager>().StartGame();
		
		if (p_reinitLives)
		{
			m_lives = m_initialLives;
			mHUDControl.GetComponent<HUDConrolScript>().UpdateLivesOnHUD();
		}
	}
	
	private void Reset()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Timers, achievements and launch input run only when gameplay is not stopped, the game is
		// not paused and the substate is main gameplay.
		if (!IsGameplayStopped())
		{
			if (!m_paused && GameplaySubstatesManager.GetCurrentGameplaySubstate() == GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY)
			{
				m_gameplayTime += Time.deltaTime;
				m_currentLevelGameplayTime += Time.deltaTime;

				// The thresholds are 300 s (5 minutes), 3600 s (60 minutes) and 14400 s (240
				// minutes) of total play time.
				if (m_gameplayTime >= 300.0f && !m_playMoreThan5MinsReported)
				{
					GameCenterScript.Instance.ReportAchievement("playMoreThan5Mins", 100, 100);
					m_playMoreThan5MinsReported = true;
					PlayerPrefs.SetInt("m_playMoreThan5MinsReported", 1);
				}
				
				if (m_gameplayTime >= 3600.0f && !m_playMoreThan60MinsReported)
				{
					GameCenterScript.Instance.ReportAchievement("playMoreThan60Mins", 100, 100);
					m_playMoreThan60MinsReported = true;
					PlayerPrefs.SetInt("m_playMoreThan60MinsReported", 1);
				}
				
				if (m_gameplayTime >= 14400.0f && !m_playMoreThan240MinsReported)
				{
					GameCenterScript.Instance.ReportAchievement("playMoreThan240Mins", 100, 100);
					m_playMoreThan240MinsReported = true;
					PlayerPrefs.SetInt("m_playMoreThan240MinsReported", 1);
				}

				// Time.time is the time since startup. The run started when
				// PlayingWithLastBlockOnBoard was last called.
				if (m_playingWithLastBlockOnBoard && (Time.time - m_playingWithLastBlockOnBoardStartTime) >= 30.0f && !m_playingWithLastBlockOnBoardReported)
				{
					GameCenterScript.Instance.ReportAchievement("PlayWithLastBlockFor30Sec", 100, 100);
					m_playingWithLastBlockOnBoardReported = true;
					PlayerPrefs.SetInt("m_playingWithLastBlockOnBoardReported", 1);
				}
				
				// With the sticky pad bonus active, any launch input frees balls held on the pad.
				// Input.GetButton stays true for every frame the button is held, so this can fire
				// on several frames.
				if (gameObject.GetComponent<BonusControl>().GetBonusActive(BonusControl.BONUS_TYPE_STICKY_PAD))
				{
					// handle multi touch
			        foreach (Touch touch in Input.touches)
			        {
				
						if (touch.tapCount == 2)
						{
							PushStickedBall();
						}
						
						
						if (touch.phase == TouchPhase.Moved)
						{
							if (touch.deltaPosition.y > 0.0f)
							{
								// swipw up
								if (touch.deltaPosition.x == 0.0f)
								{
									PushStickedBall();
								}
							}
						}
					}
				
					// Skips button launches when PadUIControl flags that this press hit a UI
					// button.
					if (!PadUIControl.mInstance.m_clickedUIButtonInThisMove)
					{
						if (Input.GetButton("Fire1 JoyKeys"))
						{
							PushStickedBall();
						}
				
				
						if (Input.GetButton("Fire1 mouse"))
						{
							PushStickedBall();
						}
					}
				
				}
				
				
				
				// Launch input applies only when no ball has started yet and at least one ball is
				// active.
				if (!BallControl.IsAnyBallStarter() && BallControl.GetActiveBallsCount() > 0)
				{
					// handle multi touch
			        foreach (Touch touch in Input.touches)
			        {
						if (touch.tapCount == 2)
						{
							PushBall(m_newLevelLoaded);
						}
						
						
						if (touch.phase == TouchPhase.Moved)
						{
							if (touch.deltaPosition.y > 0.0f)
							{
								// swipw up
								if (touch.deltaPosition.x == 0.0f)
								{
									PushBall(m_newLevelLoaded);
								}
							}
						}
					}
				
					if (!PadUIControl.mInstance.m_clickedUIButtonInThisMove)
					{
						if (Input.GetButton("Fire1 JoyKeys"))
						{
							PushBall(m_newLevelLoaded);
						}
				
				
						if (Input.GetButton("Fire1 mouse"))
						{
							PushBall(m_newLevelLoaded);
						}
					}
				}
			}
		}
			
		//update tutorial
		if (GameplaySubstatesManager.GetCurrentGameplaySubstate() == GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY && BallControl.IsAnyBallStarter() && mInstance.GetCurrentLevel() == 1 && mInstance.GetComponent<TutorialControlScript>().IsTutorialActive() && mInstance.GetComponent<TutorialControlScript>().GetCurrentTutorialStep() == 2)
		{
			// This runs even when gameplay is stopped or paused. It finishes tutorial step 2 once
			// a ball is in play on level 1 while the tutorial is active and on that step.
			mInstance.gameObject.GetComponent<TutorialControlScript>().FinishTutorialStep(2);
		}
	
		if (GameplaySubstatesManager.GetCurrentGameplaySubstate() == GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY && BallControl.IsAnyBallStarter())
		{
			// Counts only while a ball is in play, capped at one hour.
			m_totalLevelPlayingTime += Time.deltaTime;
			if (m_totalLevelPlayingTime >= 3600.0f)
			{
				m_totalLevelPlayingTime = 3600.0f;
			}
		}
	}
	
	void FixedUpdate()
	{
		
		// Each physics step takes 0.00065 off the bar. At Unity's default 0.02 s step that is
		// 0.0325 per second, so a full bar of 1.0 empties in about 31 s.
		if (GameplaySubstatesManager.GetCurrentGameplaySubstate() == GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY)
		{
			if (m_multiplerFillBarValue > 0.00000f)
			{
				m_multiplerFillBarValue -= 0.00065f;
		    }
		    else if (m_multiplerFillBarValue < 0.00000f)
		    {
		    	// The bar only goes negative when a step overshoots, for example 0.0003 - 0.00065
		    	// = -0.00035. The multiplier then drops one level and the bar refills to 1.0; at
		    	// x1 the bar is clamped to 0. A bar of exactly 0 triggers neither branch.
		    	if (m_multipler > 1)
		    	{
		    		m_multipler--;
		    		m_multiplerFillBarValue = 1.0f;
		    		m_multiplerString = "x"+m_multipler.ToString();
		    		mHUDControl.GetComponent<HUDConrolScript>().UpdateMultiplerOnHUD(m_multiplerString, m_multiplerFillBarValue);
		    	}
		    	else
				{
					m_multiplerFillBarValue = 0.0f;
				}
		    	
		    	AddPoints(0);
		    }
		    
		    // Sends the bar value to the HUD on every step, with a null label.
		    mHUDControl.GetComponent<HUDConrolScript>().UpdateMultiplerOnHUD(null, m_multiplerFillBarValue);
		}
	}
	
	 
	 public void SetNewLevelLoaded(bool p_loaded)
	 {
	 	// Writes to mInstance, so the flag PushBall reads is updated.
	 	mInstance.m_newLevelLoaded = p_loaded;
	 }
	
	/// <summary>
	/// On level 1, launching is blocked until the tutorial reaches step 3 or later. After that, the
	/// first active ball is kicked. On a level-start launch, every ScriptedActionController in the
	/// layout restarts its timer from the launch, and the flag is cleared so later launches do not
	/// reset the timers again.
	/// </summary>
	public void PushBall(bool p_levelStart)
	{
		//prevent pushing ball at first tutorial level until tutorial step  number 2 is not achieved
		if (mInstance.GetCurrentLevel() == 1 && mInstance.gameObject.GetComponent<TutorialControlScript>().GetCurrentTutorialStep() <= 1)
		{
			return;
		}
		
		BallControl.GetFirstActiveBall().GetComponent<BallControl>().AddKickOutForce();
		
		//if level starter push one more time all the scripted objects so they can start now
		if (p_levelStart)
		{ 
			ScriptedActionController[] objectsToCheck = mInstance.m_currentLevelLayout.GetComponentsInChildren<ScriptedActionController>();
			foreach(ScriptedActionController controller in objectsToCheck)
			{
				controller.ResetTimer();
			}
			mInstance.SetNewLevelLoaded(false);
		}
	}
	
	private void PushStickedBall()
	{
		// Kicks every active ball in the pool that the sticky pad is holding, skipping null
		// entries.
		if (BallControl.s_ballsPool.Count > 0)
		{
			foreach (GameObject ball in BallControl.s_ballsPool)
			{
				if (ball != null && ball.GetComponent<BallControl>().IsBallActive())
				{
					if (ball.GetComponent<BallControl>().m_stickyPadCatchedBall)
					{
						ball.GetComponent<BallControl>().AddKickOutForce();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Starts music only if none is playing, choosing a track by level range. For example, level 12
	/// falls in the &lt;=15 branch and gets track 6, and any level above 55 also gets track 6.
	/// </summary>
	public void InitNextLevel ()
	{
		
		//update audio here
		if (!gameObject.GetComponent<SoundsManager>().IsMusicPlaying())
		{
			if (mInstance.GetCurrentLevel() <= 5) gameObject.GetComponent<SoundsManager>().PlayMusicTrack(1);
			else if (mInstance.GetCurrentLevel() <= 10) gameObject.GetComponent<SoundsManager>().PlayMusicTrack(2);
			else if (mInstance.GetCurrentLevel() <= 15) gameObject.GetComponent<SoundsManager>().PlayMusicTrack(6);
			else if (mInstance.GetCurrentLevel() <= 21) gameObject.GetComponent<SoundsManager>().PlayMusicTrack(5);
			else if (mInstance.GetCurrentLevel() <= 24) gameObject.GetComponent<SoundsManager>().PlayMusicTrack(4);
			else if (mInstance.GetCurrentLevel() <= 29) gameObject.GetComponent<SoundsManager>().PlayMusicTrack(2);
			else if (mInstance.GetCurrentLevel() <= 35) gameObject.GetComponent<SoundsManager>().PlayMusicTrack(6);
			else if (mInstance.GetCurrentLevel() <= 40) gameObject.GetComponent<SoundsManager>().PlayMusicTrack(3);
			else if (mInstance.GetCurrentLevel() <= 45) gameObject.GetComponent<SoundsManager>().PlayMusicTrack(5);
			else if (mInstance.GetCurrentLevel() <= 50) gameObject.GetComponent<SoundsManager>().PlayMusicTrack(4);
			else if (mInstance.GetCurrentLevel() <= 55) gameObject.GetComponent<SoundsManager>().PlayMusicTrack(2);
			else gameObject.GetComponent<SoundsManager>().PlayMusicTrack(6);
		}
		
		// The coroutine is scheduled before StopGameplay sets the flag, but it waits 1.25 s, so
		// gameplay resumes after the reset. WaitForSeconds uses scaled time, so a pause lengthens
		// this delay.
		mInstance.StartCoroutine(mInstance.UnblockGameplayAfterDelay(1.25f));
		StopGameplay();
		
		ResetMainLight();
		m_initialBallObject.GetComponent<BallControl>().Reset(true);
		BallControl.LevelFinished();
		
		m_padObject.GetComponent<PadControl>().Reset();
		gameObject.GetComponent<LevelControl>().Reset();
		
		m_cameraTrgetToFollow.GetComponent<CameraTargetControl>().Reset();
		
		Camera.main.GetComponent<ObjectShake>().Reset();
		
		m_totalLevelPlayingTime = 0.0f;
		
		//reset achievements stuff
		m_bonusUsedOnLevel = false;
		m_magnetUsedOnLevel = false;
		m_currentLevelGameplayTime = 0.0f;
		
		m_playingWithLastBlockOnBoard = false;
		
		Camera.main.transform.parent.gameObject.GetComponent<GlobalCameraGroupMovement>().InitLevelStartMove(1.50f);
		AnaliticsScript.StartedLevel(mInstance.GetCurrentLevel());
		
		RandomizeFloorShaderLook();
		
		//points
		m_pointsOnLevelStart = m_points;
		ResetPoints();
		
		//randomize backrgound
		if (mInstance.GetCurrentLevel() > 1)
		{
			m_mainLight.GetComponent<LightAdjust>().RandomizeAmbientColor();
		}		
	}
	
	/// <summary>
	/// When p_updateLevelNumber is true, the level number steps back by one, for example from 8 to
	/// 7. Unlike InitNextLevel, this clears m_gameplayStopped at once. Points return to the
	/// level-start snapshot, so campaign points earned during the failed attempt are lost.
	/// </summary>
	public void RestartGame(bool p_updateLevelNumber = true)
	{
		Debug.Log("restrating game");
		if (p_updateLevelNumber)
		{
			mInstance.SetCurrentLevel(mInstance.GetCurrentLevel() - 1);
		}
		
		StopGameplay();
		ResetMainLight();
		m_initialBallObject.GetComponent<BallControl>().Reset(true);
		BallControl.LevelFinished();
		
		gameObject.GetComponent<LevelControl>().Reset();
		m_padObject.GetComponent<PadControl>().Reset();
		
		m_cameraTrgetToFollow.GetComponent<CameraTargetControl>().Reset();
		Camera.main.GetComponent<ObjectShake>().Reset();
		
		m_gameplayStopped = false;
		
		RandomizeFloorShaderLook();
		
		//reset last level progress
		m_points = m_pointsOnLevelStart;
		ResetPoints();
		
		//reset achievements stuff
		m_playingWithLastBlockOnBoard = false;
		m_currentLevelGameplayTime = 0.0f;
	}
	
	
	
	/// <summary>
	/// Takes one life. At 0 or fewer, it fully resets the ball and switches to the all-lives-lost
	/// substate; otherwise it resets the ball partially and refreshes the lives shown. Either way
	/// the multiplier drops to x1 with an empty bar and active bonuses are reset.
	/// </summary>
	public void LiveLost ()
	{
		Reset();
		gameObject.GetComponent<SoundsManager>().StopChargeSound();
		
		Camera.main.GetComponent<ObjectShake>().Reset();
		
		BouncyWallScript[] bouncyWallsOnLevel = m_currentLevelLayout.GetComponentsInChildren<BouncyWallScript>();
		foreach(BouncyWallScript bouncyWall in bouncyWallsOnLevel)
		{
			bouncyWall.Reset();
		}
		
		
		m_lives--;
		
		if (m_lives <= 0)
		{
			m_initialBallObject.GetComponent<BallControl>().Reset(true);
			AnaliticsScript.GameOverOnLevel(mInstance.GetCurrentLevel());
			GameplaySubstatesManager.mInstance.SwitchGameplaySubstate(GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_ALL_LIVES_LOST, false);
		}
		else
		{
			m_initialBallObject.GetComponent<BallControl>().Reset(false);
			mHUDControl.GetComponent<HUDConrolScript>().UpdateLivesOnHUD();
		}
		
		//reset multipler
		m_multipler = 1;
		m_multiplerString = "x"+m_multipler.ToString();
		mHUDControl.GetComponent<HUDConrolScript>().UpdateMultiplerOnHUD(m_multiplerString, 0.0f);
		m_multiplerFillBarValue = 0.0f;
		
		gameObject.GetComponent<BonusControl>().ResetOnLiveLose();
		
		AnaliticsScript.LiveLostOnLevel(mInstance.GetCurrentLevel());
		
	}
	
	/// <summary>
	/// Sets the stopped flag and resets the ball, bonuses, sounds, HUD, magnetism, bouncy walls,
	/// scripted objects and block state. InitNextLevel, RestartGame and LevelFinished all start
	/// their reset from here.
	/// </summary>
	public void StopGameplay()
	{
		m_gameplayStopped = true;
		
		Reset();
		m_initialBallObject.GetComponent<BallControl>().Reset(true);
		gameObject.GetComponent<BonusControl>().Reset();
		gameObject.GetComponent<SoundsManager>().Reset();
		mHUDControl.GetComponent<HUDConrolScript>().Reset();
		
		BallControl.SetMagnetic(false);
		
		BouncyWallScript[] bouncyWallsOnLevel = m_currentLevelLayout.GetComponentsInChildren<BouncyWallScript>();
		foreach(BouncyWallScript bouncyWall in bouncyWallsOnLevel)
		{
			bouncyWall.Reset();
		}
		
		ScriptedActionController[] objectsToCheck = mInstance.m_currentLevelLayout.GetComponentsInChildren<ScriptedActionController>();
		foreach(ScriptedActionController controller in objectsToCheck)
		{
			controller.Reset();
		}
		
		BlockControl.ResetLevel();
	}
	
	public int GetCurrentLevel()
	{
		return mInstance.m_levelToLoad;
	}
	
	public void SetCurrentLevel(int p_level, bool p_saveProgress = false)
	{
		// Any level of 61 or higher marks the campaign as finished. LevelFinished on level 60
		// calls SetCurrentLevel(61, true), which sets this flag.
		if (p_level >= 61)
		{
			PlayerPrefs.SetInt("campaingFinished", 1);
		}
		
		mInstance.m_levelToLoad = p_level;
		// Progress is saved only when it is higher than the stored value, so saved progress never
		// moves backwards. The campaign saves both "m_levelToLoad" and "campaingProgress"; single
		// play saves "singlePlayLevelToLoad".
		if (p_saveProgress && m_playingCampaing)
		{
			if (p_level > PlayerPrefs.GetInt("m_levelToLoad"))
			{
				PlayerPrefs.SetInt("m_levelToLoad", m_levelToLoad);
				PlayerPrefs.SetInt("campaingProgress", m_levelToLoad);
			}
		}
		
		if  (p_saveProgress && !m_playingCampaing)
		{
			if (p_level > PlayerPrefs.GetInt("singlePlayLevelToLoad"))
			{
				PlayerPrefs.SetInt("singlePlayLevelToLoad", m_levelToLoad);
			}
		}
	}
	
	
	public void LevelFinished()
	{
		int percent;
		
		
		// Lifetime counters are saved only here. The campaign also saves points and lives so the
		// next session can resume them.
		PlayerPrefs.SetFloat("m_gameplayTime", m_gameplayTime);
		PlayerPrefs.SetInt("m_ballPadBounceCounter", m_ballPadBounceCounter);
		PlayerPrefs.SetInt("m_destroyedBlocksCounter", m_destroyedBlocksCounter);
		PlayerPrefs.SetInt("m_magnetActivationsCounter", m_magnetActivationsCounter);
		Debug.Log("LevelFinished:: m_gameplayTime = " + m_gameplayTime);
		
		//save score and lives for campaing
		if (IsCampaing())
		{
			PlayerPrefs.SetInt("m_points", m_points);
			PlayerPrefs.SetInt("m_lives", m_lives);
		}
	
		//report score
		GameCenterScript.Instance.ReportScore(GetTotalScore());
		
		if (m_currentLevelGameplayTime < 30.0f)
		{
			GameCenterScript.Instance.ReportAchievement("finishLevelIn30Sec", 100, 100);
		}	
		
		if (!m_bonusUsedOnLevel)
		{
			GameCenterScript.Instance.ReportAchievement("finishLevelWithoutBonus", 100, 100);
		}
		
		if (!m_magnetUsedOnLevel)
		{
			GameCenterScript.Instance.ReportAchievement("finishLevelWithoutMagnet", 100, 100);
		}
		
		// Progress is sent only below the target. At exactly 1000 or 5000, the full value was
		// already reported by BallBouncedWithPad or BlockDestroyed.
		if (m_ballPadBounceCounter < 1000)
		{
			GameCenterScript.Instance.ReportAchievement("bounceBall1k", m_ballPadBounceCounter, 1000);	
		}
		
		if (m_ballPadBounceCounter < 5000)
		{
			GameCenterScript.Instance.ReportAchievement("bounceBall5k", m_ballPadBounceCounter, 5000);	
		}
		
		if (m_destroyedBlocksCounter < 1000)
		{
			GameCenterScript.Instance.ReportAchievement("Destroy1kBlocks", m_destroyedBlocksCounter, 1000);	
		}
		
		if (m_destroyedBlocksCounter < 5000)
		{
			GameCenterScript.Instance.ReportAchievement("Destroy10kBlocks", m_destroyedBlocksCounter, 5000);	
		}
		
		GameCenterScript.Instance.ReportAchievement("Magnet100", m_magnetActivationsCounter, 100);	
		// Reports the level just finished, before the number moves on. Finishing level 12 reports
		// 12 of 60.
		GameCenterScript.Instance.ReportAchievement("finish60Levels", mInstance.GetCurrentLevel(), 60);
		
		if (!m_playMoreThan5MinsReported)
		{
			// Progress is a percentage of the threshold. For example, 150 s of play gives
			// 150*100/300 = 50 for the 5-minute achievement and (int)4.16 = 4 for the 60-minute
			// one.
			percent = (int)(m_gameplayTime * 100.0f/300.0f); 		
			GameCenterScript.Instance.ReportAchievement("playMoreThan5Mins", percent, 100);
		}
		
		if (!m_playMoreThan60MinsReported)
		{
			percent = (int)(m_gameplayTime * 100.0f/3600.0f); 		
			GameCenterScript.Instance.ReportAchievement("playMoreThan60Mins", percent, 100);
		}
		
		if (!m_playMoreThan240MinsReported)
		{
			percent = (int)(m_gameplayTime * 100.0f/14400.0f); 		
			GameCenterScript.Instance.ReportAchievement("playMoreThan240Mins", percent, 100);
		}
		
	
		//if we finihed tutorial level and didnt finish several steps finish them
		if (mInstance.GetCurrentLevel() == 1 || mInstance.GetCurrentLevel() == 2)
		{
			// On level 1 or 2, every tutorial step still open is closed when the level ends.
			mInstance.gameObject.GetComponent<TutorialControlScript>().FinishTutorialStep(1);
			mInstance.gameObject.GetComponent<TutorialControlScript>().FinishTutorialStep(2);
			mInstance.gameObject.GetComponent<TutorialControlScript>().FinishTutorialStep(3);
			mInstance.gameObject.GetComponent<TutorialControlScript>().FinishTutorialStep(4);
		}
		
		StopGameplay();
		ResetMainLight();
		
		gameObject.GetComponent<SoundsManager>().ResetSoundsOnLevelChange();
		
		m_cameraTrgetToFollow.GetComponent<CameraTargetControl>().Reset();
		
		//store high score for level
		if (GetLevelScore() > PlayerPrefs.GetInt("LevelHighScore"+mInstance.GetCurrentLevel()))
		{
			PlayerPrefs.SetInt("PreviousLevelHighScore"+mInstance.GetCurrentLevel(), PlayerPrefs.GetInt("LevelHighScore"+mInstance.GetCurrentLevel()));
			PlayerPrefs.SetInt("LevelHighScore"+mInstance.GetCurrentLevel(), GetLevelScore());
		}
		else if (PlayerPrefs.GetInt("LevelHighScore"+mInstance.GetCurrentLevel()) > PlayerPrefs.GetInt("PreviousLevelHighScore"+mInstance.GetCurrentLevel()))
		{
			PlayerPrefs.SetInt("PreviousLevelHighScore"+mInstance.GetCurrentLevel(), PlayerPrefs.GetInt("LevelHighScore"+mInstance.GetCurrentLevel()));
		}
		
		// Records the finished level, then advances and saves progress.
		s_previousLevel = mInstance.GetCurrentLevel();
		mInstance.SetCurrentLevel(mInstance.GetCurrentLevel()+1, true);
		
		
		m_playingWithLastBlockOnBoard = false;

		
		//stop music slowly onn special levels
		if (mInstance.GetCurrentLevel() == 1 && s_previousLevel != 1
			|| mInstance.GetCurrentLevel() == 11 && s_previousLevel != 11
			|| mInstance.GetCurrentLevel() == 22 && s_previousLevel != 22
			|| mInstance.GetCurrentLevel() == 30 && s_previousLevel != 30
			|| mInstance.GetCurrentLevel() == 41 && s_previousLevel != 41
			|| mInstance.GetCurrentLevel() == 51 && s_previousLevel != 51
			|| mInstance.GetCurrentLevel() == 6 && s_previousLevel != 6
			|| mInstance.GetCurrentLevel() == 16 && s_previousLevel != 16
			|| mInstance.GetCurrentLevel() == 25 && s_previousLevel != 25
			|| mInstance.GetCurrentLevel() == 36 && s_previousLevel != 36
			|| mInstance.GetCurrentLevel() == 46 && s_previousLevel != 46
			|| mInstance.GetCurrentLevel() == 56 && s_previousLevel != 56)
		{
			// The listed levels are exactly the first levels of InitNextLevel's music ranges, so
			// the music fades out when the next level starts a new range.
			gameObject.GetComponent<SoundsManager>().StopMusicSlowly();
		}
	}
	
	/// <summary>
	/// Static, so it lives across scene loads until InitialGameSetup clears it.
	/// </summary>
	static int s_previousLevel = 0;
	
	public bool IsGameplayStopped()
	{
		return m_gameplayStopped;
	}
	
	public void UnblockGameplay()
	{
		m_gameplayStopped = false;   
	}
	
	/// <summary>
	/// Runs on mInstance and, after the wait, lets Update process gameplay again.
	/// </summary>
	IEnumerator UnblockGameplayAfterDelay(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		mInstance.UnblockGameplay();
	}
	
	/// <summary>
	/// The log shows the count before this block is added. Each block is passed to LevelControl and
	/// to every scripted object in the layout. Equality checks report each milestone once as it is
	/// crossed.
	/// </summary>
	public void BlockDestroyed(GameObject p_go)
	{
		Debug.Log("destroyed counter = " + m_destroyedBlocksCounter);
		
		gameObject.GetComponent<LevelControl>().BlockDestroyed();
		m_destroyedBlocksCounter++;
		
		if (m_destroyedBlocksCounter == 1000)
		{
			GameCenterScript.Instance.ReportAchievement("Destroy1kBlocks", 1000, 1000);	
		}
		
		if (m_destroyedBlocksCounter == 5000)
		{
			GameCenterScript.Instance.ReportAchievement("Destroy10kBlocks", 5000, 5000);	
		}
		
		ScriptedActionController[] objectsToCheck = m_currentLevelLayout.GetComponentsInChildren<ScriptedActionController>();
		foreach(ScriptedActionController controller in objectsToCheck)
		{
			controller.BlockDestroyed(p_go);
		}
	}
	
	public void SwitchSwitched(GameObject p_go)
	{
		
		// Passes the switch event to every scripted object in the current layout.
		ScriptedActionController[] objectsToCheck = m_currentLevelLayout.GetComponentsInChildren<ScriptedActionController>();
		foreach(ScriptedActionController controller in objectsToCheck)
		{
			controller.SwitchSwitched(p_go);
		}
	}
	
	public void BallBouncedWithPad()
	{
		// Equality checks send each milestone the moment it is reached; LevelFinished reports
		// partial progress below it.
		m_ballPadBounceCounter++;
		
		if (m_ballPadBounceCounter == 1000)
		{
			GameCenterScript.Instance.ReportAchievement("bounceBall1k", 1000, 1000);	
		}
		
		if (m_ballPadBounceCounter == 5000)
		{
			GameCenterScript.Instance.ReportAchievement("bounceBall5k", 5000, 5000);	
		}
	}
	
	public void ResetMainLight()
	{
		
	}
	
	/// <summary>
	/// Each call flips the pause state. A timeScale of 0 makes Time.deltaTime 0 and stops
	/// FixedUpdate, which freezes the play timers and the multiplier decay. p_withSound controls
	/// only the on and off sounds; the music is always moved to and from the background.
	/// </summary>
	public void PauseGame(bool p_withSound = true)
	{
		m_paused = !m_paused;
		if (m_paused)
		{
			Time.timeScale = 0.0f;
			if (p_withSound)
			{
				mInstance.gameObject.GetComponent<SoundsManager>().PlayPauseOnSound();
			}
			mInstance.gameObject.GetComponent<SoundsManager>().PutMusicToBackground();	
			Screen.lockCursor = false;
			PadUIControl.UpdateActiveButtonsList();
			
				
		}
		else
		{
			Time.timeScale = 1.0f;
			if (p_withSound)
			{
				mInstance.gameObject.GetComponent<SoundsManager>().PlayPauseOffSound();
			}
			mInstance.gameObject.GetComponent<SoundsManager>().BringMusicFromBackground();	
			Screen.lockCursor = true;
			PadUIControl.CleanActiveButtonsList();
			
			
		}
	}
	
	public bool IsPaused()
	{
		return m_paused;
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		// Only pauses. Returning to the app leaves the game paused until the player resumes it.
		if (pauseStatus && !m_paused)
		{
			mInstance.mHUDControl.GetComponent<HUDConrolScript>().PauseButtonPressed();
		}
	
	}
	
	void OnApplicationQuit()
	{
	}
	
	void RandomizeFloorShaderLook()
	{
		float arkanoidLook;
		
		if (m_forceLightedFloorON)
		{
			// The integer Random.Range excludes its upper bound, so this gives 26850–26999 /
			// 10000, which is 2.685 to 2.6999. The unforced path picks this look when a roll from
			// 0–99 is below 33, a 33% chance.
			arkanoidLook = Random.Range(26850,27000)/10000.0f;
		}
		else if (m_forceLightedFloorOFF)
		{
			arkanoidLook = 2.5f;
		}
		else if (Random.Range(0, 100) < 33)
		{
			arkanoidLook = Random.Range(26850,27000)/10000.0f;
		}
		else
		{
			arkanoidLook = 2.5f;
		}
		
		
		// The values go to sharedMaterial, so every renderer using that material changes.
		m_floorObject.renderer.sharedMaterial.SetFloat("_Precision", arkanoidLook);
		m_floorObject.renderer.sharedMaterial.SetFloat("_Fresnelsize", 0.44f);
	}
	
	public void SwitchFloorLook()
	{
		// Any value below 100 is one of the randomized looks, which switches to the 9999 look.
		// Calling it again goes back to a random look.
		if (m_floorObject.renderer.sharedMaterial.GetFloat("_Precision") < 100)
		{
			m_floorObject.renderer.sharedMaterial.SetFloat("_Precision", 9999.0f);
			m_floorObject.renderer.sharedMaterial.SetFloat("_Fresnelsize", 0.33f);
		}
		else
		{
			RandomizeFloorShaderLook();
		}
	}
	
	
	
	private void ResetPoints()
	{
		// m_pointsString still holds the previous text when it is sent; AddPoints(0) right after
		// rebuilds it and refreshes both HUD fields.
		m_pointsOnSingleLevel = 0;
		m_multipler = 1;
		m_multiplerString = "x"+m_multipler.ToString();
		mHUDControl.GetComponent<HUDConrolScript>().UpdateScoreOnHUD(m_pointsString);
		mHUDControl.GetComponent<HUDConrolScript>().UpdateMultiplerOnHUD(m_multiplerString, 0.0f);
		m_multiplerFillBarValue = 0.0f;
		AddPoints(0);
	}
	
	public void AddPoints(float p_points)
	{
		// Points are multiplied by the multiplier and by 10, then truncated. For example, 2.5 at
		// x3 gives 75, and 0.35 at x1 gives (int)3.5 = 3. The campaign adds the same amount to the
		// running total as well.
		m_pointsOnSingleLevel += (int)(p_points * m_multipler * 10);
		
		if (IsCampaing())
		{
			m_points += (int)(p_points * m_multipler * 10);
			m_pointsString = m_points.ToString("00000000");
		}
		else
		{
			m_pointsString = m_pointsOnSingleLevel.ToString("00000000");
		}		
		
		mHUDControl.GetComponent<HUDConrolScript>().UpdateScoreOnHUD(m_pointsString);
		mHUDControl.GetComponent<HUDConrolScript>().UpdateMultiplerOnHUD(m_multiplerString, m_multiplerFillBarValue);
		
		
	}
	
	public int GetTotalScore()
	{
		return m_points;
	}
	
	public int GetLevelScore()
	{
		return m_pointsOnSingleLevel;
	}
	
	public void AddExtraLive()
	{
		m_lives++;
		// Extra lives never raise the count above m_initialLives.
		if (m_lives > m_initialLives)
		{
			m_lives = m_initialLives;
		}
		mHUDControl.GetComponent<HUDConrolScript>().UpdateLivesOnHUD();
	}
	
	public void AddMultiplerFillBarValue(float p_points)
	{
		// The divisor is 12 at x1 and 12 + 2×multiplier above that: 16 at x2 and 22 at x5. So 6
		// points at x2 add 0.375 to the bar.
		float fillBarDivisor = 12.0f;
		
		if (m_multipler > 1)
		{
			fillBarDivisor += m_multipler*2;
		}
		p_points = p_points/fillBarDivisor;
		
		
		m_multiplerFillBarValue += p_points;
		// Filling the bar moves the multiplier up one level and empties the bar; at x9 the bar
		// stays full. The HUD is updated only here; otherwise FixedUpdate sends the value on its
		// next step.
		if (m_multiplerFillBarValue >= 1.0f)
		{
			if(m_multipler == 9)
			{
				m_multiplerFillBarValue = 1.0f;
			
			}else
			{
				m_multipler++;
				m_multiplerFillBarValue = 0.0f;
				m_multiplerString = "x"+m_multipler.ToString();
			}
			
			mHUDControl.GetComponent<HUDConrolScript>().UpdateMultiplerOnHUD(m_multiplerString, m_multiplerFillBarValue);
		
		}
	}
	
	public void MagnetActivated()
	{
		m_magnetUsedOnLevel = true;
		// Counts magnet uses over the lifetime. Reaching exactly 100 completes the achievement.
		m_magnetActivationsCounter++;
		
		if (m_magnetActivationsCounter == 100)
		{
			GameCenterScript.Instance.ReportAchievement("Magnet100", 100, 100);	
		}
	}
	
	public void BonusActivated()
	{
		m_bonusUsedOnLevel = true;
	}
	
	public void PlayingWithLastBlockOnBoard()
	{
		// Each call restarts the 30-second timer.
		m_playingWithLastBlockOnBoardStartTime = Time.time;
		m_playingWithLastBlockOnBoard = true;
	}
	
	public void ContinueCompaing()
	{
		// Continuing costs 20000 points, but never goes below 0; for example, 15000 becomes 0.
		// AddPoints(0) refreshes the display.
		m_points -= 20000;
		if (m_points < 0)
		{
			m_points = 0;
		}
		AddPoints(0.0f);
	}
	
	public void SealGapDeactivated()
	{
	}
	
	
	public  bool IsCampaing()
	{
		return m_playingCampaing;
	}
	
	
	public bool IsDebug()
	{
		return false;
	}
	
	public int GetCampaingProgress()
	{
		// Defaults to level 1 when no campaign progress is saved.
		return PlayerPrefs.GetInt("campaingProgress", 1);
	}
	
	public void SwitchFromSingleGameToCampaing ()
	{
		m_playingCampaing = true;
	
		// Deleting the key makes the next InitialGameSetup choose campaign mode. The current level
		// is then saved as campaign progress only if it is higher than the stored value, and the
		// saved lives are loaded.
		PlayerPrefs.DeleteKey("singlePlayLevelToLoad");
	
		SetCurrentLevel(mInstance.GetCurrentLevel(), true);
		m_lives = PlayerPrefs.GetInt("m_lives", m_initialLives);
		AddPoints(0);
	}
	
	public void ResetAfterGameFinished()
	{	
		// Starts the stored campaign again at level 1 with 0 points and full lives. The finished
		// flag and the per-level high scores stay as they are.
		PlayerPrefs.SetInt("m_levelToLoad", 1);
		PlayerPrefs.SetInt("campaingProgress", 1);
		mInstance.m_levelToLoad = 1;
		
		PlayerPrefs.SetInt("m_points", 0);
		PlayerPrefs.SetInt("m_lives", m_initialLives);
		m_lives = m_initialLives;
		m_points = 0;
		m_pointsOnLevelStart = 0;
		
	}
	
	public void ShowAd()
	{
	}
	

}
