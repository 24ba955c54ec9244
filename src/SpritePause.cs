/*
 * Pulses the visible pause sprite. Scale steps through 1.05, 1.1 and 1.0 times the start scale,
 * one step per frame, repeating.
 */
using UnityEngine;

public class SpritePause : MonoBehaviour
{
	private SpriteRenderer m_renderer;

	private int m_branch;

	private float m_scale;

	// Use this for initialization
	void Start ()
	{
		m_renderer = GetComponent<SpriteRenderer>();

		// Start scale taken from x and applied to all three axes.
		m_scale = transform.localScale.x;

		Hide ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!m_renderer.enabled)
		{
			return;
		}

		float scale;
		switch (m_branch)
		{
		case 0:
		{
			scale = m_scale * 1.05f;
			transform.localScale = new Vector3 (scale, scale, scale);
			m_branch = 1;
			break;
		}

		case 1:
		{
			scale = m_scale * 1.1f;
			transform.localScale = new Vector3 (scale, scale, scale);
			m_branch = 2;
			break;
		}

		case 2:
		{
			transform.localScale = new Vector3 (m_scale, m_scale, m_scale);
			m_branch = 0;
			break;
		}

		}
	}

	public void ShowUp ()
	{
		m_renderer.enabled = true;
	}

	public void Hide ()
	{
		m_renderer.enabled = false;
	}
}
