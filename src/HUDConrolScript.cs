/*
 * Writes score, lives and multiplier to the HUD texts, scales the multiplier bar, toggles the
 * pause menu and runs the timed magnet. The magnet starts only in running, unpaused main gameplay
 * with a kicked ball in play. It then sets BallControl's shared magnetic flag and plays the charge
 * sound, and Update ends it through Reset after m_magnetDuration seconds of Time.time.
 */
using UnityEngine;

/// <summary>
/// The in-game HUD: score, lives and multiplier texts, the multiplier bar, the pause menu and the
/// magnet.
/// </summary>
public class HUDConrolScript : MonoBehaviour
{
	public GUIText m_scoreText;
	public GUIText m_livesText;
	public GUIText m_multiplerText;
	public GameObject m_multiplerBar;
	public GameObject m_pauseMenu;
	
	public float m_magnetDuration = 3.0f;
	
	private bool m_magnetRunning = false;
	private float m_magnetStartTime = 0.0f;
	
	public void UpdateScoreOnHUD(string p_text)
	{
		m_scoreText.text = p_text;
	}
	
	public void UpdateLivesOnHUD()
	{
		// Reads the count from the gameplay manager rather than taking it as an argument.
		m_livesText.text = GameplayManagerScript.mInstance.m_lives.ToString();
	}
	
	/// <summary>
	/// A null text leaves the label unchanged. p_fill becomes the bar's x scale outright, so 0.5
	/// sets it to exactly 0.5 rather than changing it relative to its current scale.
	/// </summary>
	public void UpdateMultiplerOnHUD(string p_text, float p_fill)
	{
		if (p_text != null)
		{
			m_multiplerText.text = p_text;
		}
		
		Vector3 l_scale = m_multiplerBar.transform.localScale;
		l_scale.x = p_fill;
		m_multiplerBar.transform.localScale = l_scale;
	}
	
	public void PauseButtonPressed()
	{
		// The menu is shown while PauseGame runs, so it finds its buttons to list or to reset.
		if (GameplayManagerScript.mInstance.IsPaused())
		{
			GameplayManagerScript.mInstance.PauseGame();
			m_pauseMenu.SetActive(false);
		}
		else if (GameplaySubstatesManager.GetCurrentGameplaySubstate() == GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY)
		{
			m_pauseMenu.SetActive(true);
			GameplayManagerScript.mInstance.PauseGame();
		}
	}
	
	public void MagnetButtonPressed()
	{
		if (m_magnetRunning || 
			GameplaySubstatesManager.GetCurrentGameplaySubstate() != GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY || 
			GameplayManagerScript.mInstance.IsGameplayStopped() || 
			GameplayManagerScript.mInstance.IsPaused() || 
			!BallControl.IsAnyBallStarter())
		{
			return;
		}
		
		m_magnetRunning = true;
		m_magnetStartTime = Time.time;
		
		BallControl.SetMagnetic(true);
		GameplayManagerScript.mInstance.MagnetActivated();
		GameplayManagerScript.mInstance.GetComponent<SoundsManager>().PlayChargeSound();
	}
	
	void Update()
	{
		if (m_magnetRunning && Time.time - m_magnetStartTime >= m_magnetDuration)
		{
			Reset();
		}
	}
	
	/// <summary>
	/// Does nothing unless a magnet is running, so BallControl.Reset can call it on every ball
	/// reset.
	/// </summary>
	public void Reset()
	{
		if (m_magnetRunning)
		{
			m_magnetRunning = false;
			
			BallControl.SetMagnetic(false);
			GameplayManagerScript.mInstance.GetComponent<SoundsManager>().StopChargeSound();
		}
	}
}
