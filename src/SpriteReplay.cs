/*
 * Button that restarts the current level. When visible and touched, it disables the resume and
 * main buttons, blinks for 0.3 seconds and plays the confirm sound. It then reloads the scene
 * whose build index is Global.m_currentGameLevel.
 */
using UnityEngine;

public class SpriteReplay : MonoBehaviour
{
	private SoundEffects m_soundEffects;
	
	private Billboard m_billboard;
	
	private SpriteRenderer m_renderer;
	private BoxCollider m_collider;

	private int m_branch;
	
	private bool m_bFlash;
	private float m_flashTime;

	private SpriteResume m_resume;
	private SpriteMain m_main;

	void Awake ()
	{
		m_soundEffects = GameObject.Find ("SoundEffects").GetComponent<SoundEffects>();
	
	}

	// Use this for initialization
	void Start ()
	{
		m_billboard = GetComponent<Billboard> ();

		m_renderer = GetComponent<SpriteRenderer> ();
		m_collider = GetComponent<BoxCollider> ();

		m_resume = GameObject.Find ("SpriteResume").GetComponent<SpriteResume> ();
		m_main = GameObject.Find ("SpriteMain").GetComponent<SpriteMain> ();

		Hide ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch (m_branch)
		{
		case 0:
		{
			if (m_renderer.enabled && m_billboard.m_touchSwipeDir == 0)
			{
				m_resume.Disable ();

				Hide ();
				// Disabling only the colliders of the other buttons keeps them visible but stops a
				// second touch during the blink.
				m_main.Disable ();

				StartFlash ();

				m_soundEffects.Play_ButtonConfirmed ();

				m_branch = 1;
			}
			break;
		}
			
		// Once the blink ends, LoadLevel is called again on each later frame until the scene
		// changes.
		case 1:
		{
			if (!m_bFlash)
			{
				Application.LoadLevel (Global.m_currentGameLevel);
			}
			break;
		}
			
		}
		
		// Cleared every frame, so a touch counts only during the frame it arrives.
		m_billboard.m_touchSwipeDir = -1;

		Flash ();
	}

	public void ShowUp ()
	{
		m_renderer.enabled = true;
		m_collider.enabled = true;
	}
	
	public void Hide ()
	{
		m_renderer.enabled = false;
		m_collider.enabled = false;
	}

	public void Disable ()
	{
		m_collider.enabled = false;
	}

	// Flash
	private void StartFlash ()
	{
		m_bFlash = true;
		m_flashTime = 0.3f;
	}
	
	private void EndFlash ()
	{
		m_bFlash = false;
		
		m_renderer.enabled = true;
	}
	
	private void Flash ()
	{
		if (!m_bFlash)
		{
			return;
		}
		
		if (m_renderer.enabled)
		{
			m_renderer.enabled = false;
		}
		else
		{
			m_renderer.enabled = true;
		}
		
		// The blink lasts 0.3 seconds; EndFlash then leaves the renderer enabled.
		if ((m_flashTime = m_flashTime - Time.deltaTime) <= 0.0f)
		{
			EndFlash ();
		}
	}
}
