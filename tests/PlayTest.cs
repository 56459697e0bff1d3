/*
 * Shared base for the play tests. The constructor clears the engine loop and PlayerPrefs, seeds
 * Random with 7 and sets a 1024 by 768 screen, so every test starts from the same state. The
 * helpers build the scene, step frames with held inputs, and reach the manager, HUD and substate.
 * Tests run one at a time because this state is static.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and empty PlayerPrefs, then builds the start's scene.
/// </summary>
public abstract class PlayTest
{
	protected SceneBuilder m_scene;
	
	protected PlayTest()
	{
		PlayerLoop.Clear();
		PlayerPrefs.DeleteAll();
		Random.InitState(7);
		Screen.SetResolution(1024, 768, true);
	}
	
	protected void Build(bool p_tutorialDone = true)
	{
		if (p_tutorialDone)
		{
			// Saving step 5 marks the tutorial as finished.
			PlayerPrefs.SetInt("m_currentTutorialStep", 5);
		}
		m_scene = SceneBuilder.Build();
	}
	
	protected static void Frames(int p_count, params string[] p_inputs)
	{
		for (int l_i = 0; l_i < p_count; l_i++)
		{
			// Each frame releases the previous inputs before holding this call's ones, and the
			// final release keeps nothing held into later calls.
			Input.Release();
			foreach (string l_input in p_inputs)
			{
				Program.Hold(l_input);
			}
			PlayerLoop.RunFrame();
		}
		Input.Release();
	}
	
	/// <summary>Waits out the level start block, then fires.</summary>
	protected static void Launch()
	{
		Frames(70);
		Frames(1, "Fire1 mouse");
	}
	
	protected void HitAllBlocks()
	{
		foreach (BlockControl l_block in m_scene.m_layout.GetComponentsInChildren<BlockControl>())
		{
			l_block.BlockHitted(false, null, 0.0f, Vector3.zero);
		}
	}
	
	protected void LoseBall()
	{
		// One frame is enough for the loss to register, as LostBallCostsALifeAndRespawnsOnThePad
		// asserts right after it.
		m_scene.m_ball.transform.position = new Vector3(0, 0.5f, -11);
		Frames(1);
	}
	
	protected static bool Unlocked(string p_achievement)
	{
		bool l_achieved;
		Steamworks.SteamUserStats.GetAchievement(p_achievement, out l_achieved);
		return l_achieved;
	}
	
	protected static GameplayManagerScript Manager
	{
		get { return GameplayManagerScript.mInstance; }
	}
	
	protected HUDConrolScript Hud
	{
		get { return m_scene.m_hud.GetComponent<HUDConrolScript>(); }
	}
	
	protected static GameplaySubstatesManager.gameplaySubstatesEnum Substate
	{
		get { return GameplaySubstatesManager.GetCurrentGameplaySubstate(); }
	}
}
