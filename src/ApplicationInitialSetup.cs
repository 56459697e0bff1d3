using UnityEngine;
using System.Collections;

public class ApplicationInitialSetup : MonoBehaviour
{	
	#if !DLL && !WINTER
	public static bool s_musicEnabled = false;
	public static bool s_soundsEnabled = false;	
	#else 
	public static bool s_musicEnabled = true;
	public static bool s_soundsEnabled = true;	
	#endif	
	
	public static int s_qualitySettings = 0;
	public static int s_sensitivitySettings = 0;
	
	public GameObject m_ingameQualitySliderDot1;
	public GameObject m_ingameQualitySliderDot2;
	public GameObject m_ingameQualitySliderDot3;
	public GameObject m_ingameQualitySliderDot4;
	
	public GameObject m_mouseSensitivitySliderDot1;
	public GameObject m_mouseSensitivitySliderDot2;
	public GameObject m_mouseSensitivitySliderDot3;
	public GameObject m_mouseSensitivitySliderDot4;
	
	public GameObject m_levelBG_shader;
	public GameObject m_levelBG_texture;
	
	public GameObject m_cameraUIIngame;
	
	public static bool s_firstInit = true;
	
	void Awake()	
	{
		if (s_firstInit == true)
		{
			#if !UNITY_EDITOR
			s_firstInit = false;
			
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);	
			
			Screen.lockCursor = true;
			#endif
		}
	}
	
	void Start()
	{						
		Application.targetFrameRate = 60;
		
		s_musicEnabled = false;
		s_soundsEnabled = false;
		
		if (PlayerPrefs.GetInt("s_soundsEnabled", 1) == 1)
		{
			s_soundsEnabled = true;
		}
		
		#if !DLL && !WINTER
		if (PlayerPrefs.GetInt("s_musicEnabled", 1) == 1)
		{
			s_musicEnabled = true;
		}
		#else 
		s_musicEnabled = true;
		#endif 
		
		s_qualitySettings = PlayerPrefs.GetInt("s_qualitySettings");
		
		if (s_qualitySettings == 0)
		{
			QualityLevel3Selected();
			
			#if !UNITY_EDITOR
			QualityLevel4Selected();
			#endif
		}
		else if (s_qualitySettings == 1)
		{
			QualityLevel1Selected();
		}
		else if (s_qualitySettings == 2)
		{
			QualityLevel2Selected();
		}
		else if (s_qualitySettings == 3)
		{
			QualityLevel3Selected();
		}
		else if (s_qualitySettings == 4)
		{
			QualityLevel4Selected();
		}

		if (m_ingameQualitySliderDot1 != null)
		{		
			s_sensitivitySettings = PlayerPrefs.GetInt("s_sensitivitySettings");
		
			if (s_sensitivitySettings == 0)
			{
				MouseSensitivity3Selected();
			}
			else if (s_sensitivitySettings == 1)
			{
				MouseSensitivity1Selected();
			}
			else if (s_sensitivitySettings == 2)
			{
				MouseSensitivity2Selected();
			}
			else if (s_sensitivitySettings == 3)
			{
				MouseSensitivity3Selected();
			}
			else if (s_sensitivitySettings == 4)
			{
				MouseSensitivity4Selected();
			}
		}
		
		Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);	
	}
	
	
	public void QualityLevel1Selected()
	{
		s_qualitySettings = 1;
		
		PlayerPrefs.SetInt("s_qualitySettings", s_qualitySettings);
		
		QualitySettings.SetQualityLevel(1);
		
		if (m_ingameQualitySliderDot1 != null)
		{
			CameraSetup.InitSettings();
			
			Hashtable hashGrey = new Hashtable();
			hashGrey.Add("color", Color.grey);
			hashGrey.Add("time", 0.25f);	
			hashGrey.Add("ignoretimescale", true);
			
			Hashtable hashWhite = new Hashtable();
			hashWhite.Add("color", Color.white);
			hashWhite.Add("time", 0.25f);	
			hashWhite.Add("ignoretimescale", true);
			
			iTween.ColorTo(m_ingameQualitySliderDot1, hashWhite);
			iTween.ColorTo(m_ingameQualitySliderDot2, hashGrey);
			iTween.ColorTo(m_ingameQualitySliderDot3, hashGrey);
			iTween.ColorTo(m_ingameQualitySliderDot4, hashGrey);

			if (Camera.main.gameObject.GetComponent<ScreenOverlay>() != null)
			{
				Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = false;
			}
			
			if (Camera.main.gameObject.GetComponent<FastBloom>() != null)
			{
				Camera.main.gameObject.GetComponent<FastBloom>().enabled = false;
			}
			
			if (Camera.main.gameObject.GetComponent<ScreenOverlay>() != null)
			{
				Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = false;
			}
			
			if (Camera.main.gameObject.GetComponent<Vignetting>() != null)
			{
				Camera.main.gameObject.GetComponent<Vignetting>().enabled = false;
			}	
		}
		else if (Camera.main.gameObject.GetComponent<FastBloom>() != null)
		{
			Camera.main.gameObject.GetComponent<FastBloom>().enabled = false;
			Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = false;
		}
	}
	
	public void QualityLevel2Selected()
	{
		s_qualitySettings = 2;
		
		PlayerPrefs.SetInt("s_qualitySettings", s_qualitySettings);
		
		QualitySettings.SetQualityLevel(2);
		
		if (m_ingameQualitySliderDot1 != null)
		{
			CameraSetup.InitSettings();
			
			Hashtable hashGrey = new Hashtable();
			hashGrey.Add("color", Color.grey);
			hashGrey.Add("time", 0.25f);	
			hashGrey.Add("ignoretimescale", true);
			
			Hashtable hashWhite = new Hashtable();
			hashWhite.Add("color", Color.white);
			hashWhite.Add("time", 0.25f);	
			hashWhite.Add("ignoretimescale", true);
			
			iTween.ColorTo(m_ingameQualitySliderDot1, hashWhite);
			iTween.ColorTo(m_ingameQualitySliderDot2, hashWhite);
			iTween.ColorTo(m_ingameQualitySliderDot3, hashGrey);
			iTween.ColorTo(m_ingameQualitySliderDot4, hashGrey);
			
			if (Camera.main.gameObject.GetComponent<ScreenOverlay>() != null)
			{
				Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = false;
			}
			
			if (Camera.main.gameObject.GetComponent<FastBloom>() != null)
			{
				Camera.main.gameObject.GetComponent<FastBloom>().enabled = false;
			}
			
			if (Camera.main.gameObject.GetComponent<ScreenOverlay>() != null)
			{
				Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = false;
			}
			
			if (Camera.main.gameObject.GetComponent<Vignetting>() != null)
			{
				Camera.main.gameObject.GetComponent<Vignetting>().enabled = false;
			}
		}
		else if (Camera.main.gameObject.GetComponent<FastBloom>() != null)
		{
			Camera.main.gameObject.GetComponent<FastBloom>().enabled = false;
			Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = false;
		}
	}
	
	public void QualityLevel3Selected()
	{
		s_qualitySettings = 3;
		
		PlayerPrefs.SetInt("s_qualitySettings", s_qualitySettings);
		
		QualitySettings.SetQualityLevel(3);
		
		if (m_ingameQualitySliderDot1 != null)
		{
			CameraSetup.InitSettings();
			
			Hashtable hashGrey = new Hashtable();
			hashGrey.Add("color", Color.grey);
			hashGrey.Add("time", 0.25f);	
			hashGrey.Add("ignoretimescale", true);
			
			Hashtable hashWhite = new Hashtable();
			hashWhite.Add("color", Color.white);
			hashWhite.Add("time", 0.25f);	
			hashWhite.Add("ignoretimescale", true);
			
			iTween.ColorTo(m_ingameQualitySliderDot1, hashWhite);
			iTween.ColorTo(m_ingameQualitySliderDot2, hashWhite);
			iTween.ColorTo(m_ingameQualitySliderDot3, hashWhite);
			iTween.ColorTo(m_ingameQualitySliderDot4, hashGrey);
			
			if (Camera.main.gameObject.GetComponent<ScreenOverlay>() != null)
			{
				Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = false;
			}
			
			if (Camera.main.gameObject.GetComponent<FastBloom>() != null)
			{
				Camera.main.gameObject.GetComponent<FastBloom>().enabled = false;
			}
			
			if (Camera.main.gameObject.GetComponent<ScreenOverlay>() != null)
			{
				Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = false;
			}
			
			if (Camera.main.gameObject.GetComponent<Vignetting>() != null)
			{
				Camera.main.gameObject.GetComponent<Vignetting>().enabled = false;
			}	
		}
		else if (Camera.main.gameObject.GetComponent<FastBloom>() != null)
		{
			Camera.main.gameObject.GetComponent<FastBloom>().enabled = false;
			Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = false;
		}
	}
	
	public void QualityLevel4Selected()
	{
		s_qualitySettings = 4;
		
		PlayerPrefs.SetInt("s_qualitySettings", s_qualitySettings);
		
		QualitySettings.SetQualityLevel(3);
		
		if (m_ingameQualitySliderDot1 != null)
		{
			CameraSetup.InitSettings();
			
			Hashtable hashGrey = new Hashtable();
			hashGrey.Add("color", Color.grey);
			hashGrey.Add("time", 0.25f);	
			hashGrey.Add("ignoretimescale", true);
			
			Hashtable hashWhite = new Hashtable();
			hashWhite.Add("color", Color.white);
			hashWhite.Add("time", 0.25f);	
			hashWhite.Add("ignoretimescale", true);
			
			iTween.ColorTo(m_ingameQualitySliderDot1, hashWhite);
			iTween.ColorTo(m_ingameQualitySliderDot2, hashWhite);
			iTween.ColorTo(m_ingameQualitySliderDot3, hashWhite);
			iTween.ColorTo(m_ingameQualitySliderDot4, hashWhite);
			
			if (Camera.main.gameObject.GetComponent<ScreenOverlay>() != null)
			{
				Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = true;
			}
			
			if (Camera.main.gameObject.GetComponent<FastBloom>() != null)
			{
				Camera.main.gameObject.GetComponent<FastBloom>().enabled = true;
			}
			
			if (Camera.main.gameObject.GetComponent<ScreenOverlay>() != null)
			{
				Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = true;
			}
			
			if (Camera.main.gameObject.GetComponent<Vignetting>() != null)
			{	
				Camera.main.gameObject.GetComponent<Vignetting>().enabled = true;
			}
		}
		else if (Camera.main.gameObject.GetComponent<FastBloom>() != null)
		{
			Camera.main.gameObject.GetComponent<FastBloom>().enabled = true;
			Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled = true;
		}
	}
	
	public void MouseSensitivity1Selected()
	{
		s_sensitivitySettings = 1;
		
		PlayerPrefs.SetInt("s_sensitivitySettings", s_sensitivitySettings);
		
		Hashtable hashGrey = new Hashtable();
		hashGrey.Add("color", Color.grey);
		hashGrey.Add("time", 0.25f);	
		hashGrey.Add("ignoretimescale", true);
		
		Hashtable hashWhite = new Hashtable();
		hashWhite.Add("color", Color.white);
		hashWhite.Add("time", 0.25f);	
		hashWhite.Add("ignoretimescale", true);
		
		iTween.ColorTo(m_mouseSensitivitySliderDot1, hashWhite);
		iTween.ColorTo(m_mouseSensitivitySliderDot2, hashGrey);
		iTween.ColorTo(m_mouseSensitivitySliderDot3, hashGrey);
		iTween.ColorTo(m_mouseSensitivitySliderDot4, hashGrey);
	}
	
	public void MouseSensitivity2Selected()
	{
		s_sensitivitySettings = 2;
		
		PlayerPrefs.SetInt("s_sensitivitySettings", s_sensitivitySettings);
		
		Hashtable hashGrey = new Hashtable();
		hashGrey.Add("color", Color.grey);
		hashGrey.Add("time", 0.25f);	
		hashGrey.Add("ignoretimescale", true);
		
		Hashtable hashWhite = new Hashtable();
		hashWhite.Add("color", Color.white);
		hashWhite.Add("time", 0.25f);	
		hashWhite.Add("ignoretimescale", true);
		
		iTween.ColorTo(m_mouseSensitivitySliderDot1, hashWhite);
		iTween.ColorTo(m_mouseSensitivitySliderDot2, hashWhite);
		iTween.ColorTo(m_mouseSensitivitySliderDot3, hashGrey);
		iTween.ColorTo(m_mouseSensitivitySliderDot4, hashGrey);
	}
	
	public void MouseSensitivity3Selected()
	{
		s_sensitivitySettings = 3;
		
		PlayerPrefs.SetInt("s_sensitivitySettings", s_sensitivitySettings);
		
		Hashtable hashGrey = new Hashtable();
		hashGrey.Add("color", Color.grey);
		hashGrey.Add("time", 0.25f);	
		hashGrey.Add("ignoretimescale", true);
		
		Hashtable hashWhite = new Hashtable();
		hashWhite.Add("color", Color.white);
		hashWhite.Add("time", 0.25f);	
		hashWhite.Add("ignoretimescale", true);
		
		iTween.ColorTo(m_mouseSensitivitySliderDot1, hashWhite);
		iTween.ColorTo(m_mouseSensitivitySliderDot2, hashWhite);
		iTween.ColorTo(m_mouseSensitivitySliderDot3, hashWhite);
		iTween.ColorTo(m_mouseSensitivitySliderDot4, hashGrey);
	}
	
	public void MouseSensitivity4Selected()
	{
		s_sensitivitySettings = 4;
		
		PlayerPrefs.SetInt("s_sensitivitySettings", s_sensitivitySettings);
		
		Hashtable hashGrey = new Hashtable();
		hashGrey.Add("color", Color.grey);
		hashGrey.Add("time", 0.25f);	
		hashGrey.Add("ignoretimescale", true);
		
		Hashtable hashWhite = new Hashtable();
		hashWhite.Add("color", Color.white);
		hashWhite.Add("time", 0.25f);	
		hashWhite.Add("ignoretimescale", true);
		
		iTween.ColorTo(m_mouseSensitivitySliderDot1, hashWhite);
		iTween.ColorTo(m_mouseSensitivitySliderDot2, hashWhite);
		iTween.ColorTo(m_mouseSensitivitySliderDot3, hashWhite);
		iTween.ColorTo(m_mouseSensitivitySliderDot4, hashWhite);
	}
}
