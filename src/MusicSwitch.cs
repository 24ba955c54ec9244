/*
 * Toggles background music when this object is tapped, as reported by CheckInput through
 * OnObjectTouch, and shows m_rendererX while music is off.
 */
using UnityEngine;

public class MusicSwitch : MonoBehaviour
{
    public SpriteRenderer m_rendererX;

    public Music m_music;
    public SoundEffects m_soundEffects;

    [HideInInspector]
    public int m_touchSwipeDir = -1;
    [HideInInspector]
    public Vector2 m_touchPos = Vector2.zero;

    // Use this for initialization
    void Start()
    {
        m_rendererX.enabled = !Global.m_bMusic;
    }

    // Update is called once per frame
    void Update()
    {
        // Code 0 means a tap; CheckInput reports taps and downward or unclassified gestures on an
        // object as 0.
        if(m_touchSwipeDir == 0)
        {
            Global.m_bMusic = !Global.m_bMusic;
            m_rendererX.enabled = !Global.m_bMusic;

            if(!Global.m_bMusic)
            {
                m_music.Stop();
            }
            else
            {
                m_music.Play();
            }

            m_soundEffects.Play_ButtonConfirmed();
        }

        // Reset every frame so each tap toggles the music only once.
        m_touchSwipeDir = -1;
    }

    private void OnObjectTouch(Vector3 touchData)
    {
        m_touchSwipeDir = (int)touchData.z;
        m_touchPos.x = touchData.x;
        m_touchPos.y = touchData.y;
    }
}
