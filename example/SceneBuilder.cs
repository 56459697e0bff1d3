/*
 * Builds the playable in-game scene in code and returns a SceneBuilder whose public fields point
 * at its key objects. Build makes the instance and runs BuildScene. BuildScene uses small static
 * helpers to create named children with local positions and tags, colliders, renderers and GUI
 * texts, plus tk2d buttons and scrollbars that report by SendMessage to a target object and method
 * name. It then sets the references each script would otherwise get from the inspector. All of
 * these references are in place before the root is switched on at the end.
 */
using UnityEngine;

/// <summary>
/// Builds the in-game scene in code: the objects and components the scene file would hold, wired
/// as the inspector would. Everything is built under an inactive root, then woken at once.
/// </summary>
public class SceneBuilder
{
	/// <summary>
	/// Handles into the built scene, kept for callers after Build returns; Program reads m_hud to
	/// fetch the HUD script and print its texts.
	/// </summary>
	public GameObject m_root;
	public GameObject m_pad;
	public GameObject m_ball;
	public GameObject m_layout;
	public GameObject m_fan;
	public GameObject m_floor;
	public GameObject m_floorFlash;
	public GameObject m_light;
	public GameObject m_cameraGroup;
	public GameObject m_camera;
	public GameObject m_cameraTarget;
	public GameObject m_hud;
	public GameObject m_pauseMenu;
	public GameObject m_resumeButton;
	public GameObject m_popups;
	public GameObject m_cursor;
	public GameObject m_devPanel;
	public GameObject m_gameplayManager;
	
	/// <summary>
	/// Returns the instance only after BuildScene has finished, so every field is set and the root
	/// is already active.
	/// </summary>
	public static SceneBuilder Build()
	{
		SceneBuilder l_scene = new SceneBuilder();
		l_scene.BuildScene();
		return l_scene;
	}
	
	/// <summary>
	/// The parent is set before localPosition, so the position is relative to the parent: a text at
	/// (-300, 350, 0) under the HUD at (0, 0, 1000) lands at world (-300, 350, 1000). Every caller
	/// here passes m_root or one of its descendants, so each new object stays inactive with the
	/// root until the end of BuildScene.
	/// </summary>
	private static GameObject Create(string p_name, GameObject p_parent, Vector3 p_localPosition, string p_tag = "Untagged")
	{
		GameObject l_go = new GameObject(p_name);
		l_go.transform.parent = p_parent.transform;
		l_go.transform.localPosition = p_localPosition;
		l_go.tag = p_tag;
		return l_go;
	}
	
	/// <summary>
	/// Puts a BoxCollider of the given size on the object before adding T, and returns the new T so
	/// the caller can set its fields; p_isTrigger makes the box a trigger rather than a solid
	/// collider.
	/// </summary>
	private static T AddBox<T>(GameObject p_go, Vector3 p_size, bool p_isTrigger = false) where T : Component, new()
	{
		BoxCollider l_collider = p_go.AddComponent<BoxCollider>();
		l_collider.size = p_size;
		l_collider.isTrigger = p_isTrigger;
		return p_go.AddComponent<T>();
	}
	
	/// <summary>
	/// A created object with a Renderer added, for pieces that are shown or tinted, such as the
	/// floor flash whose material colour is set through it.
	/// </summary>
	private static GameObject CreateVisible(string p_name, GameObject p_parent, Vector3 p_localPosition)
	{
		GameObject l_go = Create(p_name, p_parent, p_localPosition);
		l_go.AddComponent<Renderer>();
		return l_go;
	}
	
	/// <summary>
	/// The tk2dUIItem sends p_method to p_target on click; for example, Resume sends
	/// "PauseButtonPressed" to the HUD object, where HUDConrolScript handles it. The child named
	/// Collider carries an 80 by 40 by 1 box as the hit area, and the "UIButton" tag replaces the
	/// default tag that Create set.
	/// </summary>
	private static GameObject CreateButton(string p_name, GameObject p_parent, Vector3 p_localPosition, GameObject p_target, string p_method)
	{
		GameObject l_button = CreateVisible(p_name, p_parent, p_localPosition);
		l_button.tag = "UIButton";
		l_button.AddComponent<ScaleOnHoverScript>();
		tk2dUIItem l_item = l_button.AddComponent<tk2dUIItem>();
		l_item.sendMessageTarget = p_target;
		l_item.onClickMethodName = p_method;
		Create("Collider", l_button, Vector3.zero).AddComponent<BoxCollider>().size = new Vector3(80, 40, 1);
		return l_button;
	}
	
