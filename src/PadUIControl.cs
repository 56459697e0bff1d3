/*
 * Routes gamepad, keyboard and mouse input either to the paddle during main gameplay or to a
 * cursor that moves a highlight among tagged menu buttons and fires their clicks. The instance
 * lives in the static mInstance, which the static list methods read directly, so Awake must have
 * run before they are called. UpdateActiveButtonsList refills the button list from objects tagged
 * "UIButton" and puts the cursor back at (0,0) with nothing selected. Each directional press runs
 * one of the four GetUIButtonOn searches, which returns the nearest button beyond the cursor and
 * moves the cursor to it, and UpdateSelectedUIButton then swaps the hover effect. Two latches
 * limit a held stick or button to one step or one click until it is released.
 */
using System.Collections.Generic;
using UnityEngine;


public class PadUIControl : MonoBehaviour 
{
	/// <summary>
	/// Filled only by UpdateActiveButtonsList; every entry needs a BoxCollider on itself or a
	/// child, because all four searches read its bounds.
	/// </summary>
	public List<GameObject> m_activeUIButtons;
	/// <summary>
	/// Holds the latest search result so Update can compare it with the current selection before
	/// taking it.
	/// </summary>
	public GameObject m_tmpGO;
	/// <summary>
	/// Receives the simulated click; it is null after UpdateActiveButtonsList, so a click does
	/// nothing until a direction has selected a button.
	/// </summary>
	public GameObject m_selectedUIButton;
	/// <summary>
	/// Its hover effect is exited on the next selection change and by CleanActiveButtonsList;
	/// rebuilding the list does not clear it.
	/// </summary>
	public GameObject m_previouslySelectedUIButton;
	/// <summary>
	/// Cursor position in world units truncated to int; each successful search moves it to the
	/// found button's collider center.
	/// </summary>
	public int m_currentPadPositionX;
	public int m_currentPadPositionY;
	/// <summary>
	/// Set when a direction changes the selection and cleared once the stick is back in the dead
	/// band with no arrow key held, so a held stick moves one step.
	/// </summary>
	private bool m_switchedSelectedUIButtonInThisMove;
	/// <summary>
	/// Set by pressing any of Fire1, Fire2 or Fire3 JoyKeys and cleared only when all three are up.
	/// </summary>
	public bool m_clickedUIButtonInThisMove;

					//singleton
	public static PadUIControl	mInstance;
	/// <summary>
	/// Returns mInstance, else the first PadUIControl in the scene, else a new one added to the
	/// object named "PadUIControl".
	/// </summary>
	private static PadUIControl instance
	{
		get
		{
			if( mInstance == null )
			{
				mInstance = (PadUIControl) FindObjectOfType( typeof( PadUIControl ) );
				
				if ( mInstance == null )
				{
					mInstance = GameObject.Find("PadUIControl").AddComponent<PadUIControl>();
				}
			}
			return mInstance;
		}
	}
	
		//awake
	void Awake()
	{
		// The first instance to wake is kept; later ones leave mInstance alone but still run their
		// own Update.
		if( mInstance == null)
		{
			mInstance = this; 
		}
	}
	
	/// <summary>
	/// Multiplied by Time.deltaTime, so at 60 fps a full stick deflection of 1 moves the paddle 1
	/// unit per frame before sensitivity.
	/// </summary>
	private float m_joystickMovementModifier = 60.0f;

	private float m_mouseSensitivityModifier = 1.0f;

	/// <summary>
	/// Set from outside this class; gates pause, magnet and paddle input.
	/// </summary>
	public static bool s_isInGame = false;

	void Start() 
	{
		// A far-left start means the first right search picks the button nearest (-10000, 0),
		// decided almost wholly by x, unless UpdateActiveButtonsList has already reset the cursor
		// to (0,0).
		m_currentPadPositionX = -10000;
		m_currentPadPositionY = 0;
		mInstance.m_previouslySelectedUIButton = null;
		mInstance.m_selectedUIButton = null;
		mInstance.m_tmpGO = null;
		m_switchedSelectedUIButtonInThisMove = false;
		m_clickedUIButtonInThisMove = false;
	}	
	
	void FixedUpdate()
	{
		if(s_isInGame)
		{
			// There is no latch here, so PauseButtonPressed is called on every fixed step while
			// any of these stays down.
			if(		(Input.GetKey(KeyCode.Escape)) ||
					Input.GetButton("Fire6") 	||
					Input.GetButton("Fire7") 	||
					Input.GetButton("Fire8") 	||
					Input.GetButton("Fire12")	)
			{
				GameplayManagerScript.mInstance.mHUDControl.GetComponent<HUDConrolScript>().PauseButtonPressed();
			}
		}
	}
	
