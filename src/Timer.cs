/*
 * Counts play time while running and draws it as six digit sprites for minutes, seconds and
 * hundredths. Update watches Global.m_bPause: on pausing it banks the time so far in
 * m_lastPlayTime, and on resuming it restarts the clock. Play time is therefore the time since the
 * last StartTimer plus the banked amount.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	public Sprite[]		m_spriteNumbers = null;
	public GameObject[]	m_spriteObjects = null;
	SpriteRenderer[]	m_renderers;

	bool	m_bTimer;
	float	m_startTime;
	[HideInInspector]
	public float m_playTime;
	float	m_lastPlayTime;

	bool	m_bPause = false;

	void Awake()
	{
		m_renderers = new SpriteRenderer[m_spriteObjects.Length];
		for (int i = 0; i < m_spriteObjects.Length; ++i)
		{
			m_renderers[i] = m_spriteObjects[i].GetComponent<SpriteRenderer>();
		}
	}

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
		if (Global.m_bPause)
		{
			if (!m_bPause)
			{
				m_bPause	  = true;
				m_lastPlayTime = m_playTime;
			}
	
			return;
		}
		else
		{
			if (m_bPause)
			{
				m_bPause = false;
				if (m_bTimer)
				{
					StartTimer();
				}
			}
		}

		_Timer();
	}

	public void StartTimer()
	{
		m_bTimer	 = true;
		m_startTime = Time.time;
	}

	public void EndTimer()
	{
		m_bTimer = false;
	}

	void _Timer()
	{
		if (!m_bTimer)
		{
			return;
		}

		m_playTime = Time.time - m_startTime + m_lastPlayTime;
		// Capped just under an hour so minutes stay two digits; the display stops at 59:59:99.
		float max = 3600 - 0.01f;
		if (m_playTime > max)
		{
			m_playTime = max;
		}
		
		ShowTimer(m_playTime);
	}

	int IntParse(char value)
	{
		return value - '0';
	}

	public void ShowTimer(float playTime)
	{
		int min = (int)(playTime / 60);
		int sec = (int)(playTime % 60);
		int mil = (int)(Mathf.Floor(playTime*100) % 100);

		// For 75.25 seconds this gives "01:15:25"; indices 2 and 5 are the colons, so the six
		// digits are taken from 0, 1, 3, 4, 6 and 7.
		string str = string.Format("{0:00}:{1:00}:{2:00}", min, sec, mil);
		m_renderers[0].sprite = m_spriteNumbers[IntParse(str[0])];
		m_renderers[1].sprite = m_spriteNumbers[IntParse(str[1])];
		m_renderers[2].sprite = m_spriteNumbers[IntParse(str[3])];
		m_renderers[3].sprite = m_spriteNumbers[IntParse(str[4])];
		m_renderers[4].sprite = m_spriteNumbers[IntParse(str[6])];
		m_renderers[5].sprite = m_spriteNumbers[IntParse(str[7])];
	}
}
