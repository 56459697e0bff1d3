using System;
using UnityEngine;

/// <summary>
/// The start: builds the in-game scene, then plays one frame for each line of standard input
/// ("N" first repeats the line N frames; comma-separated inputs held that frame), and prints the
/// game's state at the end of input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		SceneBuilder l_scene = SceneBuilder.Build();
		
		string l_line;
		while ((l_line = Console.ReadLine()) != null)
		{
			int l_frames = 1;
			string[] l_words = l_line.Trim().Split(' ', 2);
			if (int.TryParse(l_words[0], out l_frames))
			{
				l_line = l_words.Length > 1 ? l_words[1] : "";
			}
			else
			{
				l_frames = 1;
			}
			
			Input.Release();
			foreach (string l_part in l_line.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				Hold(l_part);
			}
			
			for (int l_i = 0; l_i < l_frames; l_i++)
			{
				PlayerLoop.RunFrame();
			}
		}
		
		HUDConrolScript l_hud = l_scene.m_hud.GetComponent<HUDConrolScript>();
		GameplayManagerScript l_manager = GameplayManagerScript.mInstance;
		Console.WriteLine("Score: " + l_hud.m_scoreText.text);
		Console.WriteLine("Lives: " + l_hud.m_livesText.text + " (" + l_manager.m_lives + ")");
		Console.WriteLine("Multiplier: " + l_hud.m_multiplerText.text);
		Console.WriteLine("Level: " + l_manager.GetCurrentLevel());
		Console.WriteLine("Substate: " + GameplaySubstatesManager.GetCurrentGameplaySubstate());
		Console.WriteLine("Paused: " + l_manager.IsPaused());
		if (Application.loadedLevelName != null)
		{
			Console.WriteLine("Loaded scene: " + Application.loadedLevelName);
		}
	}
	
	/// <summary>
	/// One input held this frame: "Joy X=1" sets an axis, a key name presses that key, anything
	/// else is a button name.
	/// </summary>
	public static void Hold(string p_input)
	{
		KeyCode l_key;
		int l_equals = p_input.IndexOf('=');
		if (l_equals > 0)
		{
			Input.SetAxis(p_input.Substring(0, l_equals).Trim(), float.Parse(p_input.Substring(l_equals + 1), System.Globalization.CultureInfo.InvariantCulture));
		}
		else if (Enum.TryParse(p_input, out l_key))
		{
			Input.SetKey(l_key);
		}
		else
		{
			Input.SetButton(p_input);
		}
	}
}