	/// <summary>
	/// Returns the GUIText itself rather than its object, so it can be assigned straight to the
	/// text fields of the HUD and dev-panel scripts.
	/// </summary>
	private static GUIText CreateText(string p_name, GameObject p_parent, Vector3 p_localPosition)
	{
		return Create(p_name, p_parent, p_localPosition).AddComponent<GUIText>();
	}
	
	/// <summary>
	/// The message target is always the parent, so each dev-panel scrollbar reports its value
	/// change to the dev panel object that carries Temp_onDevSettingsScript.
	/// </summary>
	private static tk2dUIScrollbar CreateScrollbar(string p_name, GameObject p_parent, Vector3 p_localPosition, string p_method)
	{
		tk2dUIScrollbar l_scrollbar = Create(p_name, p_parent, p_localPosition).AddComponent<tk2dUIScrollbar>();
		l_scrollbar.sendMessageTarget = p_parent;
		l_scrollbar.onValueChangedMethodName = p_method;
		return l_scrollbar;
	}
	
	private void BuildScene()
	{
		m_root = new GameObject("Scene");
		// Deactivated before anything is added, so the children built below stay inactive until
		// the final SetActive(true).
		m_root.SetActive(false);
		
		Create("SteamManager", m_root, Vector3.zero).AddComponent<SteamManager>();
		
		// camera group, its floors and the main camera
		m_cameraGroup = Create("Cameras and related (ingame)", m_root, Vector3.zero);
		// The landscape and portrait values are set before activation because
		// GlobalCameraGroupMovement's Awake copies them into CameraSetup's static fields.
		// Landscape sits at (0, 20, -22) tilted 30 degrees; portrait sits higher and farther back
		// at (0, 30, -26), tilted 45 degrees.
		GlobalCameraGroupMovement l_groupMovement = m_cameraGroup.AddComponent<GlobalCameraGroupMovement>();
		l_groupMovement.m_positionLandscape = new Vector3(0, 20, -22);
		l_groupMovement.m_rotationLandscape = new Vector3(30, 0, 0);
		l_groupMovement.m_positionPortrait = new Vector3(0, 30, -26);
		l_groupMovement.m_rotationPortrait = new Vector3(45, 0, 0);
		CameraSetup l_cameraSetup = m_cameraGroup.AddComponent<CameraSetup>();
		// The floors are children of the root, not of the camera group, so moving the group leaves
		// them in place; CameraSetup only receives references to them.
		m_floor = CreateVisible("Floor", m_root, new Vector3(0, -1, 0));
		l_cameraSetup.m_globalFloor = m_floor;
		l_cameraSetup.m_globalFloor_withTexture = CreateVisible("Floor with texture", m_root, new Vector3(0, -40, 10));
		l_cameraSetup.m_globalFloor_doublePadCase1 = CreateVisible("Floor double pad 1", m_root, new Vector3(0, -1, -5));
		l_cameraSetup.m_globalFloor_doublePadCase2 = CreateVisible("Floor double pad 2", m_root, new Vector3(0, -1, 5));
		
		// The camera lives inside the camera group, so the group's position and rotation carry it;
		// its SmoothFollow is aimed at the camera target made below.
		m_camera = Create("Main Camera", m_cameraGroup, Vector3.zero, "MainCamera");
		m_camera.AddComponent<Camera>();
		SmoothFollow l_smoothFollow = m_camera.AddComponent<SmoothFollow>();
		m_camera.AddComponent<ObjectShake>();
		m_camera.AddComponent<ScreenOverlay>();
		m_camera.AddComponent<FastBloom>();
		m_camera.AddComponent<Vignetting>();
		
		m_floorFlash = CreateVisible("Floor flash", m_root, new Vector3(0, -0.4f, -9.5f));
		// Alpha 0 makes the flash start invisible.
		m_floorFlash.renderer.sharedMaterial.color = new Color(1, 1, 1, 0);
		// A trigger box 22 wide and 2 deep, centred at z -9.5, spans z -10.5 to -8.5. That range
		// straddles the line at z -10 below which BallControl drops a ball.
		AddBox<FloorFlashScript>(m_floorFlash, new Vector3(22, 1, 2), true);
		
		m_light = Create("Main light", m_root, new Vector3(0, 20, 0));
		m_light.AddComponent<Light>();
		m_light.AddComponent<LightAdjust>();
		
		// pad, ball and the camera's target
		m_pad = Create("Pad", m_root, new Vector3(0, 0.5f, -8), "pad_main");
		AddBox<PadControl>(m_pad, new Vector3(3, 1, 1));
		
		// The ball starts at z -7, one unit ahead of the pad at z -8, which matches BallControl's
		// default pad offset of (0, 0, 1). Its "ball" tag is what BlockControl checks before
		// counting a hit.
		m_ball = Create("Ball", m_root, new Vector3(0, 0.5f, -7), "ball");
		m_ball.AddComponent<SphereCollider>();
		m_ball.AddComponent<Rigidbody>();
		m_ball.AddComponent<BallControl>();
		
		m_cameraTarget = Create("Camera target", m_root, Vector3.zero);
		CameraTargetControl l_cameraTarget = m_cameraTarget.AddComponent<CameraTargetControl>();
		// The camera target follows the pad with its side position limited to 4, and the camera's
		// SmoothFollow tracks this target rather than the pad itself.
		l_cameraTarget.m_objectToFollow = m_pad;
		l_cameraTarget.m_maxSidePosition = 4;
		l_smoothFollow.target = m_cameraTarget.transform;
		
		// level layout: walls, blocks, a fan
		m_layout = Create("Level layout", m_root, Vector3.zero);
		// The side walls at x -11 and 11 are 25 deep around z 1, so they cover z -11.5 to 13.5.
		// The back wall at z 13 is 23 wide, spanning x -11.5 to 11.5, so it meets both side walls.
		Create("Wall left", m_layout, new Vector3(-11, 0.5f, 1)).AddComponent<BoxCollider>().size = new Vector3(1, 2, 25);
		Create("Wall right", m_layout, new Vector3(11, 0.5f, 1)).AddComponent<BoxCollider>().size = new Vector3(1, 2, 25);
		Create("Wall back", m_layout, new Vector3(0, 0.5f, 13)).AddComponent<BoxCollider>().size = new Vector3(23, 2, 1);
		// A 3 by 5 grid. x = -6 + 3 * column gives -6, -3, 0, 3, 6, and z = 4 + 2 * row gives 4,
		// 6, 8. Because the blocks are 2 wide, neighbours in a row are 1 unit apart.
		for (int l_row = 0; l_row < 3; l_row++)
		{
			for (int l_column = 0; l_column < 5; l_column++)
			{
				GameObject l_block = Create("Block", m_layout, new Vector3(-6 + 3 * l_column, 0.5f, 4 + 2 * l_row), "Block");
				// Drag 5 damps blocks knocked loose by hits; BlockControl.ResetLevel later zeroes
				// their velocity and puts them back.
				l_block.AddComponent<Rigidbody>().drag = 5;
				BlockControl l_blockControl = AddBox<BlockControl>(l_block, new Vector3(2, 1, 1));
				// Only the middle block of the back row, at (0, 0.5, 8), is concrete, so
				// LevelControl.Reset counts 14 breakable blocks out of 15.
				if (l_row == 2 && l_column == 2)
				{
					l_blockControl.m_blockType = BlockControl.blockTypesEnum.BLOCK_TYPE_CONCRETE;
				}
			}
		}
		m_fan = Create("Fan", m_layout, new Vector3(-9, 0.5f, 10));
		m_fan.AddComponent<FanScript>();
		m_fan.AddComponent<ScriptedActionController>().m_startDelay = 5;
		
		// HUD with the pause menu and the popups
		m_hud = Create("HUD", m_root, new Vector3(0, 0, 1000));
		HUDConrolScript l_hudControl = m_hud.AddComponent<HUDConrolScript>();
		ApplicationInitialSetup l_setup = m_hud.AddComponent<ApplicationInitialSetup>();
		l_hudControl.m_scoreText = CreateText("Score", m_hud, new Vector3(-300, 350, 0));
		l_hudControl.m_livesText = CreateText("Lives", m_hud, new Vector3(300, 350, 0));
		l_hudControl.m_multiplerText = CreateText("Multipler", m_hud, new Vector3(0, 350, 0));
		l_hudControl.m_multiplerBar = CreateVisible("Multipler bar", m_hud, new Vector3(0, 320, 0));
		
		m_pauseMenu = Create("Pause menu", m_hud, Vector3.zero);
		// Hidden until HUDConrolScript.PauseButtonPressed activates it during main gameplay; the
		// buttons under it are hidden along with it.
		m_pauseMenu.SetActive(false);
		l_hudControl.m_pauseMenu = m_pauseMenu;
		m_resumeButton = CreateButton("Resume", m_pauseMenu, new Vector3(100, 0, 0), m_hud, "PauseButtonPressed");
		GameObject[] l_qualityDots = new GameObject[4];
		GameObject[] l_sensitivityDots = new GameObject[4];
		for (int l_i = 0; l_i < 4; l_i++)
		{
			// For l_i from 0 to 3 the buttons sit at x -150, -50, 50 and 150, with a dot 30 units
			// below each. The method name is built from the index, so l_i 0 gives
			// "QualityLevel1Selected" and "MouseSensitivity1Selected".
			CreateButton("Quality " + (l_i + 1), m_pauseMenu, new Vector3(-150 + 100 * l_i, -100, 0), m_hud, "QualityLevel" + (l_i + 1) + "Selected");
			l_qualityDots[l_i] = CreateVisible("Quality dot " + (l_i + 1), m_pauseMenu, new Vector3(-150 + 100 * l_i, -130, 0));
			CreateButton("Sensitivity " + (l_i + 1), m_pauseMenu, new Vector3(-150 + 100 * l_i, -200, 0), m_hud, "MouseSensitivity" + (l_i + 1) + "Selected");
			l_sensitivityDots[l_i] = CreateVisible("Sensitivity dot " + (l_i + 1), m_pauseMenu, new Vector3(-150 + 100 * l_i, -230, 0));
		}
		// The dot arrays only feed these numbered fields; dot 1 is the leftmost.
		l_setup.m_ingameQualitySliderDot1 = l_qualityDots[0];
		l_setup.m_ingameQualitySliderDot2 = l_qualityDots[1];
		l_setup.m_ingameQualitySliderDot3 = l_qualityDots[2];
		l_setup.m_ingameQualitySliderDot4 = l_qualityDots[3];
		l_setup.m_mouseSensitivitySliderDot1 = l_sensitivityDots[0];
		l_setup.m_mouseSensitivitySliderDot2 = l_sensitivityDots[1];
		l_setup.m_mouseSensitivitySliderDot3 = l_sensitivityDots[2];
		l_setup.m_mouseSensitivitySliderDot4 = l_sensitivityDots[3];
		
		m_popups = Create("Popups", m_hud, Vector3.zero);
		// The game over and game finished controllers sit on separate HUD children outside Popups,
		// so they stay active while their backgrounds, texts and buttons under Popups stay hidden
		// with it.
		m_popups.SetActive(false);
		GameObject l_gameOverControl = Create("Game over control", m_hud, Vector3.zero);
		GameOverControlScript l_gameOver = l_gameOverControl.AddComponent<GameOverControlScript>();
		l_gameOver.m_infoPopup_bg = CreateVisible("Game over bg", m_popups, Vector3.zero);
		l_gameOver.m_infoPopup_text = CreateVisible("Game over text", m_popups, Vector3.zero);
		l_gameOver.m_infoPopup_text_singleGame = CreateVisible("Game over text single game", m_popups, Vector3.zero);
		// Continue and Restart both sit at (100, 0, 0), and the two menu buttons both sit at
		// (-100, 0, 0). Each button sends its method to its own controller object rather than to
		// the HUD.
		l_gameOver.m_continueButton = CreateButton("Continue", m_popups, new Vector3(100, 0, 0), l_gameOverControl, "ContinueButtonAfterGameOverPressed");
		l_gameOver.m_menuButton = CreateButton("Menu after game over", m_popups, new Vector3(-100, 0, 0), l_gameOverControl, "MenuButtonAfterGameOverPressed");
		GameObject l_gameFinishedControl = Create("Game finished control", m_hud, Vector3.zero);
		GameFinishedControlScript l_gameFinished = l_gameFinishedControl.AddComponent<GameFinishedControlScript>();
		l_gameFinished.m_infoPopup_bg = CreateVisible("Game finished bg", m_popups, Vector3.zero);
		l_gameFinished.m_infoPopup_text = CreateVisible("Game finished text", m_popups, Vector3.zero);
		l_gameFinished.m_restartButton = CreateButton("Restart", m_popups, new Vector3(100, 0, 0), l_gameFinishedControl, "RestartButtonAfterGameFinishedPressed");
		l_gameFinished.m_menuButton = CreateButton("Menu after game finished", m_popups, new Vector3(-100, 0, 0), l_gameFinishedControl, "MenuButtonAfterGameFinishedPressed");
		
		// tk2d camera with the cursor, and the dev panel
		GameObject l_tk2dCamera = Create("tk2dCamera", m_root, new Vector3(0, 0, 1000));
		l_tk2dCamera.AddComponent<tk2dCamera>();
		m_cursor = Create("Cursor", l_tk2dCamera, Vector3.zero);
		// The cursor object is a child of the tk2d camera and is handed to CustomCursor as its
		// image.
		l_tk2dCamera.AddComponent<CustomCursor>().m_customCursorImage = m_cursor;
		
		m_devPanel = Create("Dev panel", m_root, new Vector3(0, 0, 2000));
		Temp_onDevSettingsScript l_devSettings = m_devPanel.AddComponent<Temp_onDevSettingsScript>();
		l_devSettings.m_light = m_light;
		l_devSettings.m_lightIntenText = CreateText("Light intensity text", m_devPanel, Vector3.zero);
		// Each slider stores the scrollbar's GameObject and a separate text. The method name is
		// what CreateScrollbar has the scrollbar send to the dev panel.
		l_devSettings.m_lightIntenScrollBar = CreateScrollbar("Light intensity", m_devPanel, Vector3.zero, "OnSliderChange_LightInten").gameObject;
		l_devSettings.m_lightShadowText = CreateText("Light shadow text", m_devPanel, Vector3.zero);
		l_devSettings.m_lightShadowScrollBar = CreateScrollbar("Light shadow", m_devPanel, Vector3.zero, "OnSliderChange_LightShadow").gameObject;
		l_devSettings.m_blocksS = CreateText("Blocks S text", m_devPanel, Vector3.zero);
		l_devSettings.m_blocksS_slider = CreateScrollbar("Blocks S", m_devPanel, Vector3.zero, "OnSliderChange_blockS").gameObject;
		
		// the gameplay manager, after the HUD and before PadUIControl
		m_gameplayManager = Create("GameplayManager", m_root, Vector3.zero);
		GameplayManagerScript l_manager = m_gameplayManager.AddComponent<GameplayManagerScript>();
		// These references let the manager reach the board and cameras. mHUDControl is the HUD
		// object, from which BallControl.Reset fetches HUDConrolScript.
		l_manager.m_padObject = m_pad;
		l_manager.m_initialBallObject = m_ball;
		l_manager.m_cameraTrgetToFollow = m_cameraTarget;
		l_manager.m_currentLevelLayout = m_layout;
		l_manager.mHUDControl = m_hud;
		l_manager.m_mainLight = m_light;
		l_manager.m_floorObject = m_floor;
		l_manager.m_mainCamera = m_camera;
		l_manager.m_hudCamera = l_tk2dCamera;
		// BonusControl and SoundsManager must share the manager's object because callers find them
		// through GameplayManagerScript.mInstance.GetComponent: BallControl does this for
		// BonusControl, and HUDConrolScript does it for SoundsManager.
		m_gameplayManager.AddComponent<BonusControl>();
		m_gameplayManager.AddComponent<GameplaySubstatesManager>();
		TutorialControlScript l_tutorial = m_gameplayManager.AddComponent<TutorialControlScript>();
		// Four tutorial hints, all stacked at (0, 200, 0) under the HUD.
		l_tutorial.m_stepHints = new GameObject[4];
		for (int l_i = 0; l_i < 4; l_i++)
		{
			l_tutorial.m_stepHints[l_i] = CreateVisible("Tutorial step " + (l_i + 1), m_hud, new Vector3(0, 200, 0));
		}
		SoundsManager l_sounds = m_gameplayManager.AddComponent<SoundsManager>();
		// The three AudioSources on one object are told apart only by these fields. Only the
		// charge source gets a clip; HUDConrolScript's magnet plays and stops it through
		// SoundsManager.
		l_sounds.m_musicSource = m_gameplayManager.AddComponent<AudioSource>();
		l_sounds.m_effectsSource = m_gameplayManager.AddComponent<AudioSource>();
		l_sounds.m_chargeSource = m_gameplayManager.AddComponent<AudioSource>();
		l_sounds.m_chargeSource.clip = new AudioClip();
		// Six clips, each named "Track " plus its index plus one, from "Track 1" to "Track 6".
		l_sounds.m_musicTracks = new AudioClip[6];
		for (int l_i = 0; l_i < 6; l_i++)
		{
			l_sounds.m_musicTracks[l_i] = new AudioClip();
			l_sounds.m_musicTracks[l_i].name = "Track " + (l_i + 1);
		}
		l_sounds.m_pauseOnClip = new AudioClip();
		l_sounds.m_pauseOffClip = new AudioClip();
		m_gameplayManager.AddComponent<LevelControl>();
		
		// PadUIControl gets its own child of the root and is added last.
		Create("PadUIControl", m_root, Vector3.zero).AddComponent<PadUIControl>();
		
		// Activating the root switches on the whole hierarchy at once, with every reference above
		// already set.
		m_root.SetActive(true);
	}
}
