/*
 * Runs one level as a state machine in m_mainBranch. State 99 waits for the player to land, 0
 * waits for a screen touch to start walking, 1 is play, 3 is a grace period after toppling, and 2
 * is game over, which reloads the level or the ads scene. Screen touches arrive through
 * OnScreenTouch, which CheckInput sends to the main camera, and each is used up in one Update.
 * Global.m_bPause freezes the machine except for the quit check.
 */
using UnityEngine;

public class MainGame : MonoBehaviour
{
    public Player m_player;

    private int m_mainBranch;
    private int m_subBranch;

    #region 輸入

    private bool m_bScreenTouch;
    private Vector2 m_screenTouchPos;

    #endregion

    #region 遊戲

    private Vector3 m_playerStartPos;
    private Quaternion m_playerStartRot;

    private float m_gameOverTime;

    #endregion

    // Use this for initialization
    void Start()
    {
        m_playerStartPos = new Vector3(m_player.transform.position.x, m_player.transform.position.y, m_player.transform.position.z);
        m_playerStartRot = new Quaternion(m_player.transform.rotation.x, m_player.transform.rotation.y, m_player.transform.rotation.z, m_player.transform.rotation.w);

        Global.m_starCount = 0;
        Global.m_bPause = false;

        m_player.Pose(2);

        // Starting in 99 means touches cannot start the run before the player is grounded.
        ChangeBranch(99);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the pause check, so the back and home keys still return to the title while
        // paused.
        QuitCheck();

        if (Global.m_bPause)
        {
            return;
        }

        switch (m_mainBranch)
        {
            case 99: // 準備

                if (m_player.IsGrounded())
                {
                    m_bScreenTouch = false;
                    m_player.Idle();
                    ChangeBranch(0);
                }

                break;
            case 0: // 等待開始

                if (m_bScreenTouch)
                {
                    m_player.StartWalk();
                    m_gameOverTime = 0.0f;
                    ChangeBranch(1);
                }

                break;
            case 1: // 遊戲中

                Vector3 pos = m_player.transform.position;

                if (pos.y >= 0.0f)
                {
                    if (m_bScreenTouch)
                    {
                        // A touch on the left half turns left and one on the right half turns
                        // right; a touch exactly on the centre line does nothing.
                        if (m_screenTouchPos.x < Screen.width / 2.0f)
                        {
                            m_player.TurnLeft();
                        }
                        else if (m_screenTouchPos.x > Screen.width / 2.0f)
                        {
                            m_player.TurnRight();
                        }
                    }
                }
                else
                {
                    // Dropping below y = 0 counts as falling off.
                    ChangeBranch(2);
                    m_player.m_soundEffects.Play_Scream();
                    break;
                }

                // eulerAngles lie in 0–360, so a rounded 90 or 270 on x or z means the player is
                // lying on its front, back or side; for example, x = 89.6 rounds to 90. That pose
                // moves the game to state 3.
                if (Mathf.Round(m_player.transform.rotation.eulerAngles.x) == 90.0f || Mathf.Round(m_player.transform.rotation.eulerAngles.x) == 270.0f)
                {
                    ChangeBranch(3);
                    break;
                }

                if (Mathf.Round(m_player.transform.rotation.eulerAngles.z) == 90.0f || Mathf.Round(m_player.transform.rotation.eulerAngles.z) == 270.0f)
                {
                    ChangeBranch(3);
                    break;
                }

                break;
            case 2: // 遊戲結束

                m_gameOverTime += Time.deltaTime;

                if (m_gameOverTime >= 2.0f)
                {
                    // Because of the pre-decrement, the ads scene loads only when the counter was
                    // exactly 1; a count of 4 gives three level reloads before the ad. Otherwise
                    // the current level reloads by build index.
                    if ((--Global.m_adsCount) == 0)
                    {
                        Application.LoadLevel("UnityAds");
                    }
                    else
                    {
                        Application.LoadLevel(Global.m_currentGameLevel);
                    }
                }
                break;
            case 3:

                // m_gameOverTime was zeroed when the run started and is not advanced in state 1,
                // so this counts from entering state 3.
                m_gameOverTime += Time.deltaTime;

                if (m_gameOverTime >= 1.0f)
                {
                    // The timer is not reset here, so after 1 s in state 3 only about 1 more
                    // second passes in state 2 before the reload.
                    ChangeBranch(2);
                }
                else
                {
                    if (m_player.transform.position.y < 0.0f)
                    {
                        // Falling during the grace period resets the timer, so state 2 lasts the
                        // full 2 seconds along with the scream.
                        m_gameOverTime = 0.0f;
                        ChangeBranch(2);
                        m_player.m_soundEffects.Play_Scream();
                    }
                }

                break;
        }

        // Cleared every unpaused frame so a touch acts at most once.
        m_bScreenTouch = false;
    }

    private void ChangeBranch(int branch)
    {
        m_mainBranch = branch;
        m_subBranch = 0;
    }

    private void OnScreenTouch(Vector2 pos)
    {
        // Touches while paused are dropped, so none are waiting when play resumes.
        if (Global.m_bPause) { return; }

        m_bScreenTouch = true;
        m_screenTouchPos = pos;
    }

    private void QuitCheck()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("Title");
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
        }
    }
}
