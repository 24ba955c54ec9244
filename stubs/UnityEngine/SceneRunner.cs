// A plain stand-in for the engine's player loop: it holds the loaded scene's objects, builds a
// scene through the builder that the host registers for it, and runs the frames that call the
// scripts. It is not part of the engine's API; the host drives it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class SceneRunner
    {
        /// <summary>
        /// Where the stand-in prints what a player would see or hear.
        /// </summary>
        public static Action<string> m_output = Console.WriteLine;

        public static float m_frameTime = 1.0f / 60.0f;

        /// <summary>
        /// Scene names in build order: LoadLevel(int) takes the name at that index.
        /// </summary>
        public static List<string> m_sceneNames = new List<string>();

        /// <summary>
        /// A builder for each scene that exists, making its objects as the editor's scene would.
        /// </summary>
        public static Dictionary<string, Action> m_builders = new Dictionary<string, Action>();

        public static string m_sceneName = string.Empty;

        internal static List<GameObject> m_objects = new List<GameObject>();
        internal static string m_pendingScene;

        private static Dictionary<string, MethodInfo> m_methods = new Dictionary<string, MethodInfo>();

        public static void Print(string line)
        {
            m_output(line);
        }

        public static List<GameObject> Objects { get { return m_objects; } }

        /// <summary>
        /// Replaces the scene at once; a missing one is only reported.
        /// </summary>
        public static void Load(string sceneName)
        {
            Action builder;
            if (!m_builders.TryGetValue(sceneName, out builder))
            {
                Print("[scene] " + sceneName + " is missing");
                return;
            }

            m_objects = new List<GameObject>();
            Physics.Reset();
            m_sceneName = sceneName;
            Time.timeSinceLevelLoad = 0.0f;
            builder();
            Print("[scene] " + sceneName + " loaded");
            Awaken();
        }

        public static void Load(int index)
        {
            Load(SceneName(index));
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < m_sceneNames.Count ? m_sceneNames[index] : "#" + index;
        }

        /// <summary>
        /// One frame: Start where due, Update, physics, then a load that a script asked for.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = m_frameTime;
            Time.time += m_frameTime;
            Time.timeSinceLevelLoad += m_frameTime;

            Awaken();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.m_bStarted && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.m_bStarted = true;
                    Call(b, "Start", null);
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.m_bStarted && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update", null);
                }
            }

            Physics.Step(m_frameTime);

            Input.m_touches.Clear();
            Input.m_keysDown.Clear();

            if (m_pendingScene != null)
            {
                string scene = m_pendingScene;
                m_pendingScene = null;
                Load(scene);
            }
        }

        public static void Frames(float seconds)
        {
            int count = (int)Math.Round(seconds / m_frameTime);
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// Calls the method on every script of the active objects, as the editor does for gizmos.
        /// </summary>
        public static void Broadcast(string methodName)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Call(b, methodName, null);
                }
            }
        }

        private static void Awaken()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.m_bAwoken && b.gameObject.activeInHierarchy)
                {
                    b.m_bAwoken = true;
                    Call(b, "Awake", null);
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in m_objects.ToArray())
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    if (c is MonoBehaviour)
                    {
                        list.Add((MonoBehaviour)c);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Calls a method by name, private ones too, with the argument where it takes one.
        /// </summary>
        internal static void Call(Component target, string methodName, object value)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + methodName;
            MethodInfo method;
            if (!m_methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == methodName && m.GetParameters().Length <= 1)
                        {
                            method = m;
                            break;
                        }
                    }
                }
                m_methods[key] = method;
            }

            if (method != null)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new object[] { value }, null);
            }
        }
    }
}
