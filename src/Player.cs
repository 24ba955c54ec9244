/*
 * Moves and animates the player character and runs the sequence from reaching the goal to loading
 * the next level. Update first handles pausing: when Global.m_bPause is set it freezes the
 * rigidbody once and skips everything else. Otherwise it calls Run, Walk, AutoGuide and MoveUp in
 * turn, and each does nothing unless its flag was set by the matching public Start method.
 * Entering the "GoalPoint" trigger with three stars starts the auto-guide, which turns the player
 * toward the goal. On arrival, the auto-guide ends the walk, plays a celebration, starts the jet
 * and begins the rise that leads to the next level.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	/// <summary>
	/// Parallel to Global.m_ModelNames. Only the entry at Global.m_currentModelNo is activated, and
	/// only that one supplies m_animator.
	/// </summary>
	private Transform[] m_players;

	private Animator m_animator;

	/// <summary>
	/// Shared by Run and Walk. Both move the player along its forward axis by m_speed * deltaTime,
	/// so walking at 0.5 covers half a unit per second.
	/// </summary>
	private float m_speed;

	private bool m_bRun;

	private bool m_bWalk;

	private bool m_bAutoGuide;

	private Transform m_goalTarget;

	private JetEngine m_jetEngine;

	private bool m_bMoveUp;

	/// <summary>
	/// Phase of MoveUp, from 0 to 3. StartMoveUp resets it to 0, and each phase advances to the
	/// next when its condition is met.
	/// </summary>
	private int m_moveUpBranch;
	private float m_moveUpDelay;
	private float m_moveUpSpeed;

	[HideInInspector]
	public StarKeys m_starKeys;

	[HideInInspector]
	public Timer m_timer;

	[HideInInspector]

	public Timer m_bestTimer;

	[HideInInspector]
	public SoundEffects m_soundEffects;

	private Music m_music;

	/// <summary>
	/// Set when the goal unlocks a model. It is copied to Global.m_currentModelNo only when the
	/// level changes, so the new model first appears in the next level.
	/// </summary>
	private int m_currentModelNo = -1; //-1: No unlock, 0, 1, 2

	private GameObject m_camera;
	private CameraFollow m_cameraFollow;

	private Vector3 m_savedVelocity;
	private Vector3 m_savedAngularVelocity;
	private bool m_bPause;

	private Messages m_messages;

	/// <summary>
	/// Set on entering a "Grounded" trigger; nothing here clears it again.
	/// </summary>
	private bool m_bGrounded;

	void Awake ()
	{
		// Find all players
		m_players = new Transform[Global.m_ModelNames.Length];
		for (int i = 0; i < m_players.Length; i++)
		{
			// Find returns null for a missing child. Such entries stay null and are skipped, so
			// m_animator stays unset if the current model is missing.
			m_players[i] = transform.Find(Global.m_ModelNames[i]);
			if (m_players[i] != null)
			{
				if (i == Global.m_currentModelNo)
				{
					m_players[i].gameObject.SetActive(true);
					m_animator = m_players[i].gameObject.GetComponent<Animator >();
				}
				else
				{
					m_players[i].gameObject.SetActive(false);
				}
				
			}
		}

		// Every lookup in Awake is by scene object name, so a missing or renamed object throws
		// here.
		m_goalTarget = GameObject.Find("Arc001").transform;
		m_jetEngine = m_goalTarget.Find("JetEngine").GetComponent<JetEngine>();

		m_camera = GameObject.Find("Main Camera");
		m_cameraFollow = m_camera.GetComponent<CameraFollow>();

		m_starKeys = GameObject.Find ("StarKeys").GetComponent<StarKeys> ();
		m_timer = GameObject.Find ("Timer").GetComponent<Timer> ();
		m_bestTimer = GameObject.Find ("BestTimer").GetComponent<Timer> ();
		m_soundEffects = GameObject.Find ("SoundEffects").GetComponent<SoundEffects> ();
		m_music = GameObject.Find ("Music").GetComponent<Music> ();

		m_messages = GameObject.Find ("Messages").GetComponent<Messages> ();

	}

	// Use this for initialization
	void Start ()
	{
		m_bestTimer.ShowTimer (Global.m_bestTimeLevels [Global.m_currentGameLevel]);

		m_music.Play ();

	}
	
	// Update is called once per frame
	void Update ()
	{
		// The local m_bPause mirrors the global flag, so RigidbodyPause and RigidbodyResume each
		// run once per transition rather than every frame.
		if (Global.m_bPause)
		{
			if (!m_bPause)
			{
				m_bPause = true;
				RigidbodyPause ();
			}
			return;
		}

		if (m_bPause)
		{
			m_bPause = false;
			RigidbodyResume();
		}

		// AutoGuide only rotates the player, so it relies on Walk still being active to carry the
		// player forward to the goal.
		Run ();

		Walk ();

		AutoGuide ();

		MoveUp ();

	
	}

	// Run
	public void StartRun ()
	{
		m_bRun = true;
		// Twice the walking speed. The model switch below has empty cases, so no animation is
		// started for running.
		m_speed = 1.0f;
		switch (Global.m_currentModelNo)
		{
		case 0:
		{
			break;
		}
		case 1:
		{
			break;
		}
		case 2:
		{
			break;
		}
		}
	}

	public void EndRun ()
	{
		m_bRun = false;
		Idle ();
	}

	private void Run ()
	{
		if (!m_bRun)
		{
			return;
		}

		transform.position = transform.position + transform.forward * m_speed * Time.deltaTime;
	}

	// Walk
	public void StartWalk ()
	{
		m_bWalk = true;
		// The play time measured from here is what EndWalk compares with the stored best time.
		m_timer.StartTimer ();
		m_speed = 0.5f;
		switch (Global.m_currentModelNo)
		{
		case 0:
		{
			m_animator.Play ("02_Basic Walk", -1, 0.0f);
			break;
		}
		case 1:
		{
			m_animator.Play ("02_Basic Walk", -1, 0.0f);
			break;
		}
		case 2:
		{
			m_animator.Play ("02_Basic Walk", -1, 0.0f);
			break;
		}
		}
	}
	
	public void EndWalk ()
	{
		m_bWalk = false;
		m_timer.EndTimer ();

		// A stored 0 means no best time yet. For example, stored 42.5 and played 40.1 gives a new
		// best that is saved, shown and announced.
		if (Global.m_bestTimeLevels [Global.m_currentGameLevel] == 0.0f || m_timer.m_playTime < Global.m_bestTimeLevels [Global.m_currentGameLevel])
		{
			Global.m_bestTimeLevels [Global.m_currentGameLevel] = m_timer.m_playTime;
			Global.SaveData ();
			m_bestTimer.ShowTimer (m_timer.m_playTime);
			m_messages.StartNew ();
		}
		Idle ();
	}
	
	private void Walk ()
	{
		if (!m_bWalk)
		{
			return;
		}
		
		transform.position = transform.position + transform.forward * m_speed * Time.deltaTime;
	}

	// Auto guide to goal
	public void StartAutoGuide ()
	{
		m_bAutoGuide = true;
	}

	public void EndAutoGuide ()
	{
		m_bAutoGuide = false;
	}

	private void AutoGuide ()
	{
		if (!m_bAutoGuide)
		{
			return;
		}

		// Uses the player's own height, so the turn stays horizontal and the arrival distance
		// ignores height.
		Vector3 targetPos = new Vector3 (m_goalTarget.position.x, transform.position.y, m_goalTarget.position.z);
		// With t = deltaTime, each frame closes that fraction of the remaining angle, about 1/60
		// at 60 fps.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetPos - transform.position), Time.deltaTime * 1.0f);
	
		if (Vector3.Distance (transform.position, targetPos) < 0.1f)
		{
			// EndWalk calls Idle, which plays a random idle. The celebration below must come after
			// it, or the idle would replace the celebration.
			EndWalk ();
			switch (Global.m_currentModelNo)
			{
			case 0:
			{
				m_animator.Play ("Awesome", -1, 0.0f);
				break;
			}
			case 1:
			{
				m_animator.Play ("TakeABow", -1, 0.0f);
				break;
			}
			case 2:
			{
				m_animator.Play ("AirKiss", -1, 0.0f);
				break;
			}
			}
			// Clearing the flag makes the arrival branch run only once.
			EndAutoGuide ();
			m_jetEngine.StartJet ();
			StartMoveUp ();
		}


	}


	// Move up
	public void StartMoveUp ()
	{
		m_bMoveUp = true;
		m_moveUpBranch = 0;
	}

	public void EndMoveUp ()
	{
		m_bMoveUp = false;
	}

	void MoveUp ()
	{
		
		if (!m_bMoveUp)
		{
			return;
		}

		switch (m_moveUpBranch)
		{
		case 0:
		{
			// Phase 0 waits until the jet engine's start and end markers are within 0.01 of each
			// other in local position.
			float dist = Vector3.Distance (m_jetEngine.m_startPos.localPosition, m_jetEngine.m_endPos.localPosition);
			if (dist < 0.01f)
			{
				m_moveUpDelay = 1.0f;
				m_moveUpBranch = 1;
			}
			break;

		}

		case 1:
		{
			// A countdown of 1 second, set in phase 0, after which rising begins at speed 1.
			if ((m_moveUpDelay = m_moveUpDelay - Time.deltaTime) < 0.0f)
			{
				m_moveUpSpeed = 1.0f;
				m_moveUpBranch = 2;
			}
			break;
		}
			
		case 2:
		{
			Up ();
			// Above a height of 4 the camera stops following and looking at the player, and the
			// rise speeds up to 3.5.
			if (transform.position.y > 4.0f)
			{
				m_cameraFollow.TurnOffFollow ();
				m_cameraFollow.TurnOffLookAt ();
				m_moveUpSpeed = 3.5f;
				m_moveUpBranch = 3;
			}
			break;
		}
		
		case 3:
		{
			Up ();
			if (transform.position.y > 12.0f)
			{
				Global.m_currentGameLevel++;
				// For example, finishing level 3 with unlock 3 makes the current level 4, and
				// unlock becomes 4 and is saved. The unlock is raised before the wrap below resets
				// the current level to 1.
				if (Global.m_currentGameLevel > Global.m_unlockGameLevel)
				{
					Global.m_unlockGameLevel++;
					Global.SaveData();
				}

				if (Global.m_currentGameLevel > Global.MAX_GAME_LEVEL)
				{
					Global.m_currentGameLevel = 1;
				}

				if (m_currentModelNo != -1)
				{
					Global.m_currentModelNo = m_currentModelNo;
				}
				// Loads the scene whose build index equals the level number.
				Application.LoadLevel (Global.m_currentGameLevel);
			}
			break;
		}
		}

	}

	void Up ()
	{
		Vector3 offset = transform.up * m_moveUpSpeed * Time.deltaTime;
		transform.position += offset;
		// The goal target is moved by the same offset, so it rises together with the player.
		m_goalTarget.position += offset;
	}

	// Turn
	public void TurnLeft ()
	{
		if (m_bAutoGuide)
		{
			return;
		}

		// 600 degrees per second. Turning is ignored during auto-guide so manual steering does not
		// fight the Slerp.
		transform.Rotate (Vector3.up * 600 * Time.deltaTime, Space.Self);
	}
	
	public void TurnRight ()
	{
		if (m_bAutoGuide)
		{
			return;
		}

		transform.Rotate (-Vector3.up * 600 * Time.deltaTime, Space.Self);
	}

	// Idle
	public void Idle ()
	{
		string animName = string.Empty;
		// The integer Random.Range excludes its upper bound, giving 0, 1 or 2.
		int randNo = Random.Range (0, 3);

		switch (Global.m_currentModelNo)
		{
		case 0:
		{
			switch (randNo)
			{
			case 0:
			{
				animName = "02_Natural";
				break;
			}
			
			case 1:
			{
				animName = "Get Angry";
				break;
			}
			
			case 2:
			{
				animName = "Laugh";
				break;
			}		
			}
			break;
		}
		
		case 1:
		{
			switch (randNo)
			{
			case 0:
			{
				animName = "Club2Dance";
				break;
			}
			
			case 1:
			{
				animName = "Wait";
				break;
			}
			
			case 2:
			{
				animName = "02_Hand on waist";
				break;
			}		
			}
			break;
		}
		
		case 2:
		{
			switch (randNo)
			{
			case 0:
			{
				animName = "02_Sexy";
				break;
			}
			
			case 1:
			{
				animName = "Hot_Dance_02";
				break;
			}
			
			case 2:
			{
				animName = "Thinking";
				break;
			}		
			}
			break;
		}
		}

		// If the model number is outside 0–2, animName is still empty when it is played.
		m_animator.Play (animName, -1, 0.0f);
	}

	public void Pose (int no = 0)
	{
		string animName = string.Empty;

		if (no == 0)
		{
			int randNo = Random.Range (0, 3);
			switch (randNo)
			{
			case 0:
			{
				animName = "stand-02";
				break;
			}

			case 1:
			{
				animName = "stand-04";
				break;
			}

			case 2:
			{
				animName = "stand-06";
				break;
			}		
			}
		}
		else
		{
			// For example, no = 5 plays "stand-05". A number of two or more digits gives names
			// like "stand-012".
			animName = "stand-0" + no.ToString ();
		}

		m_animator.Play (animName, -1, 0.0f);
	}

	public void GetStar ()
	{
		Global.m_starCount++;
		m_starKeys.ShowStarKey ();
		m_soundEffects.Play_GotItem ();


	}

	void OnTriggerEnter (Collider c)
	{
		if (c.tag == "GoalPoint")
		{
			// Exactly three stars are required. Fewer stars only show message 0.
			if (Global.m_starCount == 3)
			{
				m_soundEffects.Play_Applaud ();
				StartAutoGuide ();

				// Check unlock
				switch (Global.m_currentGameLevel)
				{
				// Levels 4 and 8 unlock models 1 and 2 respectively, once each. An unlock value of
				// 0 means the model is still locked.
				case 4:
				case 8:
				{
					int modelNo;
					if (Global.m_currentGameLevel == 4)
					{
						modelNo = 1;
					}
					else
					{
						modelNo = 2;
					}

					if (Global.m_modelUnlocks[modelNo] == 0)
					{
						Global.m_modelUnlocks[modelNo] = 1;
						Global.SaveData ();

						m_currentModelNo = modelNo;

						m_messages.ShowMessage (2);
					}
					break;
				}
				
				case 10:
				{
					m_messages.ShowMessage (1);
					break;
				}
				
				}


			}
			else
			{
				m_messages.ShowMessage (0);
			}
		} 
		else if (c.tag == "Grounded")
		{
			m_bGrounded = true;
		}
	}

	public void StayOnRotatingPlatform (Vector3 point, float angle)
	{
		// Called by RotatingPlatform with its own position and this frame's angle, so the player
		// turns around the platform's centre with it.
		transform.RotateAround(point, Vector3.up, angle);
	}

	public void StayOnRotatingPlatform (Vector3 moveOffset)
	{
		transform.position += moveOffset;
	}

	public bool IsGrounded ()
	{
		return m_bGrounded;
	}

	private void RigidbodyPause ()
	{
		m_savedVelocity = rigidbody.velocity;
		m_savedAngularVelocity = rigidbody.angularVelocity;
		// A kinematic body is no longer simulated, which holds the player still while paused.
		rigidbody.isKinematic = true;
	}

	private void RigidbodyResume ()
	{
		rigidbody.isKinematic = false;
		// VelocityChange applies the saved velocities as an instant change that ignores mass,
		// putting the motion back.
		rigidbody.AddForce (m_savedVelocity, ForceMode.VelocityChange);
		rigidbody.AddTorque (m_savedAngularVelocity, ForceMode.VelocityChange);
	}
}