	void Update() 
	{
		// Called every frame while Fire2 is held; Fire2 also sets the click latch below.
		if(	s_isInGame &&
			Input.GetButton("Fire2 JoyKeys"))
		{
			GameplayManagerScript.mInstance.mHUDControl.GetComponent<HUDConrolScript>().MagnetButtonPressed();
		}
		
		//elementat al menu button
		if(m_clickedUIButtonInThisMove == false)
		{
			// Because of the latch, only the first frame of a press gets here.
			if(	Input.GetButton("Fire1 JoyKeys"))
			{
				m_clickedUIButtonInThisMove = true;

				//simulem el click al butto seleccionat
				if(m_selectedUIButton != null &&
					m_activeUIButtons.Count > 0)
				{
					// The button's own ScaleOnHoverScript is preferred; a child's is used only
					// when the button has none.
					if(m_selectedUIButton.GetComponent<ScaleOnHoverScript>() != null)
					{
							//resetegem scaleonhover abans de fer peta el boto
						m_selectedUIButton.GetComponent<ScaleOnHoverScript>().ResetScale();
					}
					else if(m_selectedUIButton.GetComponentInChildren<ScaleOnHoverScript>() != null)
					{
							//resetegem scaleonhover abans de fer peta el boto
						m_selectedUIButton.GetComponentInChildren<ScaleOnHoverScript>().ResetScale();
					}
					

					
					// If neither the button nor a child has a tk2dUIItem, the latch is still set
					// and nothing fires.
					if(m_selectedUIButton.GetComponent<tk2dUIItem>() != null)
					{
							m_selectedUIButton.GetComponent<tk2dUIItem>().SimulateClick();
					}
					else if(m_selectedUIButton.GetComponentInChildren<tk2dUIItem>() != null)
					{
							m_selectedUIButton.GetComponentInChildren<tk2dUIItem>().SimulateClick();
					}

				}
			}

			// Fire2 and Fire3 set the latch without clicking, so releasing Fire1 while one of them
			// is held does not re-arm the click.
			if(Input.GetButton("Fire2 JoyKeys"))
			{
				m_clickedUIButtonInThisMove = true;
			}
			if(Input.GetButton("Fire3 JoyKeys"))
			{
				m_clickedUIButtonInThisMove = true;
			}
			
		}

		//rentat el botó del click joystick / mouse
		if(Input.GetButton("Fire1 JoyKeys") == false)
		{
			// All three buttons must be up to re-arm; in the frame of a click Fire1 is still down,
			// so the latch stays set.
			if(Input.GetButton("Fire2 JoyKeys") == false)
			{
				if(Input.GetButton("Fire3 JoyKeys") == false)
				{
					m_clickedUIButtonInThisMove = false;
				}
			}
		}
		
		// Any other state (another substate, paused, stopped or not in game) falls through to menu
		// navigation.
		if(GameplaySubstatesManager.GetCurrentGameplaySubstate() == GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY &&
			s_isInGame == true && 
			GameplayManagerScript.mInstance.IsGameplayStopped() == false && 
			GameplayManagerScript.mInstance.IsPaused() == false)
		{
			//moure el joystick:  joy X 
			if(Input.GetAxisRaw("Joy X") != 0)
			{
				// Settings 1 to 4 map to 0.5, 0.75, 1.0 and 1.25; any other value keeps the last
				// modifier, which starts at 1.0.
				if(ApplicationInitialSetup.s_sensitivitySettings == 1)
				{ m_mouseSensitivityModifier = 0.5f; }
				else if(ApplicationInitialSetup.s_sensitivitySettings == 2)
				{ m_mouseSensitivityModifier = 0.75f; }
				else if(ApplicationInitialSetup.s_sensitivitySettings == 3)
				{ m_mouseSensitivityModifier = 1.0f; }
				else if(ApplicationInitialSetup.s_sensitivitySettings == 4)
				{ m_mouseSensitivityModifier = 1.25f; }
				
				// Example: axis 1, deltaTime 0.02 and setting 2 give 1 × 0.02 × 60 × 0.75 = 0.9
				// units.
				GameplayManagerScript.mInstance.m_padObject.GetComponent<PadControl>().TranslatePad(Input.GetAxisRaw("Joy X") * Time.deltaTime * m_joystickMovementModifier * m_mouseSensitivityModifier);
			}
			
			//moure el ratoli:  mouse X 
			if(Input.GetAxisRaw("Mouse X") != 0)
			{
				// Same mapping as the stick; a mouse delta of 2 with setting 4 moves 2 × 1.25 =
				// 2.5 units.
				if(ApplicationInitialSetup.s_sensitivitySettings == 1)
				{ m_mouseSensitivityModifier = 0.5f; }
				else if(ApplicationInitialSetup.s_sensitivitySettings == 2)
				{ m_mouseSensitivityModifier = 0.75f; }
				else if(ApplicationInitialSetup.s_sensitivitySettings == 3)
				{ m_mouseSensitivityModifier = 1.0f; }
				else if(ApplicationInitialSetup.s_sensitivitySettings == 4)
				{ m_mouseSensitivityModifier = 1.25f; }
				
				// Mouse delta is already a distance per frame, so unlike the stick it takes no frame
				// time: one unit moves the paddle as the stick does in a 60 fps frame.
				GameplayManagerScript.mInstance.m_padObject.GetComponent<PadControl>().TranslatePad(Input.GetAxisRaw("Mouse X") * m_mouseSensitivityModifier);
			}
			

		}
		else//estem en un menu i no en gameplay. navegem pels botons UI disponibles
		{
			// Directions are tested right, left, up, down, so a diagonal past 0.5 on both axes
			// moves horizontally.
			if( m_switchedSelectedUIButtonInThisMove == false)
			{
					//moure a la dreta amb el pad
				if(Input.GetAxisRaw("Joy X") > 0.5f)
				{
					//obtenim el botó a la dreta
					m_tmpGO = GetUIButtonOnTheRight();

					// A null result, or the already selected button, leaves the latch open, so the
					// search runs again next frame.
					if(m_tmpGO != null)
					{
						if(m_selectedUIButton != m_tmpGO)
						{
							m_switchedSelectedUIButtonInThisMove = true;
							m_previouslySelectedUIButton = m_selectedUIButton;
							m_selectedUIButton = m_tmpGO;
							UpdateSelectedUIButton();
						}
					}
				}
				else if(Input.GetAxisRaw("Joy X") < -0.5f)
				{
					//obtenim el botó a l'esquerra
					m_tmpGO = GetUIButtonOnTheLeft();	

					if(m_tmpGO != null)
					{
						if(m_selectedUIButton != m_tmpGO)
						{
							m_switchedSelectedUIButtonInThisMove = true;
							m_previouslySelectedUIButton = m_selectedUIButton;
							m_selectedUIButton = m_tmpGO;
							UpdateSelectedUIButton();
						}
					}
				}
				else if(Input.GetAxisRaw("Joy Y") > 0.5f)
				{
					//obtenim el botó dalt
					m_tmpGO = GetUIButtonOnTheTop();	

					if(m_tmpGO != null)
					{
						if(m_selectedUIButton != m_tmpGO)
						{
							m_switchedSelectedUIButtonInThisMove = true;
							m_previouslySelectedUIButton = m_selectedUIButton;
							m_selectedUIButton = m_tmpGO;
							UpdateSelectedUIButton();
						}
					}
				}
				else if(Input.GetAxisRaw("Joy Y") < -0.5f)
				{
					//obtenim el botó a baix
					m_tmpGO = GetUIButtonOnTheBottom();

					if(m_tmpGO != null)
					{
						if(m_selectedUIButton != m_tmpGO)
						{
							m_switchedSelectedUIButtonInThisMove = true;
							m_previouslySelectedUIButton = m_selectedUIButton;
							m_selectedUIButton = m_tmpGO;
							UpdateSelectedUIButton();
						}
					}
				}
			}

				//rentat el botó del moviment pad / arrows
			if(Input.GetAxis("Joy X") >= -0.5f && Input.GetAxis("Joy X") <= 0.5f &&
				Input.GetAxis("Joy Y") >= -0.5f && Input.GetAxis("Joy Y") <= 0.5f &&
				Input.GetKey(KeyCode.RightArrow) == false && Input.GetKey(KeyCode.LeftArrow) == false &&
				Input.GetKey(KeyCode.UpArrow) == false && Input.GetKey(KeyCode.DownArrow) == false)
			{
				// Release reads the smoothed GetAxis rather than GetAxisRaw, so the latch reopens
				// only once the smoothed value is back within ±0.5.
				m_switchedSelectedUIButtonInThisMove = false;
			}
			
			
		}
	}
	
	
	/// <summary>
	/// Callers must have set m_selectedUIButton to a non-null button, as Update does by checking
	/// m_tmpGO first.
	/// </summary>
	private void UpdateSelectedUIButton()
	{
		if(m_previouslySelectedUIButton != null)
		{
			if(m_previouslySelectedUIButton.GetComponent<ScaleOnHoverScript>() != null)
			{
				m_previouslySelectedUIButton.GetComponent<ScaleOnHoverScript>().OnMouseExit();
			}
			else if(m_previouslySelectedUIButton.GetComponentInChildren<ScaleOnHoverScript>() != null)
			{
				m_previouslySelectedUIButton.GetComponentInChildren<ScaleOnHoverScript>().OnMouseExit();
			}
		}
		
		if(m_selectedUIButton.GetComponent<ScaleOnHoverScript>() != null)
		{
			m_selectedUIButton.GetComponent<ScaleOnHoverScript>().OnMouseEnter();
		}
		else if(m_selectedUIButton.GetComponentInChildren<ScaleOnHoverScript>() != null)
		{
			m_selectedUIButton.GetComponentInChildren<ScaleOnHoverScript>().OnMouseEnter();
		}
	}

