/*
 * Holds the in-game substate in a static field, so GetCurrentGameplaySubstate works without an
 * instance, and the first instance to wake becomes mInstance. SwitchGameplaySubstate records the
 * new substate first, then runs its side effects. Entering main gameplay clears PadUIControl's
 * button list. The two popup substates start their popup and refresh that list. Leaving for the
 * menu stops play, restores the time scale and loads the menu scene.
 */
using UnityEngine;

/// <summary>
/// The in-game substate: main gameplay, all lives lost, game finished, or leaving for the main
/// menu, with the popups and button lists that go with each.
/// </summary>
public class GameplaySubstatesManager : MonoBehaviour
{
	public enum gameplaySubstatesEnum
	{
		GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY,
		GAMEPLAY_SUBSTATE_ALL_LIVES_LOST,
		GAMEPLAY_SUBSTATE_GAME_FINISHED,
		GAMEPLAY_SUBSTATE_SWITCH_TO_MAIN_MENU
	}
	
	public static GameplaySubstatesManager mInstance;
	
	public string m_mainMenuSceneName = "MainMenu";
	
	private static gameplaySubstatesEnum s_currentGameplaySubstate = gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY;
	
	void Awake()
	{
		if (mInstance == null)
		{
			mInstance = this;
		}
	}
	
	public static gameplaySubstatesEnum GetCurrentGameplaySubstate()
	{
		return s_currentGameplaySubstate;
	}
	
	public void StartGame()
	{
		// Levels above 60 end the game instead of starting a level; for example, current level 61
		// switches to game finished without calling InitNextLevel.
		if (GameplayManagerScript.mInstance.GetCurrentLevel() > 60)
		{
			SwitchGameplaySubstate(gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_GAME_FINISHED, false);
			return;
		}
		
		GameplayManagerScript.mInstance.InitNextLevel();
		GameplayManagerScript.mInstance.SetNewLevelLoaded(true);
		
		SwitchGameplaySubstate(gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY, false);
	}
	
	public void SwitchGameplaySubstate(gameplaySubstatesEnum p_substate, bool p_withTransition, bool p_force = false)
	{
		s_currentGameplaySubstate = p_substate;
		
		if (p_substate == gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY)
		{
			PadUIControl.CleanActiveButtonsList();
		}
		else if (p_substate == gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_ALL_LIVES_LOST)
		{
			FindObjectOfType<GameOverControlScript>().StartGameOver();
			PadUIControl.UpdateActiveButtonsList();
		}
		else if (p_substate == gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_GAME_FINISHED)
		{
			GameplayManagerScript.mInstance.StopGameplay();
			GameplayManagerScript.mInstance.ResetAfterGameFinished();
			FindObjectOfType<GameFinishedControlScript>().StartGameFinished();
			PadUIControl.UpdateActiveButtonsList();
		}
		else if (p_substate == gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_SWITCH_TO_MAIN_MENU)
		{
			GameplayManagerScript.mInstance.StopGameplay();
			// The time scale is set back to 1 before the load, so the menu scene starts at normal
			// speed whatever the scale was here.
			Time.timeScale = 1.0f;
			PadUIControl.s_isInGame = false;
			Application.LoadLevel(m_mainMenuSceneName);
		}
	}
}
