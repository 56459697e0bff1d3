using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


/// <summary>
/// Spawned strike: on Start pushes and hits every non-concrete block within the radius, then
/// removes itself.
/// </summary>
public class ThunderStrikeScript : MonoBehaviour 
{
	private float m_explosionRadius = 6.0f;
	private float m_explosionForce = 20000.0f;

	// Use this for initialization
	void Start () 
	{
		//forcem una explosió
		Collider[] colliders = Physics.OverlapSphere (this.transform.position, m_explosionRadius);
		
		//iterem la llista de colliders
		foreach (Collider c in colliders) 
		{
			//comprovem si es tracta d'un block
			if(c.gameObject.tag.Contains("Block"))
			{
				//comprovem el tipus de bloc
				if(c.gameObject.GetComponent<BlockControl>().GetBlockType() != BlockControl.blockTypesEnum.BLOCK_TYPE_CONCRETE)
				{
					if( c.rigidbody != null )
					{
						// Explosion origin two units below the strike throws blocks upward as well
						// as outward.
						c.rigidbody.AddExplosionForce(m_explosionForce, this.transform.position + (Vector3.down * 2.0f), m_explosionRadius);
					}

					c.gameObject.GetComponent<BlockControl>().BlockHitted(
						false, 
						null, 
						0.25f, 
						Vector3.zero
						);
				}
			}
		}

		// The short delay leaves the strike object alive briefly after the blast.
		StartCoroutine(DestroyAfterDelay(0.15f));
	}

	IEnumerator DestroyAfterDelay(float p_delay)
	{
		yield return new WaitForSeconds(p_delay);
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
