/*
 * Static hooks that write one tagged line with the level number to the Unity log, one hook for
 * each kind of level event; they keep no state.
 */
using UnityEngine;

/// <summary>
/// Logs the game's analytics events.
/// </summary>
public class AnaliticsScript : MonoBehaviour
{
	public static void StartedLevel(int p_level)
	{
		Debug.Log("AnaliticsScript:: StartedLevel " + p_level);
	}
	
	public static void GameOverOnLevel(int p_level)
	{
		Debug.Log("AnaliticsScript:: GameOverOnLevel " + p_level);
	}
	
	public static void LiveLostOnLevel(int p_level)
	{
		Debug.Log("AnaliticsScript:: LiveLostOnLevel " + p_level);
	}
}
