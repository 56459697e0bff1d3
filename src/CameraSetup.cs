/*
 * Applies camera and floor settings that depend on screen orientation and quality level, and
 * reapplies them whenever the screen flips between landscape and portrait. Other code sets the
 * static flags and camera group rotations and calls InitSettings. Update compares the current
 * orientation with the previous frame's to detect a flip. InitSettings reads its fields through
 * mInstance, so Awake must have registered an instance first.
 */
using UnityEngine;

public class CameraSetup : MonoBehaviour 
{
	public static bool s_cameraMovableInX_rotationHorizontal 				= false;
	public static bool s_cameraMovableInX_rotationVertical 					= false;
	
	public static Vector3 s_globalCameraGroupPosition_rotationVertical;
	public static Vector3 s_globalCameraGroupRotation_rotationVertical;
	
	public static Vector3 s_globalCameraGroupPosition_rotationHorizontal;
	public static Vector3 s_globalCameraGroupRotation_rotationHorizontal;
	
	/// <summary>
	/// Tracks whether the last seen frame was landscape; Start seeds it from the current screen so
	/// the first frame does not reapply settings.
	/// </summary>
	private bool m_widthBiggerThanHeight_prevFrame;
	
	public static bool s_disableBottomFloor;
	
	public GameObject m_globalFloor;
	public GameObject m_globalFloor_withTexture;
	public GameObject m_globalFloor_doublePadCase1;
	public GameObject m_globalFloor_doublePadCase2;

    public static CameraSetup mInstance;

    /// <summary>
    /// Lazily finds an existing CameraSetup, or adds one to the named camera object if none exists.
    /// </summary>
    private static CameraSetup instance 
	{
        get 
		{
            if (mInstance == null) 
			{
                mInstance = FindObjectOfType(typeof (CameraSetup)) as CameraSetup;
                
                if (mInstance == null)
                    mInstance = GameObject.Find("Cameras and related (ingame)").AddComponent<CameraSetup>();
            }
            return mInstance;
        }
    }
	
	void Awake()
	{
		// The first instance to wake becomes the shared one; later ones do not replace it.
		if (mInstance == null)
		{
            mInstance 	= this;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		m_widthBiggerThanHeight_prevFrame 	= false;
	
		if(Screen.width > Screen.height)
		{
			m_widthBiggerThanHeight_prevFrame 	= true;
		}
	}
	
	public static void InitSettings()
	{		
		// Defaults are written first so that an override from the previous orientation does not
		// persist after a flip.
		Camera.main.GetComponent<SmoothFollow>().widthDamping 		= 0;
		
		mInstance.m_globalFloor.renderer.sharedMaterial.SetFloat("_Fresnelsize", 0.27f);
		
		mInstance.m_globalFloor_withTexture.transform.position 		= new Vector3(0, -40, 10);
		
		if (Screen.width > Screen.height)
		{			
			if (s_cameraMovableInX_rotationHorizontal)
			{
				Camera.main.GetComponent<SmoothFollow>().widthDamping 	= 1.75f;
			}
			
			// A tilt of 26 degrees or more on x gets a larger fresnel size and moves the textured
			// floor from z = 10 to z = 0.
			if (s_globalCameraGroupRotation_rotationHorizontal.x >= 26)
			{	
				mInstance.m_globalFloor.renderer.sharedMaterial.SetFloat("_Fresnelsize", 0.4f);
				
				mInstance.m_globalFloor_withTexture.transform.position 	= new Vector3(0, -40, 0);
			}
		}
		else
		{
			if (s_cameraMovableInX_rotationVertical)
			{
				Camera.main.GetComponent<SmoothFollow>().widthDamping 	= 1.75f;
			}
			
			if (s_globalCameraGroupRotation_rotationVertical.x >= 26)
			{						
				mInstance.m_globalFloor.renderer.sharedMaterial.SetFloat("_Fresnelsize", 0.4f);
			}
		}
		
		Camera.main.transform.parent.gameObject.GetComponent<GlobalCameraGroupMovement>().RepositionCamera();
		
		//-------------------------------------------------------------------------------------------------------
		
		if (s_disableBottomFloor)
		{
			// With the bottom floor disabled, both regular floors are hidden and the two
			// double-pad floors are shown instead.
			mInstance.m_globalFloor_withTexture.SetActive(false);
			
			mInstance.m_globalFloor.SetActive(false);
			
			mInstance.m_globalFloor_doublePadCase1.SetActive(true);
			mInstance.m_globalFloor_doublePadCase2.SetActive(true);
		}
		else
		{
			mInstance.m_globalFloor_doublePadCase1.SetActive(false);
			mInstance.m_globalFloor_doublePadCase2.SetActive(false);		
			
			// Quality levels 1 and 2 use the textured floor; any other level uses the plain one.
			if (ApplicationInitialSetup.s_qualitySettings == 1 || ApplicationInitialSetup.s_qualitySettings == 2)
			{
				mInstance.m_globalFloor.SetActive(false);		
				mInstance.m_globalFloor_withTexture.SetActive(true);		
			}
			else
			{
				mInstance.m_globalFloor_withTexture.SetActive(false);		
				mInstance.m_globalFloor.SetActive(true);
			}
		}
		
		//---------------------------------------------------------------------------------
		
		if (ApplicationInitialSetup.s_qualitySettings == 4)
		{
			// Only quality level 4 enables the ScreenOverlay effect on the main camera.
			Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled 	= true;
		}
		else
		{
			Camera.main.gameObject.GetComponent<ScreenOverlay>().enabled 	= false;
		}
		
		//---------------------------------------------------------------------------------
	}

	// Update is called once per frame
	void Update () 
	{		
		//---------------------------------------------------------------------------------------------------------
		
		if (Screen.width > Screen.height)
		{
			if (!m_widthBiggerThanHeight_prevFrame)
			{
				InitSettings();
			}
			
			//---
			
			m_widthBiggerThanHeight_prevFrame 		= true;
		}
		else
		{
			// A square screen counts as neither orientation, so it clears the flag without
			// reapplying settings.
			if (Screen.width < Screen.height && m_widthBiggerThanHeight_prevFrame)
			{
				InitSettings();
			}
			
			//---
			
			m_widthBiggerThanHeight_prevFrame 		= false;
		}
	}
}
