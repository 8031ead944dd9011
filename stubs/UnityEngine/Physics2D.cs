// Stand-in for the Unity engine's 2D physics: box collider world bounds come from position, scale, size and
// offset; each physics step moves bodies by velocity, gravity, forces and MovePosition, then sends
// OnTriggerEnter2D/Stay2D/Exit2D for overlapping pairs with a trigger and OnCollisionEnter2D/Exit2D for
// overlapping solid pairs with a Rigidbody2D; a pair keeps one order by instance id, so a sibling reorder is no
// new contact. As in the engine, the messages reach disabled scripts too.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static Physics2D()
        {
            EngineHost.ResetHooks += () => { touching.Clear(); gravity = new Vector2(0, -9.81f); };
        }

        internal static void Step(float dt)
        {
            var all = EngineHost.AllGameObjects().Where(g => g.activeInHierarchy).ToList();
            foreach (var rb in all.SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList()) rb.Step(dt);

            var colliders = all.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            foreach (var c in colliders) if (!c.isTrigger && c.attachedRigidbody?.bodyType == RigidbodyType2D.Dynamic) PushOut(c, colliders);
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i]; var b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.Overlaps(b)) now.Add(a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a));
                }
            foreach (var pair in now)
                Notify(pair, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching.ToList())
                if (!now.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed) Notify(pair, "Exit");
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>A dynamic body does not sink into solid colliders that are not dynamic: it is pushed out the short way and stops along that axis.</summary>
        static void PushOut(Collider2D c, List<Collider2D> colliders)
        {
            var rb = c.attachedRigidbody;
            foreach (var o in colliders)
            {
                if (o.isTrigger || o.gameObject == c.gameObject || o.attachedRigidbody?.bodyType == RigidbodyType2D.Dynamic || !c.Overlaps(o)) continue;
                Bounds a = c.bounds, b = o.bounds;
                float dx = a.center.x < b.center.x ? b.min.x - a.max.x : b.max.x - a.min.x;
                float dy = a.center.y < b.center.y ? b.min.y - a.max.y : b.max.y - a.min.y;
                var v = rb.velocity;
                if (Math.Abs(dx) < Math.Abs(dy)) { rb.transform.position += new Vector3(dx, 0); if (v.x * dx < 0) v.x = 0; }
                else { rb.transform.position += new Vector3(0, dy); if (v.y * dy < 0) v.y = 0; }
                rb.velocity = v;
            }
        }

        static void Notify((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            if (trigger)
            {
                SendTo(pair.a, "OnTrigger" + phase + "2D", pair.b);
                SendTo(pair.b, "OnTrigger" + phase + "2D", pair.a);
            }
            else
            {
                SendTo(pair.a, "OnCollision" + phase + "2D", new Collision2D(pair.b));
                SendTo(pair.b, "OnCollision" + phase + "2D", new Collision2D(pair.a));
            }
        }

        static void SendTo(Collider2D self, string message, object arg)
        {
            if (self.destroyed) return;
            var targets = new List<GameObject> { self.gameObject };
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (var go in targets)
                foreach (var mb in go.GetComponents<MonoBehaviour>())
                    if (!mb.destroyed) EngineHost.Send(mb, message, new[] { arg });
        }
    }

    public class Rigidbody2D : Component
    {
        Vector2? moveTarget;
        Vector2 force;
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public float gravityScale { get; set; } = 1;
        public Vector2 position => transform.position;

        public void MovePosition(Vector2 p) => moveTarget = p;
        public void AddForce(Vector2 f) => force += f;

        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Static) return;
            if (bodyType == RigidbodyType2D.Dynamic)
                velocity += (Physics2D.gravity * gravityScale + force) * dt;
            force = Vector2.zero;
            var z = transform.position.z;
            Vector2 p = moveTarget ?? (Vector2)transform.position + velocity * dt;
            moveTarget = null;
            transform.position = new Vector3(p.x, p.y, z);
            if (angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2 Extents => Vector2.zero;
        Vector2 Center => transform.TransformPoint(offset);
        Vector2 WorldExtents { get { var s = transform.lossyScale; return Vector2.Scale(Extents, new Vector2(Math.Abs(s.x), Math.Abs(s.y))); } }
        public Bounds bounds => new Bounds(Center, WorldExtents * 2);
        /// <summary>Fills results with the enabled colliders overlapping this one; returns how many.</summary>
        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            int n = 0;
            foreach (var go in EngineHost.AllGameObjects().Where(g => g.activeInHierarchy))
                foreach (var c in go.GetComponents<Collider2D>())
                    if (n < results.Length && c != this && c.enabled && (contactFilter.useTriggers || !c.isTrigger) && Overlaps(c)) results[n++] = c;
            return n;
        }

        internal bool Overlaps(Collider2D o) => bounds.Intersects(o.bounds);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 Extents => size / 2;
    }

    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; }
    }
}
