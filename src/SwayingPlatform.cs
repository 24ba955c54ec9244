/*
 * Rocks the object back and forth around its forward axis at one degree per second. It turns
 * forward while m_swayBranch is 0 until the Euler z angle reaches 100, then turns back while it is
 * 1 until the angle falls to 80.
 */
using UnityEngine;

public class SwayingPlatform : MonoBehaviour
{
	bool	m_bSway	= false;
	int		m_swayBranch;
	float	m_swayAngle;
	Quaternion	m_swayStartRot;

	void Start()
	{
		// Copied so EndSway can put the platform back at its starting rotation.
		m_swayStartRot = new Quaternion(
				transform.rotation.x,
				transform.rotation.y,
				transform.rotation.z,
				transform.rotation.w);

		StartSway();
	}
	
	// Update is called once per frame
	void Update()
	{
		Sway();
	}

	public void StartSway()
	{
		m_bSway		= true;
		m_swayBranch = 0;
		m_swayAngle = 0;
	}

	public void EndSway()
	{
		m_bSway = false;
		transform.rotation = new Quaternion(
				m_swayStartRot.x,
				m_swayStartRot.y,
				m_swayStartRot.z,
				m_swayStartRot.w);
	}

	void Sway()
	{
		if (!m_bSway)
		{
			return;
		}

		switch (m_swayBranch) {
		case 0:
			transform.Rotate(Vector3.forward * 1 * Time.deltaTime);
			Quaternion q1 = transform.rotation;
			Vector3 v1 = q1.eulerAngles;
			if (v1.z >= 100)
			{
				m_swayBranch = 1;
			}
			break;

		case 1:
			transform.Rotate(Vector3.back * 1 * Time.deltaTime);
			if (transform.rotation.eulerAngles.z <= 80)
			{
				m_swayBranch = 0;
			}
			break;
		}
	}
}
