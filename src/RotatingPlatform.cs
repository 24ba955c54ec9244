/*
 * Spins the platform about its up axis and can move it to m_destination and back, carrying the
 * player along. Only the player's BoxCollider counts. Each collision-stay frame it passes this
 * frame's angle or offset to Player. m_moveBranch tracks the trip: 0 at start, 1 sent to the
 * destination, 2 sent back. The return needs m_bMoveBackEnable and for the player to have left the
 * platform once after the first trip began.
 */
using UnityEngine;

public class RotatingPlatform : MonoBehaviour
{
	public bool m_bRotateEnable = true;
	public Transform m_destination;
	public bool m_bMoveEnable;
	public bool m_bMoveBackEnable;

	/// <summary>
	/// Offset of the latest move step. EndMove zeroes it, so a stopped platform passes no movement.
	/// </summary>
	private Vector3 m_moveOffset = Vector3.zero;

	private Vector3 m_initPos;

	private float m_rotateSpeed = 30.0f;

	private bool m_bRotate;

	/// <summary>
	/// Angle of this frame's rotation, for example 0.5 degrees at 60 fps and 30 degrees per second.
	/// </summary>
	private float m_rotateAngle;

	private bool m_bRotatePlayerInside;

	private float m_moveSpeed = 0.8f;

	private bool m_bMoveBackEnable2;

	private bool m_bMove;

	private int m_moveBranch;

	private Vector3 m_moveTarget;
	
	// Use this for initialization
	void Start ()
	{
		m_initPos = transform.position;
		StartRotate ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		Rotate ();
		Move ();
	
	}

	void OnTriggerEnter (Collider c)
	{
		if (c.tag == "Player" && c.GetType () == typeof(BoxCollider))
		{
			m_bRotatePlayerInside = true;

			// A new trip can't begin while the platform is already moving.
			if (m_bMoveEnable && !m_bMove)
			{
				switch (m_moveBranch)
				{
				case 0:
				{
					StartMove (m_destination.position);
					m_moveBranch = 1;
					break;
				}

				case 1:
				{
					if (m_bMoveBackEnable && m_bMoveBackEnable2)
					{
						StartMove (m_initPos);
						m_moveBranch = 2;
					}
					break;
				}

				case 2:
					break;
				}
			}
		}
	}

	void OnTriggerExit (Collider c)
	{
		if (c.tag == "Player" && c.GetType () == typeof(BoxCollider))
		{
			m_bRotatePlayerInside = false;
		}
	}

	// Rotate
	public void StartRotate ()
	{
		if (m_bRotateEnable)
		{
			m_bRotate = true;
		}
	}
	
	public void EndRotate ()
	{
		m_bRotate = false;
	}

	void Rotate ()
	{
		if (!m_bRotate)
		{
			return;
		}

		m_rotateAngle = Time.deltaTime * m_rotateSpeed;
		transform.Rotate(Vector3.up * m_rotateAngle);
	}

	// Move
	public void StartMove (Vector3 target)
	{
		m_bMove = true;
		m_moveTarget = target;
	}

	public void EndMove ()
	{
		m_bMove = false;
		m_moveOffset = Vector3.zero;
	}

	void Move ()
	{
		if (!m_bMove)
		{
			return;
		}

		// MoveTowards never overshoots and lands exactly on the target, so the equality check
		// below does end the move.
		Vector3 newPos = Vector3.MoveTowards (transform.position, m_moveTarget, m_moveSpeed * Time.deltaTime);
		m_moveOffset = newPos - transform.position;
		transform.position = newPos;


		if (newPos == m_moveTarget)
		{
			EndMove ();
		}

	}

	void OnCollisionStay (Collision c)
	{
		if (c.collider.tag == "Player" && c.collider.GetType () == typeof (BoxCollider))
		{

			if (m_bRotate && m_bRotatePlayerInside)
			{
				c.gameObject.GetComponent<Player>().StayOnRotatingPlatform (transform.position, m_rotateAngle);
			}

			if (m_bMove)
			{
				c.gameObject.GetComponent<Player>().StayOnRotatingPlatform (m_moveOffset);
			}
		}

	}

	void OnCollisionExit (Collision c)
	{
		if (c.collider.tag == "Player" && c.collider.GetType () == typeof(BoxCollider))
		{
			if (m_moveBranch == 1)
			{
				// Leaving after the outbound trip arms the return. Leaving after the return resets
				// the branch to 0, so the cycle can repeat.
				m_bMoveBackEnable2 = true;
			}
			else
			{
				if (m_moveBranch == 2)
				{
					m_bMoveBackEnable2 = false;
					m_moveBranch = 0;
				}

			}
		}

	}
}
