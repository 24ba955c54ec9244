/*
 * Turns this sprite into a pause button. When the Billboard on the same object reports a tap while
 * the sprite is visible, the sprite hides and the pause, resume, replay and main sprites appear,
 * with a click sound. ShowUp and Hide switch the renderer and collider together and set
 * Global.m_bPause, so hiding this sign pauses the game and showing it unpauses.
 */
using UnityEngine;

public class SpriteSign : MonoBehaviour
{
	SoundEffects	m_soundEffects;
	Billboard		m_billboard;
	SpriteRenderer	m_renderer;
	BoxCollider		m_collider;

	SpritePause		m_pause;
	SpriteResume	m_resume;
	SpriteReplay	m_replay;
	SpriteMain		m_main;


	void Awake()
	{
		m_soundEffects = GameObject.Find("SoundEffects").GetComponent<SoundEffects>();
	}

	// Use this for initialization
	void Start()
	{
		m_billboard = GetComponent<Billboard>();
		m_renderer = GetComponent<SpriteRenderer>();
		m_collider = GetComponent<BoxCollider>();

		m_pause = GameObject.Find("SpritePause").GetComponent<SpritePause>();
		m_resume = GameObject.Find("SpriteResume").GetComponent<SpriteResume>();
		m_replay = GameObject.Find("SpriteReplay").GetComponent<SpriteReplay>();
		m_main = GameObject.Find("SpriteMain").GetComponent<SpriteMain>();
	}
	
	// Update is called once per frame
	void Update()
	{
		if (m_billboard.m_touchSwipeDir == (int)Swipe.Tap && m_renderer.enabled)
		{
			Hide();
			m_pause.ShowUp();
			m_resume.ShowUp();
			m_replay.ShowUp();
			m_main.ShowUp();

			m_soundEffects.Play_ButtonPressed();
		}

		// Cleared every frame so each tap is acted on once, and taps made while the sprite is
		// hidden are dropped.
		m_billboard.m_touchSwipeDir = -1;
	}

	public void ShowUp()
	{
		Global.m_bPause = false;
		m_renderer.enabled = true;
		m_collider.enabled = true;
	}

	public void Hide()
	{
		Global.m_bPause = true;
		m_renderer.enabled = false;
		m_collider.enabled = false;
	}
}
