using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A block on the board: hit by balls, bullets and strikes until its hits run out, then it scores
/// and is deactivated. Concrete blocks take no damage.
/// </summary>
public class BlockControl : MonoBehaviour
{
	public enum blockTypesEnum
	{
		BLOCK_TYPE_NORMAL,
		BLOCK_TYPE_CONCRETE
	}
	
	public blockTypesEnum m_blockType = blockTypesEnum.BLOCK_TYPE_NORMAL;
	
	public int m_hitsToDestroy = 1;
	public float m_points = 1.0f;
	
	private static List<BlockControl> s_blocks = new List<BlockControl>();
	
	private int m_hitsLeft;
	private Vector3 m_startPosition;
	
	void Awake()
	{
		s_blocks.Add(this);
		
		m_hitsLeft = m_hitsToDestroy;
		m_startPosition = transform.position;
	}
	
	public blockTypesEnum GetBlockType()
	{
		return m_blockType;
	}
	
	public void BlockHitted(bool p_withEffects, GameObject p_hitter, float p_destroyDelay, Vector3 p_hitPoint)
	{
		if (m_blockType == blockTypesEnum.BLOCK_TYPE_CONCRETE || m_hitsLeft <= 0)
		{
			return;
		}
		
		m_hitsLeft--;
		
		if (m_hitsLeft <= 0)
		{
			GameplayManagerScript.mInstance.AddPoints(m_points);
			GameplayManagerScript.mInstance.AddMultiplerFillBarValue(m_points);
			GameplayManagerScript.mInstance.BlockDestroyed(gameObject);
			
			StartCoroutine(DeactivateAfterDelay(p_destroyDelay));
		}
	}
	
	IEnumerator DeactivateAfterDelay(float p_delay)
	{
		yield return new WaitForSeconds(p_delay);
		
		// A level reset in between gives the block its hits back, and it stays.
		if (m_hitsLeft <= 0)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnCollisionEnter(Collision p_collision)
	{
		if (p_collision.gameObject.tag == "ball" || p_collision.gameObject.tag == "bullet")
		{
			BlockHitted(true, p_collision.gameObject, 0.0f, p_collision.gameObject.transform.position);
		}
	}
	
	public static void ResetLevel()
	{
		s_blocks.RemoveAll(l_block => l_block == null);
		
		foreach (BlockControl l_block in s_blocks)
		{
			l_block.m_hitsLeft = l_block.m_hitsToDestroy;
			l_block.gameObject.SetActive(true);
			l_block.transform.position = l_block.m_startPosition;
			
			if (l_block.rigidbody != null)
			{
				l_block.rigidbody.velocity = Vector3.zero;
			}
		}
	}
}
