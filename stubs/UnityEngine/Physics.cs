// A stand-in for the Unity engine, not the engine: plain physics with axis-aligned boxes, gravity,
// contact friction and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1f;
        internal Vector3 force;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal Vector3 min => transform.position - size * 0.5f;
        internal Vector3 max => transform.position + size * 0.5f;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float Friction = 0.6f, Skin = 1e-4f;
        static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Boxes() => Engine.Active<BoxCollider>().ToList();

        /// <summary>
        /// Moves each body that is not kinematic, pushes it out of the boxes it overlaps, and sends
        /// OnCollisionEnter, OnCollisionStay and OnCollisionExit to both objects.
        /// </summary>
        internal static void Step(float dt)
        {
            var boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (var body in boxes.Select(b => b.GetComponent<Rigidbody>()).Where(r => r != null).Distinct().ToList())
            {
                var own = body.GetComponent<BoxCollider>();
                var v = body.velocity + (gravity + body.force * (1f / body.mass)) * dt;
                body.force = new Vector3();
                if (body.isKinematic) continue;
                float prevBottom = own.min.y, prevTop = own.max.y;
                var p = body.position + v * dt;
                bool grounded = false;
                foreach (var other in boxes.Where(b => b.gameObject != body.gameObject))
                {
                    body.position = p;
                    Vector3 a = own.min, b = own.max, c = other.min, d = other.max;
                    // Unlike Unity's BoxCollider, which has a center and turns and scales with its
                    // transform, each box here is an axis-aligned box of the given size around the
                    // position.
                    float ox = Math.Min(b.x, d.x) - Math.Max(a.x, c.x), oy = Math.Min(b.y, d.y) - Math.Max(a.y, c.y), oz = Math.Min(b.z, d.z) - Math.Max(a.z, c.z);
                    if (ox <= Skin || oy <= Skin || oz <= Skin) continue;
                    now.Add((own, other));
                    // A body that was above (or below) the box lands on it; else it is pushed out sideways.
                    if (prevBottom >= d.y - 0.01f) { p.y += oy; v.y = Math.Max(v.y, 0); grounded = true; }
                    else if (prevTop <= c.y + 0.01f) { p.y -= oy; v.y = Math.Min(v.y, 0); }
                    else if (ox < oz) { float s = a.x + b.x < c.x + d.x ? -1 : 1; p.x += s * ox; if (v.x * s < 0) v.x = 0; }
                    else { float s = a.z + b.z < c.z + d.z ? -1 : 1; p.z += s * oz; if (v.z * s < 0) v.z = 0; }
                }
                body.position = p;
                if (grounded)
                {
                    float speed = (float)Math.Sqrt(v.x * v.x + v.z * v.z), slow = Friction * -gravity.y * dt;
                    float keep = speed <= slow ? 0 : (speed - slow) / speed;
                    v.x *= keep;
                    v.z *= keep;
                }
                body.velocity = v;
            }
            // OnCollisionStay comes on every step of a contact, its first too, after OnCollisionEnter.
            foreach (var pair in now.Where(p => !contacts.Contains(p))) Message(pair, "OnCollisionEnter");
            foreach (var pair in now) Message(pair, "OnCollisionStay");
            foreach (var pair in contacts.Where(c => !now.Contains(c) && c.Item1 != null && c.Item2 != null)) Message(pair, "OnCollisionExit");
            contacts = now;
        }

        static void Message((BoxCollider body, BoxCollider other) pair, string message)
        {
            Engine.SendToObject(pair.body.gameObject, message, new Collision { collider = pair.other });
            Engine.SendToObject(pair.other.gameObject, message, new Collision { collider = pair.body });
        }

        /// <summary>Tests the boxes along the ray, leaving out the one that the ray starts in.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            // Unlike Unity, which fills hitInfo with the hit's collider, point, normal and
            // distance, this stub always gives back an empty RaycastHit and reports only whether
            // some box was hit.
            hitInfo = new RaycastHit();
            foreach (var box in Boxes())
            {
                Vector3 lo = box.min, hi = box.max;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    float o = origin[i], dir = direction[i];
                    if (Math.Abs(dir) < 1e-9) { if (o < lo[i] || o > hi[i]) far = -1; continue; }
                    float t1 = (lo[i] - o) / dir, t2 = (hi[i] - o) / dir;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                bool inside = origin.x > lo.x && origin.x < hi.x && origin.y > lo.y && origin.y < hi.y && origin.z > lo.z && origin.z < hi.z;
                if (!inside && near <= far) return true;
            }
            return false;
        }
    }
}
