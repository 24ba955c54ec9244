/*
 * Shows collected stars as a row of sprites: Awake caches each renderer and tints it dim, and
 * ShowStarKey lights the first Global.m_starCount sprites in white.
 */
using UnityEngine;

public class StarKeys : MonoBehaviour
{
	public GameObject[] m_spriteObjects = null;
	SpriteRenderer[]	m_renderers;

	void Awake()
	{
		m_renderers = new SpriteRenderer[m_spriteObjects.Length];
		for (int i = 0; i < m_spriteObjects.Length; ++i)
		{
			m_renderers[i] = m_spriteObjects[i].GetComponent<SpriteRenderer>();
			m_renderers[i].color = new Color32(88, 88, 50, 255);
		}
	}

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void ShowStarKey()
	{
		for (int i = 0; i < m_spriteObjects.Length; ++i)
		{
			// With three sprites and a count of 2, indices 0 and 1 turn white and index 2 stays
			// dim.
			if (i < Global.m_starCount)
			{
				m_renderers[i].color = new Color32(255, 255, 255, 255);
			}
			else
			{
				m_renderers[i].color = new Color32(88, 88, 50, 255);
			}
		}
	}
}