	/// <summary>
	/// Exits the previous button's hover, resets every listed button's scale and empties the list,
	/// creating it if null; selection fields are left as they are.
	/// </summary>
	public static void CleanActiveButtonsList()
	{
			//resetegem l'escal per defecte al previous button
		if(mInstance.m_previouslySelectedUIButton != null)
		{		
			if(mInstance.m_previouslySelectedUIButton.GetComponent<ScaleOnHoverScript>() != null)
			{
				mInstance.m_previouslySelectedUIButton.GetComponent<ScaleOnHoverScript>().OnMouseExit();
			}
			else if(mInstance.m_previouslySelectedUIButton.GetComponentInChildren<ScaleOnHoverScript>() != null)
			{
				mInstance.m_previouslySelectedUIButton.GetComponentInChildren<ScaleOnHoverScript>().OnMouseExit();
			}
		}
		
		if(mInstance.m_activeUIButtons == null)
		{ mInstance.m_activeUIButtons = new List<GameObject>(); }
		else
		{
			foreach(GameObject button in mInstance.m_activeUIButtons)
			{
				// GetComponentInChildren also checks the object itself, so this covers both places
				// the other methods test separately.
				if(button.GetComponentInChildren<ScaleOnHoverScript>() != null)
				{
					//i també a la llista de botons
					button.GetComponentInChildren<ScaleOnHoverScript>().ResetScale();
				}
			}
		
			if(mInstance.m_activeUIButtons.Count > 0)
			{
				mInstance.m_activeUIButtons.Clear();
			}
		}
	}
		
