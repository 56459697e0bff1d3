/*
 * Plays each feature end to end. A test may seed PlayerPrefs, then builds the scene through
 * PlayTest and drives it with held inputs over counted frames or with direct calls. It asserts on
 * HUD text, positions, PlayerPrefs, Steam stats or the gameplay substate. Menu choices are made
 * with a stick move, an idle frame and then Fire1, each in its own frame.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Each of the game's features played through the start's scene, driven by input and frames.
/// </summary>
public class FeatureTests : PlayTest
{
	[Fact]
	public void StartResumesTheSavedCampaign()
	{
		// The saved level, lives and score are resumed on the first frame, and 1234 shows padded
		// as 00001234.
		PlayerPrefs.SetInt("m_levelToLoad", 7);
		PlayerPrefs.SetInt("m_lives", 3);
		PlayerPrefs.SetInt("m_points", 1234);
		Build();
		Frames(1);
		
		Assert.Equal(7, Manager.GetCurrentLevel());
		Assert.Equal("3", Hud.m_livesText.text);
		Assert.Equal("00001234", Hud.m_scoreText.text);
		Assert.Equal(GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY, Substate);
	}
	
	[Fact]
	public void FireLaunchesTheBallOnlyAfterTheFirstTutorialStep()
	{
		// Without the finished-tutorial step, Launch leaves the ball resting. A stick move, an
		// idle frame and Fire1 then launch it and leave the tutorial at step 3.
		Build(false);
		Launch();
		Assert.False(BallControl.IsAnyBallStarter());
		
		Frames(1, "Joy X=1");
		Frames(1);
		Frames(1, "Fire1 mouse");
		Assert.True(BallControl.IsAnyBallStarter());
		Assert.Equal(3, Manager.GetComponent<TutorialControlScript>().GetCurrentTutorialStep());
	}
	
	[Fact]
	public void StickSteersThePadAndTheRestingBall()
	{
		Build();
		// After the 70-frame start, five frames of full right stick carry the pad and its resting
		// ball to x = 6.
		Frames(70);
		Frames(5, "Joy X=1");
		
		Assert.Equal(6.0f, m_scene.m_pad.transform.position.x, 3);
		Assert.Equal(6.0f, m_scene.m_ball.transform.position.x, 3);
	}
	
	[Fact]
	public void BallDestroysABlockForTenPoints()
	{
		Build();
		Launch();
		Frames(40);
		
		// One block is broken: 10 points, and the multiplier bar at a twelfth of its width.
		Assert.Equal("00000010", Hud.m_scoreText.text);
		Assert.Equal(1.0f / 12.0f, Hud.m_multiplerBar.transform.localScale.x, 2);
	}
	
	[Fact]
	public void LostBallCostsALifeAndRespawnsOnThePad()
	{
		Build();
		Launch();
		LoseBall();
		
		// A life goes, 5 to 4, and the ball returns unlaunched at z = -7.
		Assert.Equal("4", Hud.m_livesText.text);
		Assert.False(BallControl.IsAnyBallStarter());
		Assert.Equal(-7.0f, m_scene.m_ball.transform.position.z, 3);
	}
	
	[Fact]
	public void LastLifeShowsGameOverAndContinueRestartsTheLevel()
	{
		PlayerPrefs.SetInt("m_lives", 1);
		PlayerPrefs.SetInt("m_points", 30000);
		Build();
		Launch();
		LoseBall();
		// With one life and 30000 points, the loss ends the run with Continue shown.
		Assert.Equal(GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_ALL_LIVES_LOST, Substate);
		Assert.True(GameObject.Find("Continue") != null);
		
		// Continue resumes play 40 frames later on five lives with 10000 points and the popups
		// hidden. Another Fire1 afterwards leaves the score alone.
		Frames(1, "Joy X=1");
		Frames(1);
		Frames(1, "Fire1 JoyKeys");
		Frames(40);
		
		Assert.Equal(GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY, Substate);
		Assert.Equal("5", Hud.m_livesText.text);
		Assert.Equal("00010000", Hud.m_scoreText.text);
		Assert.False(m_scene.m_popups.activeSelf);
		
		Frames(1, "Fire1 JoyKeys");
		Assert.Equal("00010000", Hud.m_scoreText.text);
	}
	
	[Fact]
	public void LastBlockEndsTheLevelAndStartsTheNext()
	{
		Build();
		Frames(70);
		// The landscape camera spot is taken first, and ambient light is zeroed so that its later
		// nonzero value shows the next level set it.
		Vector3 l_landscape = CameraSetup.s_globalCameraGroupPosition_rotationHorizontal;
		RenderSettings.ambientLight = new Color(0, 0, 0);
		HitAllBlocks();
		Frames(2);
		
		Assert.Equal(2, Manager.GetCurrentLevel());
		Assert.Equal(2, PlayerPrefs.GetInt("m_levelToLoad"));
		// The high score of level 1 equals the saved points, and 14 destroyed blocks are counted.
		Assert.Equal(PlayerPrefs.GetInt("m_points"), PlayerPrefs.GetInt("LevelHighScore1"));
		Assert.Equal(14, PlayerPrefs.GetInt("m_destroyedBlocksCounter"));
		Assert.Equal(14, m_scene.m_layout.GetComponentsInChildren<BlockControl>().Length - 1);
		Assert.NotEqual(0.0f, RenderSettings.ambientLight.r);
		// The camera group is off its landscape spot just after the switch and back on it 80
		// frames later.
		Assert.NotEqual(l_landscape.z, m_scene.m_cameraGroup.transform.position.z);
		Frames(80);
		Assert.Equal(l_landscape.z, m_scene.m_cameraGroup.transform.position.z, 3);
	}
	
	[Fact]
	public void FinishingLevelSixtyShowsGameFinishedAndRestartGoesToLevelOne()
	{
		// Clearing level sixty finishes the game. Restart then returns play to level 1 and saves
		// campaingProgress as 1.
		PlayerPrefs.SetInt("m_levelToLoad", 60);
		Build();
		Frames(70);
		HitAllBlocks();
		Frames(2);
		Assert.Equal(GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_GAME_FINISHED, Substate);
		Assert.True(GameObject.Find("Restart") != null);
		
		Frames(1, "Joy X=1");
		Frames(1);
		Frames(1, "Fire1 JoyKeys");
		
		Assert.Equal(GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY, Substate);
		Assert.Equal(1, Manager.GetCurrentLevel());
		Assert.Equal(1, PlayerPrefs.GetInt("campaingProgress"));
	}
	
	[Fact]
	public void EscapePausesAndTheResumeButtonResumes()
	{
		Build();
		Launch();
		// Escape pauses: time scale 0, menu shown, cursor unlocked, music at 0.3 volume.
		Frames(1, "Escape");
		
		Assert.True(Manager.IsPaused());
		Assert.Equal(0.0f, Time.timeScale);
		Assert.True(m_scene.m_pauseMenu.activeSelf);
		Assert.False(Screen.lockCursor);
		Assert.Equal(0.3f, Manager.GetComponent<SoundsManager>().m_musicSource.volume);
		
		Frames(1, "Joy X=1");
		Frames(1);
		Frames(1, "Fire1 JoyKeys");
		
		Assert.False(Manager.IsPaused());
		Assert.Equal(1.0f, Time.timeScale);
		Assert.False(m_scene.m_pauseMenu.activeSelf);
		
		// A stick move while the Steam overlay is open, then Escape after it closes, must leave no
		// button selected and every UIButton at scale 1.
		Steamworks.SteamAPI.ActivateOverlay(true);
		Frames(2);
		Frames(1, "Joy Y=-1");
		Steamworks.SteamAPI.ActivateOverlay(false);
		Frames(2);
		Frames(1, "Escape");
		Assert.Null(PadUIControl.mInstance.m_selectedUIButton);
		foreach (GameObject l_button in GameObject.FindGameObjectsWithTag("UIButton"))
		{
			Assert.Equal(1.0f, l_button.transform.localScale.x, 3);
		}
	}
	
	[Fact]
	public void StickMovesBetweenTheMenuButtonsInEachDirection()
	{
		Build();
		Launch();
		Frames(1, "Escape");
		// Each move is read after an idle frame. The four directions select Resume, Quality 4,
		// Quality 3 and Resume in turn, and the chosen button is enlarged to 1.2.
		string[] l_moves = { "Joy X=1", "Joy Y=-1", "Joy X=-1", "Joy Y=1" };
		string[] l_expected = { "Resume", "Quality 4", "Quality 3", "Resume" };
		
		for (int l_i = 0; l_i < l_moves.Length; l_i++)
		{
			Frames(1, l_moves[l_i]);
			Frames(1);
			Assert.Equal(l_expected[l_i], PadUIControl.mInstance.m_selectedUIButton.name);
		}
		Assert.Equal(1.2f, PadUIControl.mInstance.m_selectedUIButton.transform.localScale.x, 3);
		Assert.Equal(1.0f, GameObject.Find("Quality 3").transform.localScale.x, 3);
	}
	
	[Fact]
	public void MagnetStartsOnceWhileHeldAndPullsTheBall()
	{
		Build();
		Launch();
		// The launch speed is the baseline, and ten frames of held Fire2 must lower its forward
		// part by more than 0.5.
		float l_forward = m_scene.m_ball.rigidbody.velocity.z;
		Frames(10, "Fire2 JoyKeys");
		
		Assert.True(m_scene.m_ball.rigidbody.velocity.z < l_forward - 0.5f);
		HitAllBlocks();
		Frames(1);
		// The ten held frames count as one activation, matching stat_9 and the Magnet100 progress.
		Assert.Equal(1, PlayerPrefs.GetInt("m_magnetActivationsCounter"));
		int l_stat;
		Steamworks.SteamUserStats.GetStat("stat_9", out l_stat);
		Assert.Equal(1, l_stat);
		Assert.Equal(1u, Steamworks.SteamUserStats.GetAchievementProgress("Magnet100"));
		
		// On the next level a magnet hold is cut short by losing the ball. After the relaunch the
		// ball runs at speed 15, and a new hold plays the charge sound.
		Launch();
		Frames(2, "Fire2 JoyKeys");
		LoseBall();
		Frames(5);
		Frames(1, "Fire1 mouse");
		Frames(20);
		Assert.Equal(15.0f, m_scene.m_ball.rigidbody.velocity.magnitude, 3);
		Frames(2, "Fire2 JoyKeys");
		Assert.True(Manager.GetComponent<SoundsManager>().m_chargeSource.isPlaying);
	}
	
	[Fact]
	public void FallingPickupIsCaughtByThePadAndTheStickyPadHoldsTheBall()
	{
		Build();
		Launch();
		// The pickup is built by hand as a trigger with a rigidbody under the gameplay manager.
		// Within 60 frames it is gone and the sticky pad bonus is active.
		GameObject l_pickup = new GameObject("Pickup");
		l_pickup.transform.parent = m_scene.m_gameplayManager.transform;
		l_pickup.transform.position = new Vector3(0, 0.5f, -2);
		l_pickup.AddComponent<BoxCollider>().isTrigger = true;
		l_pickup.AddComponent<Rigidbody>();
		l_pickup.AddComponent<BonusPickableControl>().SetBonusType(BonusControl.BONUS_TYPE_STICKY_PAD);
		Frames(60);
		
		Assert.True(l_pickup == null);
		Assert.True(Manager.GetComponent<BonusControl>().GetBonusActive(BonusControl.BONUS_TYPE_STICKY_PAD));
		// After the pad moves right, the sticky pad catches the ball, and Fire1 releases it.
		Frames(4, "Joy X=1");
		Frames(20);
		Assert.True(m_scene.m_ball.GetComponent<BallControl>().m_stickyPadCatchedBall);
		
		Frames(1, "Fire1 mouse");
		Assert.False(m_scene.m_ball.GetComponent<BallControl>().m_stickyPadCatchedBall);
		// Having taken a bonus keeps finishLevelWithoutBonus locked.
		HitAllBlocks();
		Frames(1);
		Assert.False(Unlocked("finishLevelWithoutBonus"));
	}
	
	[Fact]
	public void PlayingTimeUnlocksItsAchievementOnce()
	{
		// 299.9 seconds sit just under five minutes, so ten frames cross the mark. The reported
		// flag saved as 1 keeps the unlock to once.
		PlayerPrefs.SetFloat("m_gameplayTime", 299.9f);
		Build();
		Launch();
		Frames(10);
		
		Assert.True(Unlocked("playMoreThan5Mins"));
		Assert.Equal(1, PlayerPrefs.GetInt("m_playMoreThan5MinsReported"));
	}
	
	[Fact]
	public void QualityButtonsSwitchFloorsAndEffectsAndAreSaved()
	{
		Build();
		Launch();
		Frames(1, "Escape");
		// Quality 1 saves 1, swaps in the textured floor, turns off the ScreenOverlay and shows
		// dot 1 at full red with dot 2 at half. Quality 4 restores the overlay at once, without a
		// frame.
		GameObject.Find("Quality 1").GetComponent<tk2dUIItem>().SimulateClick();
		Frames(15);
		
		Assert.Equal(1, PlayerPrefs.GetInt("s_qualitySettings"));
		Assert.True(GameObject.Find("Floor with texture") != null);
		Assert.True(GameObject.Find("Floor") == null);
		Assert.False(m_scene.m_camera.GetComponent<ScreenOverlay>().enabled);
		Assert.Equal(1.0f, GameObject.Find("Quality dot 1").renderer.material.color.r, 2);
		Assert.Equal(0.5f, GameObject.Find("Quality dot 2").renderer.material.color.r, 2);
		
		GameObject.Find("Quality 4").GetComponent<tk2dUIItem>().SimulateClick();
		Assert.True(m_scene.m_camera.GetComponent<ScreenOverlay>().enabled);
	}
	
	[Fact]
	public void TurningTheScreenToPortraitRepositionsTheCameraGroup()
	{
		Build();
		Frames(100);
		// Portrait 768 by 1024 moves the camera group to z = -26, tilted 45 degrees, within one
		// frame.
		Screen.SetResolution(768, 1024, true);
		Frames(1);
		
		Assert.Equal(-26.0f, m_scene.m_cameraGroup.transform.position.z, 3);
		Assert.Equal(45.0f, m_scene.m_cameraGroup.transform.eulerAngles.x, 3);
	}
	
	[Fact]
	public void BallEnteringTheFloorFlashLightsIt()
	{
		Build();
		Launch();
		// Placing the ball at (8, 0.5, -9) shows the floor flash with alpha above 0.1.
		m_scene.m_ball.transform.position = new Vector3(8, 0.5f, -9);
		Frames(10);
		
		Assert.True(m_scene.m_floorFlash.renderer.material.color.a > 0.1f);
		Assert.True(m_scene.m_floorFlash.renderer.enabled);
	}
	
	[Fact]
	public void FanPushesBlocksOnceItsTimerStarts()
	{
		Build();
		Launch();
		// The eleventh block is watched. The fan is off after 240 frames and on by 260, and by
		// then the block has left x = -6.
		GameObject l_block = m_scene.m_layout.GetComponentsInChildren<BlockControl>()[10].gameObject;
		Frames(240);
		Assert.False(m_scene.m_fan.GetComponent<FanScript>().m_isEnabled);
		
		Frames(20);
		Assert.True(m_scene.m_fan.GetComponent<FanScript>().m_isEnabled);
		Assert.NotEqual(-6.0f, l_block.transform.position.x);
		
		// paused, no physics step runs, so the fan adds no push
		Frames(1, "Escape");
		Vector3 l_velocity = l_block.GetComponent<Rigidbody>().velocity;
		Frames(50);
		Assert.Equal(l_velocity.x, l_block.GetComponent<Rigidbody>().velocity.x);
	}
	
	[Fact]
	public void ThunderStrikeHitsTheNormalBlocksInRange()
	{
		Build();
		Frames(70);
		// A strike at (-6, 0.5, 4) removes itself, scores 80 and leaves 7 blocks.
		GameObject l_strike = new GameObject("Strike");
		l_strike.transform.position = new Vector3(-6, 0.5f, 4);
		l_strike.AddComponent<ThunderStrikeScript>();
		Frames(20);
		
		Assert.True(l_strike == null);
		Assert.Equal("00000080", Hud.m_scoreText.text);
		Assert.Equal(7, m_scene.m_layout.GetComponentsInChildren<BlockControl>().Length);
	}
	
	[Fact]
	public void BulletFliesForwardAndEndsOnTheBlockItHits()
	{
		Build();
		Frames(70);
		// The bullet is given its tag, a collider 3 long in z and a rigidbody. Started from z = 1,
		// it hits a block within two frames, scores 10 and is destroyed.
		GameObject l_bullet = new GameObject("Bullet");
		l_bullet.tag = "bullet";
		l_bullet.transform.position = new Vector3(0, 0.5f, 1);
		l_bullet.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 3);
		l_bullet.AddComponent<Rigidbody>();
		l_bullet.AddComponent<BulletControllerScript>();
		Frames(2);
		
		Assert.True(l_bullet == null);
		Assert.Equal("00000010", Hud.m_scoreText.text);
	}
	
	[Fact]
	public void FollowPositionCopiesTheChosenAxesOnceEnabled()
	{
		Build();
		Frames(70);
		GameObject l_follower = new GameObject("Follower");
		l_follower.transform.position = new Vector3(1, 2, 3);
		FollowPosition l_follow = l_follower.AddComponent<FollowPosition>();
		l_follow.m_transformToFollow = m_scene.m_pad.transform;
		l_follow.followY = false;
		// Until SetEnabled(true) the follower keeps x = 1 while the pad moves. After that it
		// copies the pad's x but, with followY false, keeps y = 2.
		Frames(2, "Joy X=1");
		Assert.Equal(1.0f, l_follower.transform.position.x);
		
		l_follow.SetEnabled(true);
		Frames(2, "Joy X=1");
		Assert.Equal(m_scene.m_pad.transform.position.x, l_follower.transform.position.x);
		Assert.Equal(2.0f, l_follower.transform.position.y);
	}
	
	[Fact]
	public void JoystickCursorStaysInsideTheNativeResolution()
	{
		Build();
		// The cursor stops at (512, -384), half of the stub camera's 1024 by 768 native size on
		// each axis.
		Frames(30, "Joy X=1", "Joy Y=-1");
		
		Assert.Equal(512.0f, m_scene.m_cursor.transform.position.x);
		Assert.Equal(-384.0f, m_scene.m_cursor.transform.position.y);
	}
	
	[Fact]
	public void DevPanelSlidersSetTheLightAndShowTheValues()
	{
		Build();
		Frames(1);
		Temp_onDevSettingsScript l_panel = m_scene.m_devPanel.GetComponent<Temp_onDevSettingsScript>();
		// Each set changes Value from 0, so the stub sends its message. A value of 0.5 gives
		// intensity 1.1, shadow 0.55 and a blocks text of 127.5, half of 255.
		l_panel.m_lightIntenScrollBar.GetComponent<tk2dUIScrollbar>().Value = 0.5f;
		l_panel.m_lightShadowScrollBar.GetComponent<tk2dUIScrollbar>().Value = 0.5f;
		l_panel.m_blocksS_slider.GetComponent<tk2dUIScrollbar>().Value = 0.5f;
		
		Assert.Equal(1.1f, m_scene.m_light.GetComponent<Light>().intensity, 3);
		Assert.Equal(0.55f, m_scene.m_light.GetComponent<Light>().shadowStrength, 3);
		Assert.Equal("0.55", l_panel.m_lightShadowText.text);
		Assert.Equal("127.5", l_panel.m_blocksS.text);
	}
	
	[Fact]
	public void RestartGameGoesBackToTheLevelAndItsStartingScore()
	{
		PlayerPrefs.SetInt("m_levelToLoad", 4);
		PlayerPrefs.SetInt("m_points", 500);
		Build();
		Launch();
		Frames(40);
		Assert.Equal("00000510", Hud.m_scoreText.text);
		
		// One block in 40 frames takes the score from 500 to 510. RestartGame(false) restores 500
		// on level 4 with 15 blocks in the layout.
		Manager.RestartGame(false);
		Assert.Equal("00000500", Hud.m_scoreText.text);
		Assert.Equal(4, Manager.GetCurrentLevel());
		Assert.Equal(15, m_scene.m_layout.GetComponentsInChildren<BlockControl>().Length);
	}
}
