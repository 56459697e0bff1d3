/*
 * Places the camera group for the current screen orientation and can glide it in at a level start.
 * Awake publishes the four inspector values into CameraSetup's static fields, and every later read
 * goes through those statics. The landscape values are used only when width exceeds height, so a
 * square screen gets the portrait values.
 */
using UnityEngine;

/// <summary>
/// The camera group's place for each screen orientation, and its move in at each level start.
/// </summary>
public class GlobalCameraGroupMovement : MonoBehaviour
{
	public Vector3 m_positionLandscape;
	public Vector3 m_rotationLandscape;
	public Vector3 m_positionPortrait;
	public Vector3 m_rotationPortrait;
	
	public Vector3 m_levelStartOffset = new Vector3(0.0f, 10.0f, -10.0f);
	
	private bool m_moving = false;
	private float m_moveTime = 0.0f;
	private float m_moveElapsed = 0.0f;
	
	void Awake()
	{
		CameraSetup.s_globalCameraGroupPosition_rotationHorizontal = m_positionLandscape;
		CameraSetup.s_globalCameraGroupRotation_rotationHorizontal = m_rotationLandscape;
		CameraSetup.s_globalCameraGroupPosition_rotationVertical = m_positionPortrait;
		CameraSetup.s_globalCameraGroupRotation_rotationVertical = m_rotationPortrait;
	}
	
	private Vector3 GetPosition()
	{
		if (Screen.width > Screen.height)
		{
			return CameraSetup.s_globalCameraGroupPosition_rotationHorizontal;
		}
		return CameraSetup.s_globalCameraGroupPosition_rotationVertical;
	}
	
	public void RepositionCamera()
	{
		m_moving = false;
		
		transform.position = GetPosition();
		
		if (Screen.width > Screen.height)
		{
			transform.eulerAngles = CameraSetup.s_globalCameraGroupRotation_rotationHorizontal;
		}
		else
		{
			transform.eulerAngles = CameraSetup.s_globalCameraGroupRotation_rotationVertical;
		}
	}
	
	/// <summary>
	/// The group snaps to its orientation pose, then jumps by m_levelStartOffset, and Update lerps
	/// it back over p_time seconds. With p_time 2, after 1 second a landscape group is at (0, 25,
	/// -27). Only the position moves; the rotation stays as RepositionCamera set it.
	/// </summary>
	public void InitLevelStartMove(float p_time)
	{
		RepositionCamera();
		
		m_moving = true;
		m_moveTime = p_time;
		m_moveElapsed = 0.0f;
		
		transform.position = GetPosition() + m_levelStartOffset;
	}
	
	void Update()
	{
		if (m_moving)
		{
			m_moveElapsed += Time.deltaTime;
			
			transform.position = Vector3.Lerp(GetPosition() + m_levelStartOffset, GetPosition(), m_moveElapsed / m_moveTime);
			
			// Lerp clamps its factor at 1, so the final frame lands exactly on the target even
			// when the elapsed time overshoots.
			if (m_moveElapsed >= m_moveTime)
			{
				m_moving = false;
			}
		}
	}
}
