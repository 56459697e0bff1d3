/*
 * Sets the scene's ambient light to a random point between the two colours; for example,
 * Random.value 0.5 gives grey 0.4.
 */
using UnityEngine;

public class LightAdjust : MonoBehaviour
{
	public Color m_ambientColorMin = new Color(0.2f, 0.2f, 0.2f);
	public Color m_ambientColorMax = new Color(0.6f, 0.6f, 0.6f);
	
	public void RandomizeAmbientColor()
	{
		RenderSettings.ambientLight = Color.Lerp(m_ambientColorMin, m_ambientColorMax, Random.value);
	}
}