	public static void UpdateActiveButtonsList()
	{
		CleanActiveButtonsList();
		
		// FindGameObjectsWithTag returns only active objects, so hidden buttons are left out; its
		// order decides equal-distance ties.
		GameObject[] activeUIButtons = GameObject.FindGameObjectsWithTag("UIButton");
		
		foreach(GameObject button in activeUIButtons)
		{
			mInstance.m_activeUIButtons.Add(button);
		}
		
		// A first right press from here sees only buttons whose truncated center x is above 0.
		mInstance.m_currentPadPositionX = 0;
		mInstance.m_currentPadPositionY = 0;
		mInstance.m_selectedUIButton = null;
	}
	
	/// <summary>
	/// Example: cursor (0,0), buttons at (3.7,1) and (5,0); distances 3.83 and 5 pick the first and
	/// the cursor becomes (3,1); the next right press skips it, since 3 is not greater than 3, and
	/// picks (5,0).
	/// </summary>
	public GameObject GetUIButtonOnTheRight()
	{
		GameObject result = null;
		
		// closestDistance stays 99999 until a result exists, so the first qualifying button is always
		// taken; equal distances go to the later one.
		float candidateDistance = 99999.0f;
		float closestDistance = 99999.0f;
		foreach(GameObject UIButton in m_activeUIButtons)
		{
			// The cast truncates toward zero (3.7 becomes 3, -0.4 becomes 0); a button whose x
			// truncates to the cursor's x is found by neither left nor right.
			if((int)UIButton.GetComponentInChildren<BoxCollider>().bounds.center.x > m_currentPadPositionX)
			{
				// bounds.center is a Vector3 converted to Vector2, so z is ignored.
				candidateDistance = Vector2.Distance(UIButton.GetComponentInChildren<BoxCollider>().bounds.center, new Vector2(m_currentPadPositionX, m_currentPadPositionY));
				if(result != null)
				{
					closestDistance = Vector2.Distance(result.GetComponentInChildren<BoxCollider>().bounds.center, new Vector2(m_currentPadPositionX, m_currentPadPositionY));
				}
				
				if(candidateDistance <= closestDistance)
				{
					result = UIButton;
				}
			}
		}
		
		if(result != null)
		{
			// Storing the truncated center keeps the chosen button out of the next search in this
			// direction.
			m_currentPadPositionX = (int)result.GetComponentInChildren<BoxCollider>().bounds.center.x;
			m_currentPadPositionY = (int)result.GetComponentInChildren<BoxCollider>().bounds.center.y;
		}
		
		return result;
	}
	
