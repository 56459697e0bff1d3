using UnityEngine;

/// <summary>
/// Starts the DefaultActions on its object and children after a delay, when its trigger block is
/// destroyed, or when its trigger switch is switched.
/// </summary>
public class ScriptedActionController : MonoBehaviour
{
	public float m_startDelay = -1.0f;
	public float m_actionDuration = -1.0f;
	
	public GameObject m_triggerBlock;
	public GameObject m_triggerSwitch;
	
	private bool m_timerRunning = false;
	private float m_timer = 0.0f;
	
	private bool m_actionsRunning = false;
	private float m_actionTimer = 0.0f;
	
	public void ResetTimer()
	{
		m_timer = 0.0f;
		m_timerRunning = (m_startDelay >= 0.0f);
	}
	
	void Update()
	{
		if (m_timerRunning)
		{
			m_timer += Time.deltaTime;
			
			if (m_timer >= m_startDelay)
			{
				m_timerRunning = false;
				StartActions();
			}
		}
		
		if (m_actionsRunning && m_actionDuration >= 0.0f)
		{
			m_actionTimer += Time.deltaTime;
			
			if (m_actionTimer >= m_actionDuration)
			{
				FinishActions();
			}
		}
	}
	
	public void BlockDestroyed(GameObject p_go)
	{
		if (m_triggerBlock != null && p_go == m_triggerBlock)
		{
			StartActions();
		}
	}
	
	public void SwitchSwitched(GameObject p_go)
	{
		if (m_triggerSwitch != null && p_go == m_triggerSwitch)
		{
			if (m_actionsRunning)
			{
				FinishActions();
			}
			else
			{
				StartActions();
			}
		}
	}
	
	public void Reset()
	{
		m_timerRunning = false;
		FinishActions();
	}
	
	private void StartActions()
	{
		m_actionsRunning = true;
		m_actionTimer = 0.0f;
		
		foreach (DefaultAction l_action in GetComponentsInChildren<DefaultAction>())
		{
			l_action.InitAction();
		}
	}
	
	private void FinishActions()
	{
		m_actionsRunning = false;
		
		foreach (DefaultAction l_action in GetComponentsInChildren<DefaultAction>())
		{
			l_action.FinishAction();
		}
	}
}
