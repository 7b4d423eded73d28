// Stand-in for the game engine: circle triggers, tested after each fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A circle trigger; radius in world units (the object's scale is ignored).</summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        internal int contactEpoch;   // bumped when its object goes inactive: it forgets its contacts
    }

    static class Physics2D
    {
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        static Dictionary<long, (int, int)> touching = new Dictionary<long, (int, int)>();

        struct Entry
        {
            public Collider2D c;
            public float x, y, r;
        }

        /// <summary>Enter on the first step two circles overlap, Stay on each later one.</summary>
        internal static void Step()
        {
            var live = new List<Entry>(colliders.Count);
            foreach (Collider2D c in colliders)
            {
                if (c.destroyed || !c.go.activeInHierarchy) continue;
                Vector3 p = c.transform.position;
                live.Add(new Entry { c = c, x = p.x, y = p.y, r = Math.Max(0f, c.radius) });
            }
            // Sweep along x: only circles whose x extents meet can overlap.
            live.Sort((a, b) => (a.x - a.r).CompareTo(b.x - b.r));
            var pairs = new List<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < live.Count; i++)
            {
                Entry a = live[i];
                for (int j = i + 1; j < live.Count && live[j].x - live[j].r <= a.x + a.r; j++)
                {
                    Entry b = live[j];
                    if (ReferenceEquals(a.c.go, b.c.go)) continue;
                    float dx = a.x - b.x, dy = a.y - b.y, rr = a.r + b.r;
                    if (dx * dx + dy * dy < rr * rr)
                        pairs.Add(a.c.id < b.c.id ? (a.c, b.c) : (b.c, a.c));
                }
            }
            pairs.Sort((p, q) => p.a.id != q.a.id ? p.a.id.CompareTo(q.a.id) : p.b.id.CompareTo(q.b.id));

            var now = new Dictionary<long, (int, int)>(pairs.Count);
            foreach (var (a, b) in pairs)
            {
                long key = ((long)a.id << 32) | (uint)b.id;
                bool stay = touching.TryGetValue(key, out var epochs) && epochs == (a.contactEpoch, b.contactEpoch);
                now[key] = (a.contactEpoch, b.contactEpoch);
                Deliver(a.go, b, stay);
                Deliver(b.go, a, stay);
            }
            touching = now;
        }

        // Sent to every script on the object, while it stays active.
        static void Deliver(GameObject target, Collider2D other, bool stay)
        {
            foreach (Component c in target.components.ToArray())
            {
                if (!target.activeInHierarchy) return;
                if (c is not MonoBehaviour b || b.destroyed) continue;
                Messages m = Messages.Of(b);
                (stay ? m.OnTriggerStay2D : m.OnTriggerEnter2D)?.Call(b, other);
            }
        }

        internal static void Reset()
        {
            colliders.Clear();
            touching.Clear();
        }
    }
}
