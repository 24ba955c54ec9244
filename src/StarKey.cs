using UnityEngine;

public class StarKey : MonoBehaviour
{
	bool	m_bChecked;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter(Collider c)
	{
		// Only the player's box collider counts, and m_bChecked makes the star award happen once
		// per key.
		if (c.tag == "Player" && c.GetType() == typeof(BoxCollider) && !m_bChecked)
		{
			c.GetComponent<Player>().GetStar();

			// Stop and Clear before Play restart the sparkle from empty rather than adding to
			// running particles.
			transform.Find("PS_Sparkle").particleSystem.Stop();
			transform.Find("PS_Sparkle").particleSystem.Clear();
			transform.Find("PS_Sparkle").particleSystem.Play();
			m_bChecked = true;
		}
	}
}
