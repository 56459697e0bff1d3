/*
 * Keeps a camera target moving with a followed object while limiting its x position to plus or
 * minus m_maxSidePosition. Each Update adds the object's movement since the previous frame rather
 * than copying its position. s_ready reports whether at least one Update has run since Reset.
 */
using UnityEngine;

public class CameraTargetControl : MonoBehaviour 
{
	public GameObject m_objectToFollow;
	
	public float m_maxSidePosition;
	
	private Vector3 m_targetPrevPosition;
	private Vector3 m_transitionVector;
	private Vector3 m_newPosition;
	private Vector3 m_tempPosition;
	
	public static bool s_ready;
	
	void Start()
	{
		Reset();
	}
	
	public void Reset()
	{
		s_ready 					= false;
		
		m_transitionVector 			= Vector3.zero;
	
		transform.localPosition 	= m_objectToFollow.transform.localPosition;
		
		m_targetPrevPosition 		= m_objectToFollow.transform.position;
		
		m_newPosition 				= transform.position;
		
		// Reset centers the target on x, whatever the followed object's x is.
		m_newPosition.x 			= 0;
		
		transform.position 			= m_newPosition;
	}
	
	// Update is called once per frame
	void Update() 
	{
		m_transitionVector 			= m_objectToFollow.transform.position - m_targetPrevPosition;
		
		m_targetPrevPosition 		= m_objectToFollow.transform.position;
		
		m_newPosition 				= transform.position;
 		m_newPosition 				+= m_transitionVector;
		
		m_tempPosition 				= m_newPosition;
		
		// If the object itself is past an edge, the target is pinned to that edge: with
		// m_maxSidePosition 3 and object x 4, the target's x becomes 3.
		if (m_objectToFollow.transform.position.x < -m_maxSidePosition) 
		{
        	m_tempPosition.x 	= -m_maxSidePosition;
    	} 
		else if (m_objectToFollow.transform.position.x > m_maxSidePosition)
		{
        	m_tempPosition.x 	= m_maxSidePosition;
    	} 
		else if (m_tempPosition.x < -m_maxSidePosition)
		{
	        m_tempPosition.x 	= -m_maxSidePosition;
	    }
		else if (m_tempPosition.x > m_maxSidePosition)
		{
	        m_tempPosition.x 	= m_maxSidePosition;
	    }
		
		transform.position 			= m_tempPosition;
		
		s_ready 					= true;
	}
}
