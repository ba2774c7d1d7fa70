// Stand-in for the least physics the game needs: Collider, BoxCollider and CharacterController.
// CharacterController.Move stops on the top face of active solid BoxColliders below it and raises
// OnTriggerEnter/OnTriggerExit when it starts/stops overlapping active trigger BoxColliders.
// Boxes are world axis-aligned bounds of the collider (position, lossy scale, rotation).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
        internal virtual (Vector3 min, Vector3 max) Box() => (transform.position, transform.position);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override (Vector3, Vector3) Box()
        {
            var t = transform;
            var c = t.TransformPoint(center);
            var e = Vector3.Scale(size * 0.5f, t.lossyScale);
            var r = t.rotation;
            var ax = r * new Vector3(e.x, 0, 0); var ay = r * new Vector3(0, e.y, 0); var az = r * new Vector3(0, 0, e.z);
            var h = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return (c - h, c + h);
        }
    }

    public class CharacterController : Collider
    {
        public float height = 2f, radius = 0.5f, stepOffset = 0.3f;
        public Vector3 center;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        [NonSerialized] HashSet<Collider> touching = new HashSet<Collider>();

        // The upright capsule's bounds at the given position.
        (Vector3 min, Vector3 max) Capsule(Vector3 pos)
        {
            var s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z)), hh = Math.Max(height * Math.Abs(s.y) / 2, r);
            var c = pos + Vector3.Scale(center, s);
            return (new Vector3(c.x - r, c.y - hh, c.z - r), new Vector3(c.x + r, c.y + hh, c.z + r));
        }
        internal override (Vector3, Vector3) Box() => Capsule(transform.position);

        // Colliders on the controller's own object or its children do not touch it.
        bool Own(Collider c)
        {
            for (var t = c.transform; t != null; t = t.parent) if (t == transform) return true;
            return false;
        }

        public CollisionFlags Move(Vector3 motion)
        {
            var from = transform.position;
            var to = from + motion;
            var flags = CollisionFlags.None;
            float oldBottom = Capsule(from).min.y, newBottom = oldBottom + motion.y;
            var (cmin, cmax) = Capsule(to);
            float? landTop = null;
            if (motion.y <= 0)
                foreach (var b in Loop.ticked.OfType<BoxCollider>())
                {
                    if (b.isTrigger || !b.Live || Own(b)) continue;
                    var (bmin, bmax) = b.Box();
                    if (cmax.x <= bmin.x || cmin.x >= bmax.x || cmax.z <= bmin.z || cmin.z >= bmax.z) continue;
                    // lands when its feet cross the top face (or step up onto it), never from under the box
                    if (bmax.y >= newBottom && bmax.y <= oldBottom + stepOffset && bmax.y > (landTop ?? float.MinValue)) landTop = bmax.y;
                }
            if (landTop.HasValue) { to.y += landTop.Value - newBottom; flags |= CollisionFlags.Below; }
            transform.position = to;
            isGrounded = landTop.HasValue;
            velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
            Triggers();
            return flags;
        }

        void Triggers()
        {
            var (cmin, cmax) = Capsule(transform.position);
            var now = new HashSet<Collider>();
            foreach (var b in Loop.ticked.OfType<BoxCollider>())
            {
                if (!b.isTrigger || !b.Live || Own(b)) continue;
                var (bmin, bmax) = b.Box();
                if (cmax.x > bmin.x && cmin.x < bmax.x && cmax.y > bmin.y && cmin.y < bmax.y && cmax.z > bmin.z && cmin.z < bmax.z) now.Add(b);
            }
            foreach (var b in now.Where(b => !touching.Contains(b)).ToList())
            {
                Loop.Send(gameObject, "OnTriggerEnter", b);
                if (b.Live) Loop.Send(b.gameObject, "OnTriggerEnter", this);
            }
            // A trigger that was switched off or destroyed leaves without a message, as in Unity.
            foreach (var b in touching.Where(b => !now.Contains(b) && b.Live).ToList())
            {
                Loop.Send(gameObject, "OnTriggerExit", b);
                Loop.Send(b.gameObject, "OnTriggerExit", this);
            }
            touching = now;
        }
    }
}
