/*
 * Moves an on-screen cursor image from joystick input and keeps it within the tk2d camera's native
 * resolution. Each physics step adds the axis values, scaled by m_joySensitivity, to an
 * accumulated position.
 */
using UnityEngine;

public class CustomCursor : MonoBehaviour 
{
	public GameObject m_customCursorImage;
	
	float m_offsetX;
	float m_offsetY;
	
	float m_posXFinal;
	float m_posYFinal;
	
	/// <summary>
	/// Units moved per physics step at full axis deflection.
	/// </summary>
	float m_joySensitivity 									= 25;
	float m_mouseSensitivity 								= 25;
	
	tk2dCamera m_tk2dCamera;
	float m_tk2dCameraNativeResolutionX;
	float m_tk2dCameraNativeResolutionY;
	
	float m_joyX;
	float m_joyY;
	
	float m_mouseX;
	float m_mouseY;
	
	void Start () 
	{
		m_tk2dCamera 					= FindObjectOfType<tk2dCamera>();
		m_tk2dCameraNativeResolutionX 	= m_tk2dCamera.nativeResolutionWidth;
		m_tk2dCameraNativeResolutionY 	= m_tk2dCamera.nativeResolutionHeight;
		
		//--
		
		m_joyX = 0;
		m_joyY = 0;
	
		//-- 
	
		m_mouseX 	= 0;
	}
	
	void FixedUpdate()
	{
		//-----------------------------------------------------------------------------------------
		
		m_joyX += Input.GetAxis("Joy X") * m_joySensitivity;
		m_joyY += Input.GetAxis("Joy Y") * m_joySensitivity;
		
		// The bounds are centered on the origin: for a native width of 960, x stays between -480
		// and 480.
		m_joyX = Mathf.Clamp(m_joyX, ((-m_tk2dCameraNativeResolutionX)/2), ((m_tk2dCameraNativeResolutionX)/2));
		m_joyY = Mathf.Clamp(m_joyY, ((-m_tk2dCameraNativeResolutionY)/2), ((m_tk2dCameraNativeResolutionY)/2));
		
		m_customCursorImage.transform.position 	= new Vector3(m_joyX, m_joyY, 0);
	}
}
