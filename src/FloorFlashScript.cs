/*
 * Flashes a floor by tweening its material alpha with LeanTween when a ball or block enters its
 * trigger. The renderer is shown only while alpha is above 0.02. On higher quality settings,
 * blocks that stay in the trigger occasionally set off a slower flash.
 */
using UnityEngine;

public class FloorFlashScript : MonoBehaviour 
{
	/// <summary>
	/// This is on a 0 to 255 scale, so each hit adds 50 / 255, about 0.196, to alpha, capped at 1.
	/// </summary>
	float m_targetAlpha 					= 50f;
	
	bool m_rendererEnabled 					= false;
	
	void Start()
	{
		m_rendererEnabled 					= false;
		
		gameObject.renderer.enabled			= false;
	}
	
	void Update()
	{			
		if (m_rendererEnabled)
		{
			if (gameObject.renderer.material.color.a <= 0.02f)
			{
				//-
				
				m_rendererEnabled 			= false;
				
				gameObject.renderer.enabled = false;
			}
		}
		else
		{
			if (gameObject.renderer.material.color.a > 0.02f)
			{
				//-
				
				m_rendererEnabled 			= true;
				
				gameObject.renderer.enabled = true;
			}
		}
	}
	
	int m_collidingWithBlockCounter 		= 0;
	
	void OnTriggerEnter(Collider collider) 
	{
		float l_targetTime 					= 2f;
		
		if (collider.gameObject.tag.Contains("ball"))
		{
			float l_prevAlpha 				= gameObject.renderer.material.color.a;
			
			float l_newValue 				= (m_targetAlpha / 255) + gameObject.renderer.material.color.a;
			
			if (l_newValue > 1)
			{
				l_newValue 					= 1;
			}
			
			// Running tweens are cancelled first so an earlier fade-out cannot overlap the new
			// flash, which rises over 0.2 seconds and then fades to 0 over two seconds after a
			// 0.25-second delay.
			LeanTween.cancel(gameObject);
			
			LeanTween.alpha(gameObject, l_newValue, 0.2f);
			
			LeanTween.alpha(gameObject, 0, l_targetTime).setDelay(0.25f);
		}
		
		if (collider.gameObject.tag.Contains("Block"))
		{			
			//-
			
			float l_newValue 				= (m_targetAlpha / 255) + gameObject.renderer.material.color.a;
			
			if (l_newValue > 1)
			{
				l_newValue = 1;
			}
			
			LeanTween.cancel(gameObject);
			
			LeanTween.alpha(gameObject, l_newValue, 0.2f);
			
			LeanTween.alpha(gameObject, 0, l_targetTime).setDelay(0.25f);
		}
	}
	
	int m_triggerStayCounter = 0;
	
	void OnTriggerStay(Collider collider) 
	{
		if (ApplicationInitialSetup.s_qualitySettings > 2)
		{
			m_triggerStayCounter++;
			
			// The counter is shared by every staying collider. Every 100th call gets a one-in-six
			// roll, because the integer Random.Range excludes 6.
			if (m_triggerStayCounter % 100 == 0)
			{
				if (Random.Range(0, 6) == 0)
				{				
					if (collider.gameObject.tag.Contains("Block"))
					{
							if (gameObject.renderer.material.color.a == 0)
							{
								float l_newValue 			= (m_targetAlpha / 255) + gameObject.renderer.material.color.a;
								
								if (l_newValue > 1)
								{
									l_newValue 					= 1;
								}
								
								LeanTween.cancel(gameObject);
								
								LeanTween.alpha(gameObject, l_newValue, 1.5f);
								
								LeanTween.alpha(gameObject, 0, 3f).setDelay(1.55f);
							}
					}
				}
			}
		}
	}
}
