using UnityEngine;

/// <summary>
/// The tutorial of the first levels: steps 1 to 4, each with its hint, the current step saved.
/// </summary>
public class TutorialControlScript : MonoBehaviour
{
	public GameObject[] m_stepHints;
	
	private int m_currentTutorialStep = 1;
	private float m_padStartX = 0.0f;
	
	void Awake()
	{
		m_currentTutorialStep = PlayerPrefs.GetInt("m_currentTutorialStep", 1);
	}
	
	void Start()
	{
		m_padStartX = GameplayManagerScript.mInstance.m_padObject.transform.position.x;
	}
	
	public bool IsTutorialActive()
	{
		return m_currentTutorialStep <= 4;
	}
	
	public int GetCurrentTutorialStep()
	{
		return m_currentTutorialStep;
	}
	
	public void FinishTutorialStep(int p_step)
	{
		if (p_step == m_currentTutorialStep)
		{
			m_currentTutorialStep++;
			PlayerPrefs.SetInt("m_currentTutorialStep", m_currentTutorialStep);
		}
	}
	
	void Update()
	{
		// Step 1 asks the player to move the pad on the first level.
		if (m_currentTutorialStep == 1 && 
			GameplayManagerScript.mInstance.GetCurrentLevel() == 1 && 
			GameplayManagerScript.mInstance.m_padObject.transform.position.x != m_padStartX)
		{
			FinishTutorialStep(1);
		}
		
		for (int l_i = 0; l_i < m_stepHints.Length; l_i++)
		{
			m_stepHints[l_i].SetActive(IsTutorialActive() && l_i + 1 == m_currentTutorialStep);
		}
	}
}
