/*
 * Moves a bonus pickup toward the player each physics step, optionally pulls it toward the pad
 * when magnetic pickups are forced, and hands it to the parent's BonusControl when a pad touches
 * it. While the magnet acts, the rigidbody's z velocity is reset each step to the value captured
 * earlier, so only x and y are bent.
 */
using UnityEngine;

public class BonusPickableControl : MonoBehaviour 
{
	private int m_bonusType;
	private float m_beforeMagnetVelocityZ;
	
	public bool m_outOfRange;
	
	private float m_magneticForce 			= 250f;
	private float m_magneticForceRadius 	= 25f;
	private float m_minimalZDistance 		= 5f;
	
	private GameObject m_pad;

	void Start () 
	{
		m_outOfRange 	= false;
		
		m_pad 	= GameplayManagerScript.mInstance.m_padObject;
	}
	
	void FixedUpdate()
	{
		transform.Translate(0,0, -0.13f, Space.World);
	
		if (transform.position.z <= -10)
		{
			m_outOfRange 					= true;
		}
		
		// Zero means not captured yet, so this resamples every step until the rigidbody reports a
		// nonzero z velocity.
		if (m_beforeMagnetVelocityZ == 0)
		{
			m_beforeMagnetVelocityZ			= rigidbody.velocity.z;
		}
		
		if (GameplayManagerScript.mInstance.m_forceMagneticPickups)
		{
			if (Mathf.Abs(m_pad.transform.position.z - transform.position.z) < m_minimalZDistance * 10)
			{							
				float l_distance 			= Vector3.Distance(m_pad.transform.position, transform.position);
				// A negative force pulls toward the pad, harder when closer: at distance 5 it is
				// 250 * -(25 - 5) / 25 = -200.
				rigidbody.AddExplosionForce(m_magneticForce * -1 * (m_magneticForceRadius - l_distance) / m_magneticForceRadius, m_pad.transform.position, m_magneticForceRadius);
			}
			
			rigidbody.velocity 				= new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, m_beforeMagnetVelocityZ);
		}

	}
	
	void OnTriggerEnter(Collider p_collider) 
	{		
		if (p_collider.gameObject.tag.Contains("pad_"))
		{			
			transform.parent.gameObject.GetComponent<BonusControl>().BonusCatched(m_bonusType, gameObject);
			Destroy(gameObject);
		}
	}
	
	public void SetBonusType(int p_type)
	{
		m_bonusType 				= p_type;
	}
	
	public int GetBonusType()
	{
		return m_bonusType;
	}
}
