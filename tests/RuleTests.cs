/*
 * Checks the game's rules and their limits. Each test seeds PlayerPrefs or calls the manager
 * directly, runs frames where the game needs them, and asserts on HUD text, PlayerPrefs,
 * achievements or objects. Theories run one case on each side of a limit, such as a threshold just
 * reached against one already passed.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The game's rules and their edge cases, related cases grouped.
/// </summary>
public class RuleTests : PlayTest
{
	[Fact]
	public void MultiplierBarDivisorGrowsAndCapsAtNine()
	{
		Build();
		Frames(1);
		// From the start, a value of 12 reaches x2 and a further 16 reaches x3. At x3, a value of
		// 9 fills half the bar, and 1.5 points then show as 45.
		Manager.AddMultiplerFillBarValue(12);
		Assert.Equal("x2", Hud.m_multiplerText.text);
		Manager.AddMultiplerFillBarValue(16);
		Assert.Equal("x3", Hud.m_multiplerText.text);
		Manager.AddMultiplerFillBarValue(9);
		Frames(1);
		Assert.Equal(0.5f, Hud.m_multiplerBar.transform.localScale.x, 2);
		Manager.AddPoints(1.5f);
		Assert.Equal("00000045", Hud.m_scoreText.text);
		
		// Seven large additions stop at x9 with the bar full.
		for (int l_i = 0; l_i < 7; l_i++)
		{
			Manager.AddMultiplerFillBarValue(100);
		}
		Assert.Equal("x9", Hud.m_multiplerText.text);
		Assert.Equal(1.0f, Hud.m_multiplerBar.transform.localScale.x, 3);
	}
	
	[Fact]
	public void DrainedBarDropsTheMultiplierAndRefills()
	{
		Build();
		Frames(1);
		Manager.AddMultiplerFillBarValue(12);
		Manager.AddMultiplerFillBarValue(1.6f);
		// A small value at x2 drains away: the multiplier is still x2 after 150 frames, falls to
		// x1 by 160, and the bar is then refilled.
		Frames(150);
		Assert.Equal("x2", Hud.m_multiplerText.text);
		
		Frames(10);
		Assert.Equal("x1", Hud.m_multiplerText.text);
		Assert.True(Hud.m_multiplerBar.transform.localScale.x > 0.99f);
	}
	
	[Fact]
	public void CampaignProgressOnlyMovesForward()
	{
		Build();
		Frames(1);
		// Going back to level 3 keeps both saved values at 5 while play moves to level 3.
		Manager.SetCurrentLevel(5, true);
		Manager.SetCurrentLevel(3, true);
		
		Assert.Equal(5, PlayerPrefs.GetInt("m_levelToLoad"));
		Assert.Equal(5, PlayerPrefs.GetInt("campaingProgress"));
		Assert.Equal(3, Manager.GetCurrentLevel());
	}
	
	[Fact]
	public void SingleLevelPlayStartsFreshAndSavesOnlyHigherLevels()
	{
		// A single-level play ignores the saved lives and points, starting with 5 lives and no
		// score.
		PlayerPrefs.SetInt("singlePlayLevelToLoad", 12);
		PlayerPrefs.SetInt("m_lives", 2);
		PlayerPrefs.SetInt("m_points", 999);
		Build();
		Frames(1);
		Assert.Equal(12, Manager.GetCurrentLevel());
		Assert.Equal("5", Hud.m_livesText.text);
		Assert.Equal("00000000", Hud.m_scoreText.text);
		
		// Only the higher level is saved to singlePlayLevelToLoad, and the campaign key stays
		// unset. Switching to the campaign deletes the single key and saves the current level, 10.
		Manager.SetCurrentLevel(13, true);
		Manager.SetCurrentLevel(10, true);
		Assert.Equal(13, PlayerPrefs.GetInt("singlePlayLevelToLoad"));
		Assert.False(PlayerPrefs.HasKey("m_levelToLoad"));
		
		Manager.SwitchFromSingleGameToCampaing();
		Assert.True(Manager.IsCampaing());
		Assert.False(PlayerPrefs.HasKey("singlePlayLevelToLoad"));
		Assert.Equal(10, PlayerPrefs.GetInt("m_levelToLoad"));
	}
	
	[Theory]
	[InlineData(5, true, 5)]
	[InlineData(100000, false, 100000)]
	public void LevelHighScoreKeepsThePreviousOne(int p_savedHighScore, bool p_beaten, int p_expectedPrevious)
	{
		// The saved high score is copied to PreviousLevelHighScore3 in both cases and is replaced
		// only when the level score beats it. The score is read before the frame that ends the
		// level.
		PlayerPrefs.SetInt("m_levelToLoad", 3);
		PlayerPrefs.SetInt("LevelHighScore3", p_savedHighScore);
		Build();
		Frames(70);
		HitAllBlocks();
		int l_levelScore = Manager.GetLevelScore();
		Frames(1);
		
		Assert.Equal(p_beaten ? l_levelScore : p_savedHighScore, PlayerPrefs.GetInt("LevelHighScore3"));
		Assert.Equal(p_expectedPrevious, PlayerPrefs.GetInt("PreviousLevelHighScore3"));
	}
	
	[Fact]
	public void ExtraLivesAreCappedAndContinueStopsAtZero()
	{
		// Extra lives stop at 5, and continuing with 15000 points leaves the score at zero.
		PlayerPrefs.SetInt("m_lives", 3);
		PlayerPrefs.SetInt("m_points", 15000);
		Build();
		Frames(1);
		Manager.AddExtraLive();
		Assert.Equal("4", Hud.m_livesText.text);
		Manager.AddExtraLive();
		Manager.AddExtraLive();
		Assert.Equal("5", Hud.m_livesText.text);
		
		Manager.ContinueCompaing();
		Assert.Equal("00000000", Hud.m_scoreText.text);
	}
	
	[Fact]
	public void GameOverMenuButtonLoadsTheMainMenu()
	{
		PlayerPrefs.SetInt("m_lives", 1);
		Build();
		Launch();
		LoseBall();
		// After the last life is lost, stick left selects the menu button. Fire1 then loads
		// MainMenu, leaves the game and clears the manager instance.
		Frames(1, "Joy X=-1");
		Frames(1);
		Frames(1, "Fire1 JoyKeys");
		
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(PadUIControl.s_isInGame);
		Assert.True(GameplayManagerScript.mInstance == null);
	}
	
	[Theory]
	[InlineData(999, true)]
	[InlineData(1000, false)]
	public void DestroyedBlocksReportOnlyOnReachingTheThreshold(int p_savedCount, bool p_unlocked)
	{
		// From 999, the next block reaches 1000 and unlocks. From 1000, it passes the threshold
		// without reaching it, so nothing unlocks.
		PlayerPrefs.SetInt("m_destroyedBlocksCounter", p_savedCount);
		Build();
		Frames(1);
		m_scene.m_layout.GetComponentInChildren<BlockControl>().BlockHitted(false, null, 0.0f, Vector3.zero);
		Frames(1);
		
		Assert.Equal(p_unlocked, Unlocked("Destroy1kBlocks"));
	}
	
	[Fact]
	public void BallBouncingOnThePadCountsTowardTheBounceAchievement()
	{
		PlayerPrefs.SetInt("m_ballPadBounceCounter", 999);
		Build();
		Launch();
		// For 60 frames no pad bounce happens. After the pad moves right, a bounce makes the
		// thousandth and unlocks.
		Frames(60);
		Assert.False(Unlocked("bounceBall1k"));
		
		Frames(4, "Joy X=1");
		Frames(20);
		Assert.True(Unlocked("bounceBall1k"));
	}
	
	[Fact]
	public void LastBlockLeftForThirtySecondsUnlocks()
	{
		Build();
		Frames(70);
		BlockControl[] l_blocks = m_scene.m_layout.GetComponentsInChildren<BlockControl>();
		// All blocks but the last are hit. The unlock has not come after 1400 frames and has come
		// by 1510.
		for (int l_i = 0; l_i < l_blocks.Length - 1; l_i++)
		{
			l_blocks[l_i].BlockHitted(false, null, 0.0f, Vector3.zero);
		}
		Frames(1400);
		Assert.False(Unlocked("PlayWithLastBlockFor30Sec"));
		
		Frames(110);
		Assert.True(Unlocked("PlayWithLastBlockFor30Sec"));
	}
	
	[Fact]
	public void FocusLossAndTheSteamOverlayPause()
	{
		Build();
		Frames(70);
		// Opening the overlay pauses and closing it resumes, each on the next frame.
		// ApplicationPause pauses and shows the menu at once.
		Steamworks.SteamAPI.ActivateOverlay(true);
		Frames(1);
		Assert.True(Manager.IsPaused());
		Steamworks.SteamAPI.ActivateOverlay(false);
		Frames(1);
		Assert.False(Manager.IsPaused());
		
		PlayerLoop.ApplicationPause(true);
		Assert.True(Manager.IsPaused());
		Assert.True(m_scene.m_pauseMenu.activeSelf);
	}
	
	[Theory]
	[InlineData(2, 0.0f)]
	[InlineData(1, 3.0f)]
	public void TouchDoubleTapOrUpwardSwipeLaunches(int p_tapCount, float p_swipeUp)
	{
		Build();
		Frames(70);
		// One case double-taps without moving, and the other taps once and swipes up by 3.
		Input.touches = new Touch[] { new Touch { tapCount = p_tapCount, phase = TouchPhase.Moved, deltaPosition = new Vector2(0, p_swipeUp) } };
		Frames(1);
		Input.touches = new Touch[0];
		
		Assert.True(BallControl.IsAnyBallStarter());
	}
	
	[Fact]
	public void TutorialGatesTheLaunchOnlyOnLevelOne()
	{
		// On level 2 the tutorial does not block Launch and stays at step 1.
		PlayerPrefs.SetInt("m_levelToLoad", 2);
		Build(false);
		Launch();
		
		Assert.True(BallControl.IsAnyBallStarter());
		Assert.Equal(1, Manager.GetComponent<TutorialControlScript>().GetCurrentTutorialStep());
	}
	
	[Fact]
	public void SensitivityButtonIsSavedAndScalesTheMouse()
	{
		Build();
		Frames(70);
		Frames(1, "Escape");
		// Sensitivity 1 is saved and Resume is clicked, then one frame of Mouse X=1 moves the pad
		// to x = 0.5.
		GameObject.Find("Sensitivity 1").GetComponent<tk2dUIItem>().SimulateClick();
		m_scene.m_resumeButton.GetComponent<tk2dUIItem>().SimulateClick();
		Frames(1, "Mouse X=1");
		
		Assert.Equal(1, PlayerPrefs.GetInt("s_sensitivitySettings"));
		Assert.Equal(0.5f, m_scene.m_pad.transform.position.x, 3);
	}
	
	[Fact]
	public void CameraTargetIsClampedAndTheCameraFollowsItWhenMovable()
	{
		Build();
		Frames(100);
		// The static flag is restored in finally so that later tests see it false. InitSettings
		// applies it.
		CameraSetup.s_cameraMovableInX_rotationHorizontal = true;
		try
		{
			CameraSetup.InitSettings();
			Frames(10, "Joy X=1");
			
			// The camera target stops at x = 4 while the camera itself follows past x = 0.5.
			Assert.Equal(4.0f, m_scene.m_cameraTarget.transform.position.x);
			Assert.True(m_scene.m_camera.transform.position.x > 0.5f);
		}
		finally
		{
			CameraSetup.s_cameraMovableInX_rotationHorizontal = false;
		}
	}
	
	[Fact]
	public void MusicFollowsTheLevelBand()
	{
		// Level 5 plays Track 1, and after it is cleared, level 6 plays Track 2.
		PlayerPrefs.SetInt("m_levelToLoad", 5);
		Build();
		Frames(70);
		AudioSource l_music = Manager.GetComponent<SoundsManager>().m_musicSource;
		Assert.Equal("Track 1", l_music.clip.name);
		
		HitAllBlocks();
		Frames(120);
		Assert.Equal(6, Manager.GetCurrentLevel());
		Assert.Equal("Track 2", l_music.clip.name);
		Assert.True(l_music.isPlaying);
	}
	
	[Fact]
	public void MusicStaysOffWhenTheSettingIsOff()
	{
		PlayerPrefs.SetInt("s_musicEnabled", 0);
		Build();
		Frames(1);
		
		Assert.False(Manager.GetComponent<SoundsManager>().IsMusicPlaying());
	}
	
	[Fact]
	public void FanStartsOnItsTriggerBlockAndItsSwitchTogglesIt()
	{
		Build();
		Frames(70);
		// The fan is rewired to the first block as its trigger and the pad as its switch. The hit
		// starts the fan, a switch turns it off, and with a 1-second duration a switched start
		// ends within 60 frames.
		ScriptedActionController l_controller = m_scene.m_fan.GetComponent<ScriptedActionController>();
		BlockControl l_trigger = m_scene.m_layout.GetComponentInChildren<BlockControl>();
		l_controller.m_triggerBlock = l_trigger.gameObject;
		l_controller.m_triggerSwitch = m_scene.m_pad;
		
		l_trigger.BlockHitted(false, null, 0.0f, Vector3.zero);
		Assert.True(m_scene.m_fan.GetComponent<FanScript>().m_isEnabled);
		Manager.SwitchSwitched(m_scene.m_pad);
		Assert.False(m_scene.m_fan.GetComponent<FanScript>().m_isEnabled);
		
		l_controller.m_actionDuration = 1.0f;
		Manager.SwitchSwitched(m_scene.m_pad);
		Frames(60);
		Assert.False(m_scene.m_fan.GetComponent<FanScript>().m_isEnabled);
	}
	
	[Fact]
	public void MagneticPickupDriftsToThePadAndAMissedOneIsRemoved()
	{
		Build();
		Frames(70);
		// A forced magnetic pickup at x = 3 drifts toward negative x. An unforced one at (9, 0.5,
		// -8) is removed within 20 frames.
		Manager.m_forceMagneticPickups = true;
		GameObject l_drifting = CreatePickup(new Vector3(3, 0.5f, -4));
		Frames(5);
		Assert.True(l_drifting.rigidbody.velocity.x < 0.0f);
		
		Manager.m_forceMagneticPickups = false;
		GameObject l_missed = CreatePickup(new Vector3(9, 0.5f, -8));
		Frames(20);
		Assert.True(l_missed == null);
	}
	
	private GameObject CreatePickup(Vector3 p_position)
	{
		GameObject l_pickup = new GameObject("Pickup");
		l_pickup.transform.parent = m_scene.m_gameplayManager.transform;
		l_pickup.transform.position = p_position;
		l_pickup.AddComponent<BoxCollider>().isTrigger = true;
		l_pickup.AddComponent<Rigidbody>();
		l_pickup.AddComponent<BonusPickableControl>().SetBonusType(BonusControl.BONUS_TYPE_STICKY_PAD + 1);
		return l_pickup;
	}
	
	[Fact]
	public void SwitchFloorLookFlipsBetweenTheTwoLooks()
	{
		Build();
		Frames(1);
		Material l_floor = m_scene.m_floor.renderer.sharedMaterial;
		Manager.SwitchFloorLook();
		// The first switch sets _Precision to 9999, and the second brings it below 100.
		Assert.Equal(9999.0f, l_floor.GetFloat("_Precision"));
		
		Manager.SwitchFloorLook();
		Assert.True(l_floor.GetFloat("_Precision") < 100.0f);
	}
}
