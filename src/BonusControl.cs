/*
 * Records which bonus types are active and manages the pickup objects kept as its children. A
 * catch adds the type only once and reports to the gameplay manager every time. Losing a life
 * clears the bonuses, while a full Reset also destroys every pickup, and Update destroys pickups
 * flagged as out of range.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the active bonuses and the falling pickups, which are its children.
/// </summary>
public class BonusControl : MonoBehaviour
{
	public const int BONUS_TYPE_STICKY_PAD = 0;
	
	private List<int> m_activeBonuses = new List<int>();
	
	public void BonusCatched(int p_type, GameObject p_pickup)
	{
		if (!m_activeBonuses.Contains(p_type))
		{
			m_activeBonuses.Add(p_type);
		}
		
		GameplayManagerScript.mInstance.BonusActivated();
	}
	
	public bool GetBonusActive(int p_type)
	{
		return m_activeBonuses.Contains(p_type);
	}
	
	public void ResetOnLiveLose()
	{
		m_activeBonuses.Clear();
	}
	
	public void Reset()
	{
		ResetOnLiveLose();
		
		foreach (BonusPickableControl l_pickup in GetComponentsInChildren<BonusPickableControl>())
		{
			Destroy(l_pickup.gameObject);
		}
	}
	
	void Update()
	{
		foreach (BonusPickableControl l_pickup in GetComponentsInChildren<BonusPickableControl>())
		{
			if (l_pickup.m_outOfRange)
			{
				Destroy(l_pickup.gameObject);
			}
		}
	}
}
