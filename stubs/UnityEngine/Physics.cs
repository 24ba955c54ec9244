// A plain stand-in for the engine's API: the camera's rays, box colliders, raycasts and a simple
// physics step with gravity, resting on boxes, triggers and contacts. Rotation of bodies is not
// simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The vertical view angle in degrees.
        /// </summary>
        public float fieldOfView = 60.0f;

        /// <summary>
        /// The camera of the active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in SceneRunner.m_objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        private float TanHalfView { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        private float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray starts at the camera's position here, whereas Unity starts it on the near
            // clip plane.
            float x = (position.x / Screen.width * 2 - 1) * TanHalfView * Aspect;
            float y = (position.y / Screen.height * 2 - 1) * TanHalfView;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }

        /// <summary>
        /// Pixels from the bottom left, and z the distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float x = (p.x / (p.z * TanHalfView * Aspect) + 1) * 0.5f * Screen.width;
            float y = (p.y / (p.z * TanHalfView) + 1) * 0.5f * Screen.height;
            return new Vector3(x, y, p.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The world box around the turned, scaled collider.
        /// </summary>
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Grow(ref min, ref max, transform.TransformPoint(corner));
            }
        }

        internal static void Grow(ref Vector3 min, ref Vector3 max, Vector3 point)
        {
            min = new Vector3(Math.Min(min.x, point.x), Math.Min(min.y, point.y), Math.Min(min.z, point.z));
            max = new Vector3(Math.Max(max.x, point.x), Math.Max(max.y, point.y), Math.Max(max.z, point.z));
        }
    }

    public enum ForceMode
    {
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        private bool m_bKinematic;

        /// <summary>
        /// A body made kinematic loses its motion and is moved only by the scripts.
        /// </summary>
        public bool isKinematic
        {
            get { return m_bKinematic; }
            set
            {
                m_bKinematic = value;
                if (value)
                {
                    velocity = Vector3.zero;
                    angularVelocity = Vector3.zero;
                }
            }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += torque;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;

        public Collision(Collider collider)
        {
            this.collider = collider;
            gameObject = collider.gameObject;
        }
    }

    public static class Physics
    {
        public const float m_gravity = 9.81f;

        private static HashSet<Tuple<Collider, Collider>> m_triggers = new HashSet<Tuple<Collider, Collider>>();
        private static HashSet<Tuple<Collider, Collider>> m_contacts = new HashSet<Tuple<Collider, Collider>>();

        /// <summary>
        /// The nearest enabled box collider of an active object on a layer in the mask.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider box in Colliders())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    continue;
                }

                // The ray in the box's own space, where the box is aligned to the axes.
                Vector3 s = box.transform.lossyScale;
                Vector3 inverseScale = new Vector3(1 / s.x, 1 / s.y, 1 / s.z);
                Quaternion inverse = Quaternion.Inverse(box.transform.rotation);
                Vector3 o = Vector3.Scale(inverseScale, inverse * (ray.origin - box.transform.position)) - box.center;
                Vector3 d = Vector3.Scale(inverseScale, inverse * ray.direction);
                // Starting enter at zero makes a ray whose origin is inside a box hit it at the
                // origin; Unity's Raycast does not report colliders that contain the origin.
                float enter = 0.0f;
                float exit = nearest;
                for (int axis = 0; axis < 3 && enter <= exit; axis++)
                {
                    float oa = axis == 0 ? o.x : (axis == 1 ? o.y : o.z);
                    float da = axis == 0 ? d.x : (axis == 1 ? d.y : d.z);
                    float half = (axis == 0 ? box.size.x : (axis == 1 ? box.size.y : box.size.z)) * 0.5f;
                    if (Math.Abs(da) < 1e-9f)
                    {
                        if (Math.Abs(oa) > half)
                        {
                            exit = -1.0f;
                        }
                        continue;
                    }
                    float t1 = (-half - oa) / da;
                    float t2 = (half - oa) / da;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.point = ray.origin + ray.direction * enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Reset()
        {
            m_triggers.Clear();
            m_contacts.Clear();
        }

        /// <summary>
        /// Moves the bodies under gravity, onto the top of a solid box whose upper half a body's
        /// bottom was in, then sends the trigger and collision messages for what overlaps or
        /// touches now.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            List<BoxCollider> colliders = Colliders();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject go in SceneRunner.m_objects)
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && go.activeInHierarchy)
                {
                    bodies.Add(body);
                }
            }

            foreach (Rigidbody body in bodies)
            {
                if (body.isKinematic)
                {
                    continue;
                }
                List<BoxCollider> own = colliders.FindAll(c => c.gameObject == body.gameObject && !c.isTrigger);
                Vector3 min, max;
                float bottomBefore = Bounds(own, out min, out max) ? min.y : body.transform.position.y;

                body.velocity += Vector3.down * m_gravity * deltaTime;
                body.transform.position += body.velocity * deltaTime;

                if (!Bounds(own, out min, out max))
                {
                    continue;
                }
                // Only downward landing is resolved: a body that runs into a box from the side or
                // from below stays inside it, while Unity pushes overlapping bodies apart in any
                // direction.
                float top = float.NegativeInfinity;
                foreach (BoxCollider other in colliders)
                {
                    if (other.gameObject == body.gameObject || other.isTrigger)
                    {
                        continue;
                    }
                    Vector3 otherMin, otherMax;
                    other.Bounds(out otherMin, out otherMax);
                    if (min.x < otherMax.x && max.x > otherMin.x && min.z < otherMax.z && max.z > otherMin.z &&
                        otherMax.y > min.y && bottomBefore >= (otherMin.y + otherMax.y) * 0.5f)
                    {
                        top = Math.Max(top, otherMax.y);
                    }
                }
                if (!float.IsNegativeInfinity(top))
                {
                    body.transform.position += Vector3.up * (top - min.y);
                    body.velocity.y = Math.Max(body.velocity.y, 0.0f);
                }
            }

            HashSet<Tuple<Collider, Collider>> triggers = new HashSet<Tuple<Collider, Collider>>();
            HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();
            foreach (Rigidbody body in bodies)
            {
                foreach (BoxCollider c in colliders.FindAll(b => b.gameObject == body.gameObject))
                {
                    foreach (BoxCollider other in colliders)
                    {
                        if (other.gameObject == body.gameObject || triggers.Contains(Tuple.Create<Collider, Collider>(other, c)))
                        {
                            continue;
                        }
                        if (c.isTrigger || other.isTrigger)
                        {
                            if (Overlap(c, other, 0.0f))
                            {
                                triggers.Add(Tuple.Create<Collider, Collider>(c, other));
                            }
                        }
                        else if (!body.isKinematic && Overlap(c, other, 0.01f))
                        {
                            contacts.Add(Tuple.Create<Collider, Collider>(c, other));
                        }
                    }
                }
            }

            foreach (Tuple<Collider, Collider> pair in triggers)
            {
                if (!m_triggers.Contains(pair))
                {
                    Send(pair, "OnTriggerEnter", pair.Item2, pair.Item1);
                }
            }
            foreach (Tuple<Collider, Collider> pair in m_triggers)
            {
                if (!triggers.Contains(pair))
                {
                    Send(pair, "OnTriggerExit", pair.Item2, pair.Item1);
                }
            }
            // No OnCollisionEnter and no OnTriggerStay are sent: the first step of a contact
            // already gives OnCollisionStay, whereas Unity sends OnCollisionEnter first and
            // OnTriggerStay for every step a trigger overlap lasts.
            foreach (Tuple<Collider, Collider> pair in contacts)
            {
                Send(pair, "OnCollisionStay", new Collision(pair.Item2), new Collision(pair.Item1));
            }
            foreach (Tuple<Collider, Collider> pair in m_contacts)
            {
                if (!contacts.Contains(pair))
                {
                    Send(pair, "OnCollisionExit", new Collision(pair.Item2), new Collision(pair.Item1));
                }
            }
            m_triggers = triggers;
            m_contacts = contacts;
        }

        private static void Send(Tuple<Collider, Collider> pair, string message, object toFirst, object toSecond)
        {
            pair.Item1.gameObject.SendMessage(message, toFirst);
            pair.Item2.gameObject.SendMessage(message, toSecond);
        }

        private static List<BoxCollider> Colliders()
        {
            List<BoxCollider> list = new List<BoxCollider>();
            foreach (GameObject go in SceneRunner.m_objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_components)
                {
                    BoxCollider box = c as BoxCollider;
                    if (box != null && box.enabled)
                    {
                        list.Add(box);
                    }
                }
            }
            return list;
        }

        private static bool Bounds(List<BoxCollider> boxes, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            foreach (BoxCollider box in boxes)
            {
                Vector3 boxMin, boxMax;
                box.Bounds(out boxMin, out boxMax);
                BoxCollider.Grow(ref min, ref max, boxMin);
                BoxCollider.Grow(ref min, ref max, boxMax);
            }
            return boxes.Count > 0;
        }

        private static bool Overlap(BoxCollider a, BoxCollider b, float margin)
        {
            Vector3 aMin, aMax, bMin, bMax;
            a.Bounds(out aMin, out aMax);
            b.Bounds(out bMin, out bMax);
            // The boxes are compared by their world-aligned bounds, so turned boxes count as
            // overlapping where only their bounds do; Unity tests the turned boxes themselves.
            return aMin.x < bMax.x + margin && aMax.x > bMin.x - margin &&
                aMin.y < bMax.y + margin && aMax.y > bMin.y - margin &&
                aMin.z < bMax.z + margin && aMax.z > bMin.z - margin;
        }
    }
}
