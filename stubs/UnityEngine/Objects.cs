// A plain stand-in for the engine's API: the object model of game objects, their components, the
// transform hierarchy and the messages that reach the scripts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name = string.Empty;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;

        internal List<Component> m_components = new List<Component>();
        private bool m_active = true;
        private Transform m_transform;

        /// <summary>
        /// Made in the scene that is loaded or being built.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            m_transform = (Transform)AddComponent(typeof(Transform));
            SceneRunner.m_objects.Add(this);
        }

        public Transform transform { get { return m_transform; } }

        public bool activeInHierarchy
        {
            get { return m_active && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            m_active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Takes the name of an engine or game class.
        /// </summary>
        public Component AddComponent(string className)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.Name == className && typeof(Component).IsAssignableFrom(type))
                    {
                        return AddComponent(type);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the components that the type requires first.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }

            Component component = (Component)Activator.CreateInstance(type);
            component.m_gameObject = this;
            m_components.Add(component);
            return component;
        }

        /// <summary>
        /// Calls the named method, private ones too, on every script of an active object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    SceneRunner.Call(c, methodName, value);
                }
            }
        }

        /// <summary>
        /// The first active object of that name in the scene, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            // A name with slashes is compared as one whole name here, while Unity's
            // GameObject.Find walks such a path down the hierarchy.
            foreach (GameObject go in SceneRunner.m_objects)
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public T GetComponent<T>() where T : Component
        {
            return m_gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            m_gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        private Transform m_parent;
        private List<Transform> m_children = new List<Transform>();

        public Transform parent { get { return m_parent; } }

        /// <summary>
        /// Keeps the local position, rotation and scale, now taken from the new parent.
        /// </summary>
        public void SetParent(Transform parent)
        {
            // Unlike Unity, whose SetParent with one argument keeps the world position and changes
            // the local values to match, the local values are left as they are here, so a moved
            // child can jump in the world.
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = parent;
            if (parent != null)
            {
                parent.m_children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 TransformPoint(float x, float y, float z)
        {
            return TransformPoint(new Vector3(x, y, z));
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            return Vector3.Scale(new Vector3(1 / s.x, 1 / s.y, 1 / s.z), Quaternion.Inverse(rotation) * (point - position));
        }

        /// <summary>
        /// A child of that name, active or not, or null.
        /// </summary>
        public Transform Find(string name)
        {
            // Only direct children with exactly this name are searched; Unity's Transform.Find
            // also follows a path such as a/b down several levels.
            foreach (Transform child in m_children)
            {
                if (child.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(direction, worldUp);
            }
        }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            LookAt(target.position, worldUp);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            Rotate(eulerAngles, Space.Self);
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * turn;
            }
            else
            {
                rotation = turn * rotation;
            }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        /// <summary>
        /// Only the one-type form exists here; Unity also has constructors taking two or three
        /// required types.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
