/*
 * Fires forward with a random sideways impulse, r from -20 to 19 giving (r, 0, 150 - |r|), and is
 * destroyed on its first collision.
 */
using UnityEngine;

public class BulletControllerScript : MonoBehaviour 
{
	void Start () 
	{
		int l_randomNumber 	= UnityEngine.Random.Range(-20, 20);
		
		rigidbody.AddForce(l_randomNumber, 0, 150 - Mathf.Abs(l_randomNumber), ForceMode.Impulse);	
	}
	
	void Update () 
	{
	
	}
	
	void OnCollisionEnter(Collision collision) 
	{
		Destroy(gameObject);
	}
}
