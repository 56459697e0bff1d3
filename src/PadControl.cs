/*
 * Moves the pad along world x, clamped to the range -m_maxX to m_maxX; for example, at x 7.5,
 * TranslatePad(1) stops at 8. Reset returns the pad to its Awake position.
 */
using UnityEngine;

public class PadControl : MonoBehaviour
{
	public float m_maxX = 8.0f;
	
	private Vector3 m_startPosition;
	
	void Awake()
	{
		m_startPosition = transform.position;
	}
	
	public void TranslatePad(float p_amount)
	{
		Vector3 l_position = transform.position;
		l_position.x = Mathf.Clamp(l_position.x + p_amount, -m_maxX, m_maxX);
		transform.position = l_position;
	}
	
	public void Reset()
	{
		transform.position = m_startPosition;
	}
}
