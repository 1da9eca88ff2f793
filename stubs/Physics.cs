// Stand-in for Unity's physics, plain: bodies moved by their velocity and forces, axis-aligned boxes, mesh rays, enter messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        internal Vector3 force;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        // mass 1: velocity += force * dt at the physics step
        public void AddForce(Vector3 force) { this.force += force; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }

        // distance along a unit ray to this collider, or infinity
        internal virtual float Hit(Vector3 origin, Vector3 direction) { return float.PositiveInfinity; }
    }

    public class BoxCollider : Collider
    {
        /// <summary>
        /// The box here is the object's local scale, centred on its position and never turned.
        /// Unity's BoxCollider has its own size and centre and turns with the object.
        /// </summary>
        internal Vector3 half { get { Vector3 s = transform.localScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; } }

        internal override float Hit(Vector3 origin, Vector3 direction)
        {
            Vector3 o = origin - transform.position, h = half;
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(direction[i]) < 1E-09f)
                {
                    if (Math.Abs(o[i]) > h[i])
                        return float.PositiveInfinity;
                    continue;
                }
                float a = (-h[i] - o[i]) / direction[i], b = (h[i] - o[i]) / direction[i];
                if (Math.Min(a, b) < 0 && Math.Max(a, b) > 0)
                    return float.PositiveInfinity; // a ray from inside does not hit
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        internal override float Hit(Vector3 origin, Vector3 d)
        {
            float best = float.PositiveInfinity;
            if (sharedMesh == null)
                return best;
            Vector3[] v = sharedMesh.vertices.Select(p => transform.position + transform.rotation * Vector3.Scale(p, transform.localScale)).ToArray();
            int[] t = sharedMesh.triangles;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 a = v[t[i]], e1 = v[t[i + 1]] - a, e2 = v[t[i + 2]] - a;
                Vector3 p = Vector3.Cross(d, e2), s = origin - a, q = Vector3.Cross(s, e1);
                float det = Vector3.Dot(e1, p);
                if (Math.Abs(det) < 1E-09f)
                    continue;
                float u = Vector3.Dot(s, p) / det, w = Vector3.Dot(d, q) / det, dist = Vector3.Dot(e2, q) / det;
                if (u >= 0 && w >= 0 && u + w <= 1 && dist >= 0 && dist < best)
                    best = dist;
            }
            return best;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class LayerMask
    {
        // layer names, set by the host as the project settings would
        public static string[] names = new string[32];

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
    }

    public static class Physics
    {
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled && (layerMask >> c.gameObject.layer & 1) != 0);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            hitInfo = new RaycastHit { distance = Colliders(layerMask).Select(c => c.Hit(origin, d)).DefaultIfEmpty(float.PositiveInfinity).Min() };
            return hitInfo.distance <= maxDistance;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            // Only box colliders are tested here; Unity's OverlapSphere also returns mesh and
            // other colliders.
            return Colliders(layerMask).OfType<BoxCollider>().Where(b =>
            {
                Vector3 c = b.transform.position, h = b.half;
                Vector3 near = new Vector3(Math.Clamp(position.x, c.x - h.x, c.x + h.x), Math.Clamp(position.y, c.y - h.y, c.y + h.y), Math.Clamp(position.z, c.z - h.z, c.z + h.z));
                return (near - position).magnitude <= radius;
            }).ToArray();
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position, h = a.half + b.half;
            return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
        }

        // moves the bodies, then sends OnTriggerEnter or OnCollisionEnter to both of each pair of boxes that starts to overlap
        internal static void Step()
        {
            foreach (Rigidbody b in Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                // No gravity, drag or contact push is applied here, unlike Unity, where bodies
                // fall by default and solid colliders keep them apart.
                b.velocity += b.force * Time.deltaTime;
                b.force = new Vector3(0, 0, 0);
                b.position += b.velocity * Time.deltaTime;
            }
            List<BoxCollider> boxes = Colliders(~0).OfType<BoxCollider>().ToList();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || (a.attachedRigidbody == null && b.attachedRigidbody == null) || !Overlap(a, b))
                        continue;
                    Tuple<Collider, Collider> pair = Tuple.Create<Collider, Collider>(a, b);
                    now.Add(pair);
                    // Only enter messages are sent in this stub; Unity also sends stay and exit
                    // messages for trigger and collision pairs.
                    if (touching.Contains(pair))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.Broadcast(new[] { a.gameObject }, "OnTriggerEnter", b);
                        Engine.Broadcast(new[] { b.gameObject }, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Engine.Broadcast(new[] { a.gameObject }, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Engine.Broadcast(new[] { b.gameObject }, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            touching = now;
        }
    }
}
