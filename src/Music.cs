/*
 * Picks one of four background clips at random on Awake and, when asked, plays it looped through
 * the attached AudioSource, respecting the Global.m_bMusic switch.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class Music : MonoBehaviour
{
    private AudioClip m_acGame;

    void Awake()
    {
        // A large minimum distance keeps the music at full volume within 100 units of the
        // listener.
        audio.minDistance = 100;
        audio.loop = true;

        string musicName = string.Empty;

        // 0–99 modulo 4 gives each of the four cases 25 of the 100 values.
        switch (Random.Range(0, 100) % 4)
        {
            case 0: musicName = "bgm_maoudamashii_cyber21"; break;
            case 1: musicName = "bgm_maoudamashii_cyber18"; break;
            case 2: musicName = "bgm_maoudamashii_cyber06"; break;
            case 3: musicName = "bgm_maoudamashii_cyber07"; break;
        }

        // Resources.Load with as gives null if the clip is missing or is not an AudioClip, and
        // Play then does nothing.
        m_acGame = Resources.Load("Musics/" + musicName) as AudioClip;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Play()
    {
        Play(m_acGame);
    }

    public void Stop()
    {
        audio.Stop();
    }

    private void Play(AudioClip audioClip, float volume = 1.0f)
    {
        // Stop always works, but playback starts only while music is switched on.
        if ((audioClip != null) && Global.m_bMusic)
        {
            audio.Stop();

            audio.clip = audioClip;
            audio.volume = volume;
            audio.Play();
        }
    }
}
