/*
 * Maps each developer slider's tk2dUIScrollbar Value into a fixed range and shows the result in a
 * GUIText; the two light sliders also apply it to the Light on m_light.
 */
using UnityEngine;

public class Temp_onDevSettingsScript : MonoBehaviour
{
	public GUIText m_lightIntenText;
	public GameObject m_lightIntenScrollBar;
	public GUIText m_lightShadowText;
	public GameObject m_lightShadowScrollBar;
	
	public GUIText m_blocksS;
	public GUIText m_blocksV;
	public GUIText m_floorS;
	public GUIText m_floorV;
	public GUIText m_floorBottomV;
	public GUIText m_obstacleS;
	public GUIText m_obstacleV;
	public GameObject m_blocksS_slider;
	public GameObject m_blocksV_slider;
	public GameObject m_floorS_slider;
	public GameObject m_floorV_slider;
	public GameObject m_floorBottomV_slider;
	public GameObject m_obstacleS_slider;
	public GameObject m_obstacleV_slider;
		
	public GameObject m_light;

	/// <summary>
	/// Value 0.5 gives 0.9 + 0.5 × 0.4 = 1.1 as the light's intensity.
	/// </summary>
	public void OnSliderChange_LightInten()
	{
		float _minVal = 0.9f;
		float _maxVal = 1.3f;
		float _finalVal = _minVal + m_lightIntenScrollBar.GetComponent<tk2dUIScrollbar>().Value * (_maxVal - _minVal);
		
		m_lightIntenText.text = _finalVal.ToString();

				//light
		m_light.GetComponent<Light>().intensity = _finalVal;
	}
	
	/// <summary>
	/// Value 0.5 gives 0.3 + 0.5 × 0.5 = 0.55 as the shadow strength.
	/// </summary>
	public void OnSliderChange_LightShadow()
	{
		float _minVal = 0.3f;
		float _maxVal = 0.8f;
		float _finalVal = _minVal + m_lightShadowScrollBar.GetComponent<tk2dUIScrollbar>().Value * (_maxVal - _minVal);
				
		m_lightShadowText.text = _finalVal.ToString();
		
				//light
		m_light.GetComponent<Light>().shadowStrength = _finalVal;
	}

	/// <summary>
	/// Value 0.5 shows 127.5; this method only sets the text.
	/// </summary>
	public void OnSliderChange_blockS()
	{
		float _minVal = 0.0f;
		float _maxVal = 1.0f;
		float _finalVal = _minVal + m_blocksS_slider.GetComponent<tk2dUIScrollbar>().Value * (_maxVal - _minVal);
		_finalVal *= 255.0f;
				
		m_blocksS.text = _finalVal.ToString();
	}
}
