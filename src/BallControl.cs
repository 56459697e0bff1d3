/*
 * Moves each ball and keeps a static pool of all balls so the game can count, find and clear them.
 * A ball rides on the pad until AddKickOutForce launches it. FixedUpdate then holds it at m_speed
 * on the board plane, or bends it toward the pad while the shared magnetic flag is on, and
 * deactivates it past m_nearEdgeZ, calling LiveLost once no ball is left active.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A ball: rests on the pad until kicked, then moves at a constant speed, is pulled toward the pad
/// while magnetic, and is lost past the near edge of the board.
/// </summary>
public class BallControl : MonoBehaviour
{
	/// <summary>
	/// Filled by each ball's Awake, which also prunes destroyed entries; the null checks below skip
	/// any that remain.
	/// </summary>
	public static List<GameObject> s_ballsPool = new List<GameObject>();
	
	private static bool s_magnetic = false;
	
	public float m_speed = 15.0f;
	public float m_magnetPull = 40.0f;
	public float m_nearEdgeZ = -10.0f;
	public Vector3 m_padOffset = new Vector3(0.0f, 0.0f, 1.0f);
	
	public bool m_stickyPadCatchedBall = false;
	
	private bool m_kicked = false;
	private Vector3 m_currentPadOffset;
	
	void Awake()
	{
		s_ballsPool.RemoveAll(l_ball => l_ball == null);
		s_ballsPool.Add(gameObject);
		
		m_currentPadOffset = m_padOffset;
	}
	
	/// <summary>
	/// True only if some ball is both active and kicked, so a ball still resting on the pad does
	/// not count.
	/// </summary>
	public static bool IsAnyBallStarter()
	{
		foreach (GameObject l_ball in s_ballsPool)
		{
			if (l_ball != null && l_ball.GetComponent<BallControl>().IsBallActive() && l_ball.GetComponent<BallControl>().m_kicked)
			{
				return true;
			}
		}
		return false;
	}
	
	public static int GetActiveBallsCount()
	{
		int l_count = 0;
		
		foreach (GameObject l_ball in s_ballsPool)
		{
			if (l_ball != null && l_ball.GetComponent<BallControl>().IsBallActive())
			{
				l_count++;
			}
		}
		return l_count;
	}
	
	public static GameObject GetFirstActiveBall()
	{
		foreach (GameObject l_ball in s_ballsPool)
		{
			if (l_ball != null && l_ball.GetComponent<BallControl>().IsBallActive())
			{
				return l_ball;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Keeps the first active ball in pool order and deactivates every other ball.
	/// </summary>
	public static void LevelFinished()
	{
		GameObject l_first = GetFirstActiveBall();
		
		foreach (GameObject l_ball in s_ballsPool)
		{
			if (l_ball != null && l_ball != l_first)
			{
				l_ball.SetActive(false);
			}
		}
	}
	
	public static void SetMagnetic(bool p_magnetic)
	{
		s_magnetic = p_magnetic;
	}
	
	public bool IsBallActive()
	{
		return gameObject.activeSelf;
	}
	
	public void Reset(bool p_fullReset)
	{
		gameObject.SetActive(true);
		
		m_kicked = false;
		m_stickyPadCatchedBall = false;
		m_currentPadOffset = m_padOffset;
		
		rigidbody.velocity = Vector3.zero;
		FollowPad();
		// Also ends a running magnet, because HUDConrolScript.Reset clears the magnetic flag.
		GameplayManagerScript.mInstance.mHUDControl.GetComponent<HUDConrolScript>().Reset();
	}
	
	public void AddKickOutForce()
	{
		m_kicked = true;
		m_stickyPadCatchedBall = false;
		
		// Random.Range with ints excludes its maximum, so x runs from -0.30 to 0.30 in steps of
		// 0.01 against z of 1, and the result is scaled to m_speed. For example, x 0.3 gives a
		// length of about 1.044 and a velocity of about (4.31, 0, 14.37).
		rigidbody.velocity = new Vector3(Random.Range(-30, 31) / 100.0f, 0.0f, 1.0f).normalized * m_speed;
	}
	
	private void FollowPad()
	{
		transform.position = GameplayManagerScript.mInstance.m_padObject.transform.position + m_currentPadOffset;
	}
	
	void FixedUpdate()
	{
		if (!m_kicked || m_stickyPadCatchedBall)
		{
			rigidbody.velocity = Vector3.zero;
			return;
		}
		
		Vector3 l_velocity = rigidbody.velocity;
		
		if (s_magnetic)
		{
			// The pull adds m_magnetPull * Time.deltaTime toward the pad each step without
			// renormalizing, so the ball's speed can change while magnetic.
			l_velocity = l_velocity + (GameplayManagerScript.mInstance.m_padObject.transform.position - transform.position).normalized * m_magnetPull * Time.deltaTime;
		}
		else
		{
			l_velocity = l_velocity.normalized * m_speed;
		}
		
		l_velocity.y = 0.0f;
		rigidbody.velocity = l_velocity;
		
		if (transform.position.z < m_nearEdgeZ)
		{
			gameObject.SetActive(false);
			
			// Counted after this ball is deactivated, so only the other balls are seen.
			if (GetActiveBallsCount() == 0)
			{
				GameplayManagerScript.mInstance.LiveLost();
			}
		}
	}
	
	void LateUpdate()
	{
		if (!m_kicked || m_stickyPadCatchedBall)
		{
			FollowPad();
		}
	}
	
	void OnCollisionEnter(Collision p_collision)
	{
		if (p_collision.gameObject.tag.Contains("pad_"))
		{
			GameplayManagerScript.mInstance.BallBouncedWithPad();
			
			if (GameplayManagerScript.mInstance.GetComponent<BonusControl>().GetBonusActive(BonusControl.BONUS_TYPE_STICKY_PAD))
			{
				m_stickyPadCatchedBall = true;
				// Stores where the ball touched relative to the pad, so LateUpdate carries it
				// there instead of at the default offset.
				m_currentPadOffset = transform.position - GameplayManagerScript.mInstance.m_padObject.transform.position;
			}
		}
	}
}
