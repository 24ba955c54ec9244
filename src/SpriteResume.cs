/*
 * Button that closes the pause menu. When visible and touched, it hides itself, disables the
 * replay and main buttons and blinks for 0.3 seconds. It then shows the sign sprite and hides the
 * pause sprite and all three buttons, including itself. It returns to branch 0 so it works again
 * the next time the menu opens.
 */
using UnityEngine;

public class SpriteResume : MonoBehaviour
{
	private SoundEffects m_soundEffects;

	private Billboard m_billboard;
	
	private SpriteRenderer m_renderer;
	private BoxCollider m_collider;

	private int m_branch;

	private bool m_bFlash;
	private float m_flashTime;

	private SpriteSign m_sign;
	private SpritePause m_pause;
	private SpriteReplay m_replay;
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

		m_sign = GameObject.Find ("SpriteSign").GetComponent<SpriteSign> ();
		m_pause = GameObject.Find ("SpritePause").GetComponent<SpritePause> ();
		m_replay = GameObject.Find ("SpriteReplay").GetComponent<SpriteReplay> ();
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
			// The renderer check means only a visible button responds to a touch.
			if (m_renderer.enabled && m_billboard.m_touchSwipeDir == 0)
			{
				Hide ();
				m_replay.Disable ();
				m_main.Disable ();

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
				// Runs once the blink is over.
				m_sign.ShowUp ();
				m_pause.Hide ();
				// Needed again because EndFlash re-enabled the renderer.
				Hide ();
				m_replay.Hide ();
				m_main.Hide ();

				m_branch = 0;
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
		
		// The blink lasts 0.3 seconds, and the menu closes only after it ends.
		if ((m_flashTime = m_flashTime - Time.deltaTime) <= 0.0f)
		{
			EndFlash ();
		}
	}
}
