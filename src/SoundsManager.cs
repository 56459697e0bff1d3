using UnityEngine;
using System.Collections;

/// <summary>
/// Music by track number and the game's effects, each played only when the settings allow it.
/// </summary>
public class SoundsManager : MonoBehaviour
{
	public AudioSource m_musicSource;
	public AudioSource m_effectsSource;
	public AudioSource m_chargeSource;
	
	public AudioClip[] m_musicTracks;
	public AudioClip m_pauseOnClip;
	public AudioClip m_pauseOffClip;
	
	public float m_musicVolume = 1.0f;
	public float m_backgroundMusicVolume = 0.3f;
	public float m_musicFadeOutTime = 2.0f;
	
	private bool m_musicFadingOut = false;
	
	public void PlayMusicTrack(int p_track)
	{
		if (ApplicationInitialSetup.s_musicEnabled)
		{
			StartCoroutine(PlayMusicAfterFadeOut(m_musicTracks[p_track - 1]));
		}
	}
	
	IEnumerator PlayMusicAfterFadeOut(AudioClip p_clip)
	{
		while (m_musicFadingOut)
		{
			yield return null;
		}
		
		m_musicSource.clip = p_clip;
		m_musicSource.volume = m_musicVolume;
		m_musicSource.loop = true;
		m_musicSource.Play();
	}
	
	public bool IsMusicPlaying()
	{
		return m_musicSource.isPlaying && !m_musicFadingOut;
	}
	
	public void StopMusicSlowly()
	{
		if (m_musicSource.isPlaying && !m_musicFadingOut)
		{
			m_musicFadingOut = true;
			StartCoroutine(FadeOutMusic());
		}
	}
	
	IEnumerator FadeOutMusic()
	{
		while (m_musicSource.volume > 0.0f)
		{
			m_musicSource.volume -= m_musicVolume * Time.deltaTime / m_musicFadeOutTime;
			yield return null;
		}
		
		m_musicSource.Stop();
		m_musicFadingOut = false;
	}
	
	public void PutMusicToBackground()
	{
		m_musicSource.volume = m_backgroundMusicVolume;
	}
	
	public void BringMusicFromBackground()
	{
		m_musicSource.volume = m_musicVolume;
	}
	
	public void PlayPauseOnSound()
	{
		PlayEffect(m_pauseOnClip);
	}
	
	public void PlayPauseOffSound()
	{
		PlayEffect(m_pauseOffClip);
	}
	
	private void PlayEffect(AudioClip p_clip)
	{
		if (ApplicationInitialSetup.s_soundsEnabled)
		{
			m_effectsSource.PlayOneShot(p_clip);
		}
	}
	
	public void PlayChargeSound()
	{
		if (ApplicationInitialSetup.s_soundsEnabled)
		{
			m_chargeSource.Play();
		}
	}
	
	public void StopChargeSound()
	{
		m_chargeSource.Stop();
	}
	
	public void ResetSoundsOnLevelChange()
	{
		Reset();
	}
	
	public void Reset()
	{
		m_effectsSource.Stop();
		StopChargeSound();
	}
}
