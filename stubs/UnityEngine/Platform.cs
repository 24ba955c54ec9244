// A plain stand-in for the engine's API: input, screen, time, the application, saved prefs,
// resources and the log. The host sets what a device would report.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The numbers behind these members start at zero and differ from Unity's KeyCode values, so
    /// casting a key to or from int does not match the engine.
    /// </summary>
    public enum KeyCode
    {
        Escape,
        Home,
        Mouse0,
        Mouse1
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;

        public Touch(Vector2 position, TouchPhase phase)
        {
            this.position = position;
            this.phase = phase;
        }
    }

    public static class Input
    {
        /// <summary>
        /// The touches and keys gone down in this frame, set by the host and cleared after it.
        /// </summary>
        public static List<Touch> m_touches = new List<Touch>();
        public static List<KeyCode> m_keysDown = new List<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        public static int touchCount { get { return m_touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return m_touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return m_keysDown.Contains(key);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

        /// <summary>
        /// The scene is replaced at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            LoadLevel(SceneRunner.SceneName(index));
        }

        public static void LoadLevel(string name)
        {
            SceneRunner.m_pendingScene = name;
        }

        /// <summary>
        /// Writes a blank placeholder picture; a relative path is taken from the working directory.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.GetFullPath(filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
            SceneRunner.Print("[screenshot] " + path);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> m_values = new Dictionary<string, object>();
        private static string m_path;

        /// <summary>
        /// Takes the prefs kept in that file, or none where it does not exist; Save writes there.
        /// </summary>
        public static void Open(string path)
        {
            m_path = path;
            m_values.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                switch (parts[0])
                {
                    case "i": m_values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture); break;
                    case "f": m_values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture); break;
                    default: m_values[parts[1]] = parts[2]; break;
                }
            }
        }

        public static void Save()
        {
            // Unlike Unity, nothing is stored on disk until Open has given a path; until then the
            // values live only in memory.
            if (m_path == null)
            {
                return;
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in m_values)
            {
                string type = pair.Value is int ? "i" : (pair.Value is float ? "f" : "s");
                lines.Add(type + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(m_path, lines);
        }

        public static void SetString(string key, string value) { m_values[key] = value; }
        public static void SetInt(string key, int value) { m_values[key] = value; }
        public static void SetFloat(string key, float value) { m_values[key] = value; }

        public static string GetString(string key)
        {
            object value;
            return m_values.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
        }

        public static int GetInt(string key)
        {
            object value;
            return m_values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static float GetFloat(string key)
        {
            object value;
            return m_values.TryGetValue(key, out value) && value is float ? (float)value : 0.0f;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A clip named after the file of that path, any extension, in the Resources folder beside
        /// the program; null where there is none.
        /// </summary>
        public static Object Load(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, Path.GetFileName(full) + ".*"))
                {
                    // Every file found becomes an AudioClip, whatever it holds, while Unity's
                    // Resources.Load gives an object of the asset's own type.
                    AudioClip clip = new AudioClip();
                    clip.name = Path.GetFileNameWithoutExtension(file);
                    return clip;
                }
            }
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            SceneRunner.Print("[log] " + message);
        }

        public static void LogError(object message)
        {
            SceneRunner.Print("[error] " + message);
        }
    }
}
