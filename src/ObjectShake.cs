/*
 * Records the local position at Awake and puts the object back there on Reset.
 */
using UnityEngine;

public class ObjectShake : MonoBehaviour
{
	private Vector3 m_startLocalPosition;
	
	void Awake()
	{
		m_startLocalPosition = transform.localPosition;
	}
	
	public void Reset()
	{
		transform.localPosition = m_startLocalPosition;
	}
}
