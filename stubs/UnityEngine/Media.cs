// A plain stand-in for the engine's API: sound, animation, pictures and particles. Nothing is
// heard or drawn; each prints one line for what a player would hear or see, and keeps its state
// for the host to show.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1.0f;
        public bool loop;
        public float minDistance = 1.0f;
        private bool m_bPlaying;

        /// <summary>
        /// isPlaying stays true after a clip would have ended, until Stop is called; in Unity it
        /// turns false once a clip that is not looping finishes.
        /// </summary>
        public bool isPlaying { get { return m_bPlaying; } }

        public void Play()
        {
            PlayClip(clip, volume);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            PlayClip(clip, volumeScale);
        }

        public void Stop()
        {
            if (m_bPlaying)
            {
                m_bPlaying = false;
                SceneRunner.Print("[sound] " + name + " stops");
            }
        }

        private void PlayClip(AudioClip audioClip, float playVolume)
        {
            if (audioClip == null)
            {
                return;
            }
            m_bPlaying = true;
            SceneRunner.Print("[sound] " + name + " plays " + audioClip.name + (loop ? " in a loop" : string.Empty) + " at volume " + playVolume);
        }
    }

    public class Animator : Behaviour
    {
        public string m_stateName = string.Empty;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_stateName = stateName;
            SceneRunner.Print("[anim] " + name + " plays " + stateName);
        }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Vector2 m_textureOffset;

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            m_textureOffset = offset;
        }
    }

    public class LineRenderer : Renderer
    {
        public Material[] sharedMaterials = new Material[0];
        public Vector3[] m_positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            m_positions[index] = position;
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            SceneRunner.Print("[particles] " + name + " plays");
        }

        /// <summary>
        /// Stop and Clear do nothing here, unlike Unity, where Stop ends emission and Clear removes
        /// the live particles.
        /// </summary>
        public void Stop()
        {
        }

        public void Clear()
        {
        }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
            SceneRunner.Print("[gizmo] cube " + color + " at " + center + " size " + size);
        }
    }
}
