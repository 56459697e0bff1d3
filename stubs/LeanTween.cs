// Stand-in for the LeanTween tweening library: alpha tweens with a delay, driven by a hidden object.
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	internal GameObject m_target;
	internal float m_to;
	internal float m_time;
	internal float m_delay;
	internal float m_elapsed;
	internal float m_from;
	internal bool m_started;

	public LTDescr setDelay(float p_delay)
	{
		m_delay = p_delay;
		return this;
	}

	internal bool Advance(float p_deltaTime)
	{
		m_elapsed += p_deltaTime;
		if (m_target == null || m_elapsed < m_delay)
		{
			return m_target == null;
		}
		Renderer l_renderer = m_target.renderer;
		Color l_color = l_renderer.material.color;
		if (!m_started)
		{
			m_started = true;
			m_from = l_color.a;
		}
		float l_done = m_time > 0 ? Mathf.Clamp((m_elapsed - m_delay) / m_time, 0, 1) : 1;
		l_color.a = Mathf.Lerp(m_from, m_to, l_done);
		l_renderer.material.color = l_color;
		return l_done >= 1;
	}
}

public class LeanTween : MonoBehaviour
{
	private static LeanTween s_driver;
	private static List<LTDescr> s_tweens = new List<LTDescr>();

	public static LTDescr alpha(GameObject p_target, float p_to, float p_time)
	{
		if (s_driver == null)
		{
			s_tweens.Clear();
			s_driver = new GameObject("~LeanTween").AddComponent<LeanTween>();
		}
		LTDescr l_tween = new LTDescr();
		l_tween.m_target = p_target;
		l_tween.m_to = p_to;
		l_tween.m_time = p_time;
		s_tweens.Add(l_tween);
		return l_tween;
	}

	public static void cancel(GameObject p_target)
	{
		s_tweens.RemoveAll(l_tween => l_tween.m_target == p_target);
	}

	void Update()
	{
		foreach (LTDescr l_tween in s_tweens.ToArray())
		{
			if (l_tween.Advance(Time.deltaTime))
			{
				s_tweens.Remove(l_tween);
			}
		}
	}
}
