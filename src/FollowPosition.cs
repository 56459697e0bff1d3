/*
 * Copies the position of another transform onto this object every frame, on the axes selected by
 * followX, followY and followZ, once SetEnabled(true) has been called. Start turns following off,
 * so enabling it before Start runs has no lasting effect.
 */
using UnityEngine;

public class FollowPosition : MonoBehaviour 
{
	public bool followX 				= true;
	public bool followY 				= true;
	/// <summary>
	/// Off by default, unlike x and y.
	/// </summary>
	public bool followZ;
	
	public Transform m_transformToFollow;
	
	private Vector3 m_initialPostion;
	private Vector3 m_transformToFollowInitialPostion;
	
	private bool m_enabled 				= false;
	
	void Start()
	{
		m_enabled 						= false;
	}
	
	void Update()
	{
		if (m_enabled)
		{				
			// Skips the write when every selected axis already matches the target.
			if ((followX == true 	&& transform.position.x != m_transformToFollow.position.x) ||
			 	(followY == true 	&& transform.position.y != m_transformToFollow.position.y) ||
			 	(followZ == true 	&& transform.position.z != m_transformToFollow.position.z))
			{
				// Each branch writes the selected axes and keeps the current values on the rest;
				// with no axis selected, nothing is written.
				if (followX == true && followY == true && followZ == true)
				{
					transform.position 	= m_transformToFollow.position;
				}
				else if (followX == true && followY == true)
				{
					transform.position 	= new Vector3(m_transformToFollow.position.x, m_transformToFollow.position.y, transform.position.z);
				}
				else if (followX == true && followZ == true)
				{
					transform.position 	= new Vector3(m_transformToFollow.position.x, transform.position.y, m_transformToFollow.position.z);
				}
				else if (followY == true && followZ == true)
				{
					transform.position 	= new Vector3(transform.position.x, m_transformToFollow.position.y, m_transformToFollow.position.z);
				}
				else if (followX == true)
				{
					transform.position 	= new Vector3(m_transformToFollow.position.x, transform.position.y, transform.position.z);
				}
				else if (followY == true)
				{
					transform.position 	= new Vector3(transform.position.x, m_transformToFollow.position.y, transform.position.z);
				}
				else if (followZ == true)
				{
					transform.position 	= new Vector3(transform.position.x, transform.position.y, m_transformToFollow.position.z);
				}
			}
		}
	}

	public void SetEnabled(bool p_enabled)
	{
		m_enabled 						= p_enabled;
	}
}
