/*
 * Pushes nearby rigidbodies away from this object while enabled: InitAction turns the push on,
 * FinishAction turns it off, and FixedUpdate reads that flag each physics step.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class FanScript : DefaultAction
{
	public bool m_isEnabled = false;
	
	public bool m_affectBall = true;
	public bool m_affectBlock = true;
	
	public float m_fanRadius = 10;
	public float m_fanForce = 500;
	
	// Use this for initialization
	void Start () 
	{

	}
	
	// The push is a continuous force, so it is applied once per physics step.
	void FixedUpdate () 
	{	
		if (m_isEnabled)
		{
			Collider[] t_colliders = Physics.OverlapSphere(transform.position, m_fanRadius);
			foreach (Collider t_collider in t_colliders)
			{
				// OverlapSphere can return this object's own collider, so it is skipped.
				if (t_collider.gameObject != gameObject)
				{
					// Blocks need only m_affectBlock; balls also need a started ball. Tag checks
					// are case-sensitive substring matches.
					if ((m_affectBlock && t_collider.gameObject.tag.Contains("Block")) || (m_affectBall && t_collider.gameObject.tag.Contains("ball") && BallControl.IsAnyBallStarter()))
					{
						if (t_collider.rigidbody != null)
						{
							t_collider.rigidbody.AddExplosionForce(m_fanForce, transform.position, m_fanRadius);	
						}
					}
				}
			}
		}
	}
	
	public override void InitAction()
	{	
		SetEnabled(true);
	}
	
	public override void FinishAction()
	{
		SetEnabled(false);
	}
	
	public void SetEnabled(bool p_enabled)
	{
		m_isEnabled = p_enabled;
	}
}
