// Stand-in for Unity's 2D physics: bodies moved in 0.02 s steps, circle and box overlaps scaled by
// their transforms, trigger and collision messages, and simple bounces. No friction, joints or
// rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public bool isKinematic;
        internal Vector2 force;
        internal bool moving;
        internal Vector2 moveTarget;
        internal Vector2 moveVelocity;

        public void AddForce(Vector2 f) { force += f; }

        /// <summary>The body reaches the point in the next step and hits with the speed of that move.</summary>
        public void MovePosition(Vector2 position)
        {
            moving = true;
            moveTarget = position;
        }

        // A kinematic body, or one that MovePosition moves, is not pushed by what it hits.
        internal bool pinned { get { return moving || isKinematic; } }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float worldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }

        public override Bounds bounds
        {
            get { return new Bounds(transform.position, new Vector3(2 * worldRadius, 2 * worldRadius, 0)); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 halfSize
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(size.x * Math.Abs(s.x) / 2, size.y * Math.Abs(s.y) / 2); }
        }

        public override Bounds bounds
        {
            get { return new Bounds(transform.position, new Vector3(halfSize.x * 2, halfSize.y * 2, 0)); }
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    internal static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        private static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// One step: forces, then the moves, cut in sub-steps so that nothing passes through a
        /// collider, with overlaps resolved and the messages sent after each sub-step.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = new List<Collider2D>();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                    {
                        if (c is Collider2D)
                            colliders.Add((Collider2D)c);
                        if (c is Rigidbody2D)
                            bodies.Add((Rigidbody2D)c);
                    }

            contacts.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
            triggers.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
            int subSteps = 1;
            foreach (Rigidbody2D rb in bodies)
            {
                // No gravity is added, whereas Unity pulls each dynamic body down by its
                // gravityScale every step.
                rb.velocity += rb.force / rb.mass * dt;
                rb.force = Vector2.zero;
                CircleCollider2D circle = rb.GetComponent<CircleCollider2D>();
                float reach = circle != null ? circle.worldRadius * 0.5f : 0.25f;
                if (rb.moving)
                    rb.moveVelocity = (rb.moveTarget - (Vector2)rb.transform.position) / dt;
                float distance = (rb.moving ? rb.moveVelocity : rb.velocity).magnitude * dt;
                subSteps = Math.Max(subSteps, Math.Min(200, (int)Math.Ceiling(distance / reach)));
            }

            HashSet<(Collider2D, Collider2D)> stayed = new HashSet<(Collider2D, Collider2D)>(triggers);
            for (int s = 0; s < subSteps; s++)
            {
                foreach (Rigidbody2D rb in bodies)
                    rb.transform.position += (Vector3)(rb.moving ? (rb.moveTarget - (Vector2)rb.transform.position) / (subSteps - s) : rb.velocity * (dt / subSteps));
                for (int i = 0; i < colliders.Count; i++)
                    for (int j = i + 1; j < colliders.Count; j++)
                        Touch(colliders[i], colliders[j], stayed);
            }
            foreach ((Collider2D, Collider2D) pair in stayed)
                if (triggers.Contains(pair))
                {
                    Engine.SendTo(pair.Item1.gameObject, "OnTriggerStay2D", pair.Item2);
                    Engine.SendTo(pair.Item2.gameObject, "OnTriggerStay2D", pair.Item1);
                }
            foreach (Rigidbody2D rb in bodies)
                rb.moving = false;
        }

        private static void Touch(Collider2D a, Collider2D b, HashSet<(Collider2D, Collider2D)> stayed)
        {
            Rigidbody2D ra = a.GetComponent<Rigidbody2D>();
            Rigidbody2D rb = b.GetComponent<Rigidbody2D>();
            if (a.gameObject == b.gameObject || (ra == null && rb == null) || a.destroyed || b.destroyed)
                return;
            Vector2 normal;
            float depth = Overlap(a, b, out normal);
            (Collider2D, Collider2D) pair = (a, b);

            if (a.isTrigger || b.isTrigger)
            {
                if (depth > 0 && triggers.Add(pair))
                    Send("OnTriggerEnter2D", a, b, b, a);
                else if (depth <= 0 && triggers.Remove(pair))
                {
                    stayed.Remove(pair);
                    Send("OnTriggerExit2D", a, b, b, a);
                }
                return;
            }

            if (depth <= 0)
            {
                // A contact lasts while the two still touch, so a resting touch is no new hit.
                if (depth < -0.02f)
                    contacts.Remove(pair);
                return;
            }
            Bounce(ra, rb, normal, depth);
            // Only the enter message is sent; Unity also sends OnCollisionStay2D and
            // OnCollisionExit2D.
            if (contacts.Add(pair))
                Send("OnCollisionEnter2D", a, b, new Collision2D(b.gameObject), new Collision2D(a.gameObject));
        }

        private static void Send(string message, Collider2D a, Collider2D b, object toA, object toB)
        {
            Engine.SendTo(a.gameObject, message, toA);
            Engine.SendTo(b.gameObject, message, toB);
        }

        // A body reflects off a collider without a body; two bodies exchange speed by mass, and a
        // pinned one keeps its own.
        private static void Bounce(Rigidbody2D ra, Rigidbody2D rb, Vector2 n, float depth)
        {
            if (rb == null || ra == null)
            {
                Rigidbody2D body = ra ?? rb;
                Vector2 outward = ra != null ? n : n * -1f;
                body.transform.position += (Vector3)(outward * depth);
                // Full reflection on every hit. Unity's default material has zero bounciness, so a
                // plain body stops along the normal.
                float vn = Vector2.Dot(body.velocity, outward);
                if (vn < 0)
                    body.velocity -= outward * (2 * vn);
                return;
            }
            float ma = ra.mass;
            float mb = rb.mass;
            float shareA = ra.pinned ? 0 : rb.pinned ? 1 : mb / (ma + mb);
            float shareB = rb.pinned ? 0 : ra.pinned ? 1 : ma / (ma + mb);
            ra.transform.position += (Vector3)(n * (depth * shareA));
            rb.transform.position -= (Vector3)(n * (depth * shareB));

            float ua = Vector2.Dot(ra.moving ? ra.moveVelocity : ra.velocity, n);
            float ub = Vector2.Dot(rb.moving ? rb.moveVelocity : rb.velocity, n);
            if (ua - ub >= 0)
                return;
            float va = ((ma - mb) * ua + 2 * mb * ub) / (ma + mb);
            float vb = ((mb - ma) * ub + 2 * ma * ua) / (ma + mb);
            if (!ra.pinned)
                ra.velocity += n * (va - Vector2.Dot(ra.velocity, n));
            if (!rb.pinned)
                rb.velocity += n * (vb - Vector2.Dot(rb.velocity, n));
        }

        // The depth of the overlap (negative apart) and the normal pointing from b to a.
        private static float Overlap(Collider2D a, Collider2D b, out Vector2 normal)
        {
            normal = new Vector2(0, 1);
            if (a is BoxCollider2D && b is CircleCollider2D)
            {
                float d = Overlap(b, a, out normal);
                normal = normal * -1f;
                return d;
            }
            CircleCollider2D circle = a as CircleCollider2D;
            // A box never touches a box here, so box pairs get no trigger or collision message,
            // unlike in Unity.
            if (circle == null)
                return float.MinValue;
            Vector2 p = circle.transform.position;
            Vector2 q = b.transform.position;
            if (b is CircleCollider2D)
            {
                Vector2 d = p - q;
                float dist = d.magnitude;
                if (dist > 1e-5f)
                    normal = d / dist;
                return circle.worldRadius + ((CircleCollider2D)b).worldRadius - dist;
            }
            Vector2 h = ((BoxCollider2D)b).halfSize;
            Vector2 local = p - q;
            if (Math.Abs(local.x) <= h.x && Math.Abs(local.y) <= h.y)
            {
                // The centre is inside the box: out through the nearest side.
                float dx = h.x - Math.Abs(local.x);
                float dy = h.y - Math.Abs(local.y);
                normal = dx < dy ? new Vector2(Math.Sign(local.x) >= 0 ? 1 : -1, 0) : new Vector2(0, Math.Sign(local.y) >= 0 ? 1 : -1);
                return Math.Min(dx, dy) + circle.worldRadius;
            }
            Vector2 closest = new Vector2(Math.Clamp(local.x, -h.x, h.x), Math.Clamp(local.y, -h.y, h.y));
            Vector2 away = local - closest;
            float distance = away.magnitude;
            normal = away / distance;
            return circle.worldRadius - distance;
        }
    }
}
