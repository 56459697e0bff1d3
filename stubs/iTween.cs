// Stand-in for the iTween tweening library: colour and alpha tweens of a target's renderers.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Color m_to;
	private bool m_alphaOnly;
	private float m_time;
	private bool m_ignoreTimeScale;
	private float m_elapsed;
	private Renderer[] m_renderers;
	private Color[] m_from;

	public static void ColorTo(GameObject p_target, Hashtable p_args)
	{
		Begin(p_target, (Color)p_args["color"], false, (float)p_args["time"], p_args.ContainsKey("ignoretimescale") && (bool)p_args["ignoretimescale"]);
	}

	public static void FadeTo(GameObject p_target, float p_alpha, float p_time)
	{
		Begin(p_target, new Color(0, 0, 0, p_alpha), true, p_time, false);
	}

	public static void FadeFrom(GameObject p_target, float p_alpha, float p_time)
	{
		Renderer l_renderer = p_target.GetComponentInChildren<Renderer>();
		float l_alpha = l_renderer != null ? l_renderer.material.color.a : 1;
		SetAlpha(p_target, p_alpha);
		Begin(p_target, new Color(0, 0, 0, l_alpha), true, p_time, false);
	}

	private static void SetAlpha(GameObject p_target, float p_alpha)
	{
		foreach (Renderer l_renderer in p_target.GetComponentsInChildren<Renderer>())
		{
			Color l_color = l_renderer.material.color;
			l_color.a = p_alpha;
			l_renderer.material.color = l_color;
		}
	}

	private static void Begin(GameObject p_target, Color p_to, bool p_alphaOnly, float p_time, bool p_ignoreTimeScale)
	{
		iTween l_previous = p_target.GetComponent<iTween>();
		if (l_previous != null)
		{
			Destroy(l_previous);
		}
		if (p_time <= 0)
		{
			SetAlpha(p_target, p_to.a);
			return;
		}
		iTween l_tween = p_target.AddComponent<iTween>();
		l_tween.m_to = p_to;
		l_tween.m_alphaOnly = p_alphaOnly;
		l_tween.m_time = p_time;
		l_tween.m_ignoreTimeScale = p_ignoreTimeScale;
	}

	void Update()
	{
		if (m_renderers == null)
		{
			m_renderers = GetComponentsInChildren<Renderer>();
			m_from = new Color[m_renderers.Length];
			for (int l_i = 0; l_i < m_renderers.Length; l_i++)
			{
				m_from[l_i] = m_renderers[l_i].material.color;
			}
		}
		// With ignoretimescale the stub adds Time.fixedDeltaTime per frame, where iTween measures
		// real time. It also blends linearly and reads only the color, time and ignoretimescale
		// keys, ignoring easetype or delay.
		m_elapsed += m_ignoreTimeScale ? Time.fixedDeltaTime : Time.deltaTime;
		for (int l_i = 0; l_i < m_renderers.Length; l_i++)
		{
			Color l_to = m_to;
			if (m_alphaOnly)
			{
				l_to = m_from[l_i];
				l_to.a = m_to.a;
			}
			m_renderers[l_i].material.color = Color.Lerp(m_from[l_i], l_to, m_elapsed / m_time);
		}
		if (m_elapsed >= m_time)
		{
			Destroy(this);
		}
	}
}
