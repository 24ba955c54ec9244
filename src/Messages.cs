/*
 * Shows one of four sprite messages: indices 0–2 are simply switched on, and index 3 blinks for
 * three seconds and then hides. All four start hidden in Awake, and other message numbers are
 * ignored.
 */
using UnityEngine;

public class Messages : MonoBehaviour
{
    public SpriteRenderer[] m_renderers;

    private bool m_bNew;
    private float m_time;
    private float m_delay;
    private int m_branch;

    void Awake()
    {
        for (int i = 0; i < m_renderers.Length; i++)
        {
            m_renderers[i].enabled = false;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        New();
    }

    public void ShowMessage(int msgNo)
    {
        switch (msgNo)
        {
            case 0:
            case 1:
            case 2:
                m_renderers[msgNo].enabled = true;
                break;
            case 3:
                StartNew();
                break;
        }
    }

    public void StartNew()
    {
        m_bNew = true;
        m_branch = 0;
        // Calling this again while blinking restarts the 3-second timer.
        m_time = 3.0f;
    }

    private void EndNew()
    {
        m_bNew = false;
        m_renderers[3].enabled = false;
    }

    private void New()
    {
        if (!m_bNew)
        {
            return;
        }

        // Branch 0 flips renderer 3 and sets a 0.1 s delay, and branch 1 waits it out, so the
        // sprite toggles about every 0.1 s plus one frame.
        switch (m_branch)
        {
            case 0:
                m_delay = 0.1f;
                m_renderers[3].enabled = !m_renderers[3].enabled;
                m_branch = 1;
                break;
            case 1:
                if ((m_delay -= Time.deltaTime) <= 0.0f)
                {
                    m_branch = 0;
                }
                break;
        }

        if ((m_time -= Time.deltaTime) <= 0.0f)
        {
            // EndNew hides the sprite whether the blink left it on or off.
            EndNew();
        }
    }
}
