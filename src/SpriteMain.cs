/*
 * Button that returns to the "Title" scene. It starts hidden. When visible and touched, it
 * disables the other buttons, blinks for 0.3 seconds, plays the confirm sound, then loads the
 * scene.
 */
using UnityEngine;

public class SpriteMain : MonoBehaviour
{
	private SoundEffects m_soundEffects;
	
	private Billboard m_billboard;
	
	private SpriteRenderer m_renderer;
	private BoxCollider m_collider;

	/// <summary>
	/// 0 waits for a touch; 1 waits for the blink to end before loading.
	/// </summary>
	private int m_branch;
	
	private bool m_bFlash;
	private float m_flashTime;

	private SpriteResume m_resume;
	private SpriteReplay m_replay;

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
		m_replay = GameObject.Find ("SpriteReplay").GetComponent<SpriteReplay> ();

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
				m_replay.Disable ();

				Hide ();
				
				// Hide runs first, but the blink toggles the renderer, so the button stays visible
				// while blinking.
				StartFlash ();
				
				m_soundEffects.Play_ButtonConfirmed ();
				
				m_branch = 1;
			}
			break;
		}
		
		case 1:
		{
			if (!m_bFlash)
			{
				Application.LoadLevel ("Title");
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
	
	/// <summary>
	/// Leaves the button visible but untouchable.
	/// </summary>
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
		
		// Toggles once per frame, so the blink rate follows the frame rate: about 18 toggles in
		// 0.3 s at 60 fps.
		if (m_renderer.enabled)
		{
			m_renderer.enabled = false;
		}
		else
		{
			m_renderer.enabled = true;
		}
		
		if ((m_flashTime = m_flashTime - Time.deltaTime) <= 0.0f)
		{
			EndFlash ();
		}
	}
}
