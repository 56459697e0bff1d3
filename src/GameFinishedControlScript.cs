/*
 * Shows the game-finished popup with its restart and menu buttons and handles their presses.
 * Restart fades the buttons out and starts the game again from level 1. After 0.6 seconds it hides
 * the popup and resets the background and text to full alpha for the next showing.
 */
using UnityEngine;
using System.Collections;

public class GameFinishedControlScript : MonoBehaviour 
{
	public GameObject m_infoPopup_bg;
	public GameObject m_infoPopup_text;
	public GameObject m_restartButton;
	public GameObject m_menuButton;
	
	bool m_restarting;
	bool m_firstFade;
	
	void Start () 
	{
		m_infoPopup_bg.SetActive(false);
		m_infoPopup_text.SetActive(false);
		
		//--
		
		m_restarting 				= false;
		
		m_firstFade 				= true;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	public void StartGameFinished()
	{
		m_infoPopup_bg.transform.parent.gameObject.SetActive(true);
		
		// Hides every child of the popup parent, so only the pieces re-enabled below are visible.
		foreach (Transform child in m_infoPopup_bg.transform.parent)
		{	
			child.gameObject.SetActive(false);
		}
		
		//--
		
		m_infoPopup_bg.SetActive(true);
		
		m_infoPopup_text.SetActive(true);

		//--
		
		m_restartButton.SetActive(true);
		
		m_menuButton.SetActive(true);
		
		//-- Fade
		
		if (m_firstFade)
		{
			// The first showing fades in from transparent. Later showings fade to opaque instead,
			// because restart left the buttons at alpha 0.
			iTween.FadeFrom(m_infoPopup_bg, 0, 0.5f);
			iTween.FadeFrom(m_infoPopup_text, 0, 0.5f);
			
			iTween.FadeFrom(m_restartButton, 0, 0.5f);
			
			iTween.FadeFrom(m_menuButton, 0, 0.5f);
			
			//--
			
			m_firstFade 		= false;
		}
		else
		{
			iTween.FadeTo(m_infoPopup_bg, 1, 0.5f);
			iTween.FadeTo(m_infoPopup_text, 1, 0.5f);
			
			iTween.FadeTo(m_restartButton, 1, 0.5f);
			
			iTween.FadeTo(m_menuButton, 1, 0.5f);
		}
	}
	
	//---- Menu Button After Game Finished
	
	public void MenuButtonAfterGameFinishedPressed()
	{		
		GameplaySubstatesManager.mInstance.SwitchGameplaySubstate(GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_SWITCH_TO_MAIN_MENU, false, false);
	}
	
	//---- Restart Button After Game Finished
	
	public void RestartButtonAfterGameFinishedPressed()
	{
		// Ignores presses until the delayed cleanup clears the flag, so only one restart runs at a
		// time.
		if (m_restarting)
		{
			return;
		}
		
		//--
		
		m_restarting 				= true;

		//-- Hide popup
		
		iTween.FadeTo(m_restartButton, 0, 0.5f);
		
		iTween.FadeTo(m_menuButton, 0, 0.5f);
		
		//--
		
		StartCoroutine(DeactivatePopupAfterDelay(0.6f));
		
		//--
		
		GameplayManagerScript.mInstance.SetCurrentLevel(1, true);
		
		GameplayManagerScript.mInstance.StartGame(false);
	}
	
	//-- Deactivate
	
	IEnumerator DeactivatePopupAfterDelay(float p_delay) 
	{
		// The 0.6-second wait outlasts the 0.5-second button fade before anything is deactivated.
		yield return new WaitForSeconds(p_delay);
		
		//--
		
		iTween.FadeTo(m_infoPopup_bg, 1, 0);
		
		iTween.FadeTo(m_infoPopup_text, 1, 0);		
		
		m_infoPopup_bg.SetActive(false);
		
		m_infoPopup_text.SetActive(false);
		
		//--
		
		m_infoPopup_bg.transform.parent.gameObject.SetActive(false);
		
		m_restartButton.SetActive(false);
		
		m_menuButton.SetActive(false);
		
		//--
		
		m_restarting 				= false;
	}
}
