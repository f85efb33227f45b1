// Stand-in for Unity's trigger physics: not Unity itself. Box colliders are scaled and turned with
// their object; after each fixed step overlapping pairs get OnTriggerEnter, OnTriggerStay and
// OnTriggerExit on both sides.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { }

    /// <summary>
    /// Every box here acts as a trigger, with no isTrigger flag and no Rigidbody required, whereas
    /// Unity sends trigger messages only when a collider is a trigger and one side has a Rigidbody.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Reset() => touching.Clear();

        struct Box
        {
            public BoxCollider collider;
            public Vector3 center, min, max;
            public Vector3[] axes;
            public float[] half;
        }

        static Box Place(BoxCollider c)
        {
            Transform t = c.transform;
            // Only the object's own scale counts, so a scaled parent does not resize the box,
            // unlike Unity, which uses the world scale.
            Vector3 scale = t.localScale;
            Vector3 s = Vector3.Scale(c.size, scale);
            var b = new Box
            {
                collider = c,
                center = t.position + t.rotation * Vector3.Scale(c.center, scale),
                axes = new[] { t.rotation * new Vector3(1, 0, 0), t.rotation * new Vector3(0, 1, 0), t.rotation * new Vector3(0, 0, 1) },
                half = new[] { Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2 },
            };
            var reach = new Vector3(Reach(b, new Vector3(1, 0, 0)), Reach(b, new Vector3(0, 1, 0)), Reach(b, new Vector3(0, 0, 1)));
            b.min = b.center - reach;
            b.max = b.center + reach;
            return b;
        }

        static float Reach(Box b, Vector3 axis) =>
            b.half[0] * Math.Abs(Vector3.Dot(b.axes[0], axis)) + b.half[1] * Math.Abs(Vector3.Dot(b.axes[1], axis)) + b.half[2] * Math.Abs(Vector3.Dot(b.axes[2], axis));

        /// <summary>Separating axis test of two turned boxes; boxes that only touch do not overlap.</summary>
        static bool Overlap(Box a, Box b)
        {
            if (a.max.x <= b.min.x || b.max.x <= a.min.x || a.max.y <= b.min.y || b.max.y <= a.min.y || a.max.z <= b.min.z || b.max.z <= a.min.z)
                return false;
            Vector3 d = b.center - a.center;
            var axes = a.axes.Concat(b.axes).Concat(a.axes.SelectMany(u => b.axes.Select(v => Vector3.Cross(u, v))));
            foreach (Vector3 axis in axes)
                if (Vector3.Dot(axis, axis) > 1e-6f && Math.Abs(Vector3.Dot(d, axis)) >= Reach(a, axis) + Reach(b, axis))
                    return false;
            return true;
        }

        internal static void Step()
        {
            Box[] boxes = Host.Alive().SelectMany(g => g.components.OfType<BoxCollider>()).Select(Place).ToArray();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if (boxes[i].collider.gameObject != boxes[j].collider.gameObject && Overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i].collider, boxes[j].collider));
            foreach (var pair in now) Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Tell(pair, "OnTriggerExit");
            touching = now;
        }

        static void Tell((BoxCollider a, BoxCollider b) pair, string message)
        {
            Host.Send(pair.a.gameObject, message, pair.b);
            Host.Send(pair.b.gameObject, message, pair.a);
        }
    }
}
