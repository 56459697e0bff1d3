/*
 * Shows the game-over popup and handles its continue and menu buttons, choosing campaign or
 * single-game text through IsCampaing. Continue fades the buttons out, resumes the campaign when
 * one is running, and restarts play with StartGame(true). After 0.6 seconds it hides the popup and
 * restores full alpha on the background and on the chosen text.
 */
using UnityEngine;
using System.Collections;

public class GameOverControlScript : MonoBehaviour 
{
	public GameObject m_infoPopup_bg;
	public GameObject m_infoPopup_text;
	public GameObject m_infoPopup_text_singleGame;
	public GameObject m_continueButton;
	public GameObject m_menuButton;
	
	bool m_restarting;
	bool m_firstFade;
	
	void Start () 
	{
		
		m_infoPopup_bg.SetActive(false);
		m_infoPopup_text.SetActive(false);
		m_infoPopup_text_singleGame.SetActive(false);
		
		//--
		
		m_restarting 				= false;
		
		m_firstFade 				= true;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	public void StartGameOver()
	{
		m_infoPopup_bg.transform.parent.gameObject.SetActive(true);
		
		// Hides every child of the popup parent, so only the pieces re-enabled below are visible.
		foreach (Transform child in m_infoPopup_bg.transform.parent)
		{	
			child.gameObject.SetActive(false);
		}
		
		//--
		
		m_infoPopup_bg.SetActive(true);
		
		if (GameplayManagerScript.mInstance.IsCampaing())
		{
			m_infoPopup_text.SetActive(true);
		}
		else
		{
			m_infoPopup_text_singleGame.SetActive(true);
		}

		//--
		
		m_continueButton.SetActive(true);
		
		m_menuButton.SetActive(true);
		
		//-- Fade
		
		if (m_firstFade)
		{
			// Only the first showing fades in from transparent. Later showings fade back to
			// opaque, because continue left the buttons at alpha 0.
			iTween.FadeFrom(m_infoPopup_bg, 0, 0.5f);
			if (GameplayManagerScript.mInstance.IsCampaing())
			{
				iTween.FadeFrom(m_infoPopup_text, 0, 0.5f);
			}
			else
			{
				iTween.FadeFrom(m_infoPopup_text_singleGame, 0, 0.5f);
			}
			
			iTween.FadeFrom(m_continueButton, 0, 0.5f);
			
			iTween.FadeFrom(m_menuButton, 0, 0.5f);
			
			//--
			
			m_firstFade 		= false;
		}
		else
		{
			iTween.FadeTo(m_infoPopup_bg, 1, 0.5f);
			if (GameplayManagerScript.mInstance.IsCampaing())
			{	
				iTween.FadeTo(m_infoPopup_text, 1, 0.5f);
			}
			else
			{
				iTween.FadeTo(m_infoPopup_text_singleGame, 1, 0.5f);	
			}
			
			iTween.FadeTo(m_continueButton, 1, 0.5f);
			
			iTween.FadeTo(m_menuButton, 1, 0.5f);
		}
	}
	
	//---- Menu Button After Game Over
	
	public void MenuButtonAfterGameOverPressed()
	{
		GameplaySubstatesManager.mInstance.SwitchGameplaySubstate(GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_SWITCH_TO_MAIN_MENU, false, false);
	}
	
	//---- Continue Button After Game Over
	
	public void ContinueButtonAfterGameOverPressed()
	{
		// Repeated presses are ignored until the delayed cleanup resets the flag.
		if (m_restarting)
		{
			return;
		}
		
		//--
		
		m_restarting 				= true;

		//-- Hide popup
		
		iTween.FadeTo(m_continueButton, 0, 0.5f);
		
		iTween.FadeTo(m_menuButton, 0, 0.5f);
		
		//--
		
		StartCoroutine(DeactivatePopupAfterDelay(0.6f));
		
		//-- Compaigin
		
		if (GameplayManagerScript.mInstance.IsCampaing())
		{
			// Campaign progress is resumed first; single games go straight to StartGame(true).
			GameplayManagerScript.mInstance.ContinueCompaing();
		}
		
		//-- Continue
		
		GameplayManagerScript.mInstance.StartGame(true);
	}
	
	//-- Deactivate
	
	IEnumerator DeactivatePopupAfterDelay(float p_delay) 
	{
		// Waits past the 0.5-second button fade before deactivating anything.
		yield return new WaitForSeconds(p_delay);
		
		//--
		
		iTween.FadeTo(m_infoPopup_bg, 1, 0);
		
		
		m_infoPopup_bg.SetActive(false);
		
		// The mode is queried again after the delay, and only the text that matches the current
		// answer is reset and hidden, so the mode must stay the same during those 0.6 seconds.
		if (GameplayManagerScript.mInstance.IsCampaing())
		{
			iTween.FadeTo(m_infoPopup_text, 1, 0);	
			
			m_infoPopup_text.SetActive(false);
		}
		else
		{
			iTween.FadeTo(m_infoPopup_text_singleGame, 1, 0);	
			
			m_infoPopup_text_singleGame.SetActive(false);
		}
		
		//--
		
		m_infoPopup_bg.transform.parent.gameObject.SetActive(false);
		
		m_continueButton.SetActive(false);
		
		m_menuButton.SetActive(false);
		
		//--
		
		m_restarting 				= false;
	}
}
