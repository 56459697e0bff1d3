// Stand-in for 2D Toolkit (tk2d): its camera's native size, and UI items that send the message the scene wires.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public int nativeResolutionWidth = 1024;
	public int nativeResolutionHeight = 768;
}

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string onClickMethodName;

	public void SimulateClick()
	{
		sendMessageTarget.SendMessage(onClickMethodName);
	}
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string onValueChangedMethodName;
	private float m_value;

	public float Value
	{
		get { return m_value; }
		set
		{
			if (value != m_value)
			{
				m_value = value;
				sendMessageTarget.SendMessage(onValueChangedMethodName);
			}
		}
	}
}
