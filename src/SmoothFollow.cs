using UnityEngine;

/// <summary>
/// Moves the camera's x toward the target's at widthDamping; at 0 the camera keeps its x.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	
	public float widthDamping = 0.0f;
	
	void LateUpdate()
	{
		Vector3 l_position = transform.position;
		l_position.x = Mathf.Lerp(l_position.x, target.position.x, widthDamping * Time.deltaTime);
		transform.position = l_position;
	}
}