	/// <summary>
	/// Mirror of the right search with a strict less-than on x.
	/// </summary>
	public GameObject GetUIButtonOnTheLeft()
	{
		GameObject result = null;
		
		float candidateDistance = 99999.0f;
		float closestDistance = 99999.0f;
		foreach(GameObject UIButton in m_activeUIButtons)
		{
			if((int)UIButton.GetComponentInChildren<BoxCollider>().bounds.center.x < m_currentPadPositionX)
			{
				candidateDistance = Vector2.Distance(UIButton.GetComponentInChildren<BoxCollider>().bounds.center, new Vector2(m_currentPadPositionX, m_currentPadPositionY));
				if(result != null)
				{
					closestDistance = Vector2.Distance(result.GetComponentInChildren<BoxCollider>().bounds.center, new Vector2(m_currentPadPositionX, m_currentPadPositionY));
				}
				
				if(candidateDistance <= closestDistance)
				{
					result = UIButton;
				}
			}
		}
		
		if(result != null)
		{
			m_currentPadPositionX = (int)result.GetComponentInChildren<BoxCollider>().bounds.center.x;
			m_currentPadPositionY = (int)result.GetComponentInChildren<BoxCollider>().bounds.center.y;
		}
		
		return result;
	}
	
	/// <summary>
	/// Filters on y only, so the nearest button above may lie far to one side.
	/// </summary>
	public GameObject GetUIButtonOnTheTop()
	{
		GameObject result = null;
		
		float candidateDistance = 99999.0f;
		float closestDistance = 99999.0f;
		foreach(GameObject UIButton in m_activeUIButtons)
		{
			if((int)UIButton.GetComponentInChildren<BoxCollider>().bounds.center.y > m_currentPadPositionY)
			{
				candidateDistance = Vector2.Distance(UIButton.GetComponentInChildren<BoxCollider>().bounds.center, new Vector2(m_currentPadPositionX, m_currentPadPositionY));
				if(result != null)
				{
					closestDistance = Vector2.Distance(result.GetComponentInChildren<BoxCollider>().bounds.center, new Vector2(m_currentPadPositionX, m_currentPadPositionY));
				}
				
				if(candidateDistance <= closestDistance)
				{
					result = UIButton;
				}
			}
		}
		
		if(result != null)
		{
			m_currentPadPositionX = (int)result.GetComponentInChildren<BoxCollider>().bounds.center.x;
			m_currentPadPositionY = (int)result.GetComponentInChildren<BoxCollider>().bounds.center.y;
		}
		
		return result;
	}
	
	/// <summary>
	/// Mirror of the top search with a strict less-than on y.
	/// </summary>
	public GameObject GetUIButtonOnTheBottom()
	{
		GameObject result = null;
		
		float candidateDistance = 99999.0f;
		float closestDistance = 99999.0f;
		foreach(GameObject UIButton in m_activeUIButtons)
		{
			if((int)UIButton.GetComponentInChildren<BoxCollider>().bounds.center.y < m_currentPadPositionY)
			{
				candidateDistance = Vector2.Distance(UIButton.GetComponentInChildren<BoxCollider>().bounds.center, new Vector2(m_currentPadPositionX, m_currentPadPositionY));
				if(result != null)
				{
					closestDistance = Vector2.Distance(result.GetComponentInChildren<BoxCollider>().bounds.center, new Vector2(m_currentPadPositionX, m_currentPadPositionY));
				}
				
				if(candidateDistance <= closestDistance)
				{
					result = UIButton;
				}
			}
		}
		
		if(result != null)
		{
			m_currentPadPositionX = (int)result.GetComponentInChildren<BoxCollider>().bounds.center.x;
			m_currentPadPositionY = (int)result.GetComponentInChildren<BoxCollider>().bounds.center.y;
		}
		
		return result;
	}
}
