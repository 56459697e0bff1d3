/*
 * Remembers its world position at Awake; Reset puts the object back there and stops its rigidbody
 * when it has one.
 */
using UnityEngine;

public class BouncyWallScript : MonoBehaviour
{
	private Vector3 m_startPosition;
	
	void Awake()
	{
		m_startPosition = transform.position;
	}
	
	public void Reset()
	{
		transform.position = m_startPosition;
		
		if (rigidbody != null)
		{
			rigidbody.velocity = Vector3.zero;
		}
	}
}
