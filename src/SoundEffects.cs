/*
 * Loads five sound clips from Resources and gives each its own AudioSource on this object. Callers
 * play and stop them through named wrappers. Awake must run before any wrapper is used, or the
 * sources are still null and the calls do nothing. Play sounds nothing while
 * Global.m_bSoundEffects is false. PlayOneShot lets repeated triggers overlap instead of
 * restarting the clip.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class SoundEffects : MonoBehaviour
{
	private AudioClip m_acButtonPressed;
	private AudioClip m_acButtonConfirmed;
	private AudioClip m_acGotItem;
	private AudioClip m_acApplaud;
	private AudioClip m_acScream;

	private AudioSource m_asButtonPressed;
	private AudioSource m_asButtonConfirmed;
	private AudioSource m_asGotItem;
	private AudioSource m_asApplaud;
	private AudioSource m_asScream;

	void Awake ()
	{
		// Button pressed
		m_acButtonPressed = Resources.Load ("Sounds/Sound01") as AudioClip;
		// A separate source per clip, added by type name, so each sound keeps its own volume and
		// can be stopped on its own.
		m_asButtonPressed = gameObject.AddComponent ("AudioSource") as AudioSource;
		// A minimum distance of 100 keeps the sound at full volume within 100 units of the
		// listener.
		m_asButtonPressed.minDistance = 100;
		m_asButtonPressed.clip = m_acButtonPressed;
		m_asButtonPressed.volume = 1.0f;

		// Button confirmed
		m_acButtonConfirmed = Resources.Load ("Sounds/Sound02") as AudioClip;
		m_asButtonConfirmed = gameObject.AddComponent ("AudioSource") as AudioSource;
		m_asButtonConfirmed.minDistance = 100;
		m_asButtonConfirmed.clip = m_acButtonConfirmed;
		m_asButtonConfirmed.volume = 1.0f;

		// Got item
		m_acGotItem = Resources.Load ("Sounds/Sound22") as AudioClip;
		m_asGotItem = gameObject.AddComponent ("AudioSource") as AudioSource;
		m_asGotItem.minDistance = 100;
		m_asGotItem.clip = m_acGotItem;
		m_asGotItem.volume = 1.0f;

		// Applaud
		m_acApplaud = Resources.Load ("Sounds/Applaud_fix01") as AudioClip;
		m_asApplaud = gameObject.AddComponent ("AudioSource") as AudioSource;
		m_asApplaud.minDistance = 100;
		m_asApplaud.clip = m_acApplaud;
		// Applause is the only clip played below full volume.
		m_asApplaud.volume = 0.8f;

		// Scream
		m_acScream = Resources.Load ("Sounds/SCREAM_P_fix01") as AudioClip;
		m_asScream = gameObject.AddComponent ("AudioSource") as AudioSource;
		m_asScream.minDistance = 100;
		m_asScream.clip = m_acScream;
		m_asScream.volume = 1.0f;

	}
	
	// Update is called once per frame
	void Update ()
	{

	
	}

	public void Play (AudioSource audioSource)
	{
		// Null sources and disabled sound effects both give silence rather than an error.
		if (audioSource != null)
		{
			if (Global.m_bSoundEffects)
			{
				audioSource.PlayOneShot (audioSource.clip, audioSource.volume);
			}
		}
	}

	public bool IsPlaying (AudioSource audioSource)
	{
		if (audioSource != null)
		{
			return audioSource.isPlaying;
		}

		// A null source reports not playing.
		return false;
	}

	public void Stop (AudioSource audioSource)
	{
		if (audioSource != null)
		{
			audioSource.Stop();
		}
	}

	public void Play_ButtonPressed ()
	{
		Play (m_asButtonPressed);
	}

	public void Stop_ButtonPressed ()
	{
		Stop (m_asButtonPressed);
	}

	public void Play_ButtonConfirmed()
	{
		Play (m_asButtonConfirmed);
	}
	
	public void Stop_ButtonConfirmed()
	{
		Stop (m_asButtonConfirmed);
	}

	public void Play_GotItem()
	{
		Play (m_asGotItem);
	}
	
	public void Stop_GotItem()
	{
		Stop (m_asGotItem);
	}

	public void Play_Applaud()
	{
		Play (m_asApplaud);
	}
	
	public void Stop_Applaud()
	{
		Stop (m_asApplaud);
	}

	public void Play_Scream()
	{
		Play (m_asScream);
	}
	
	public void Stop_Scream()
	{
		Stop (m_asScream);
	}
	
}
