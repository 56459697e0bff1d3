using UnityEngine;

public class ScaleOnHoverScript : MonoBehaviour
{
	public float m_hoverScale = 1.2f;
	
	private Vector3 m_startScale;
	
	void Awake()
	{
		m_startScale = transform.localScale;
	}
	
	public void OnMouseEnter()
	{
		transform.localScale = m_startScale * m_hoverScale;
	}
	
	public void OnMouseExit()
	{
		ResetScale();
	}
	
	public void ResetScale()
	{
		transform.localScale = m_startScale;
	}
}
