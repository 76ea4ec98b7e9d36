// Stand-in for the game engine's physics (UnityEngine), which can't be had here: axis-aligned
// boxes, a CharacterController that is pushed out of solid boxes, trigger and collision messages,
// and OverlapSphere.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A box of size around the object's position plus center; rotation is ignored.</summary>
    public class Collider : Component
    {
        public bool isTrigger;

        public Vector3 center;

        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min
        {
            get { return this.transform.position + this.center - this.size * 0.5f; }
        }

        internal Vector3 max
        {
            get { return this.transform.position + this.center + this.size * 0.5f; }
        }

        /// <summary>How deep the boxes overlap on each axis; negative where they are apart.</summary>
        internal Vector3 Overlap(Collider other)
        {
            Vector3 a = this.min, b = this.max, c = other.min, d = other.max;
            return new Vector3(Math.Min(b.x, d.x) - Math.Max(a.x, c.x), Math.Min(b.y, d.y) - Math.Max(a.y, c.y), Math.Min(b.z, d.z) - Math.Max(a.z, c.z));
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>True when the last Move was pushed up out of a solid box.</summary>
        public bool isGrounded { get; private set; }

        /// <summary>Moves vertically, then across, each time pushed out of solid boxes.</summary>
        public void Move(Vector3 motion)
        {
            this.isGrounded = false;
            this.Shift(new Vector3(0, motion.y, 0));
            this.Shift(new Vector3(motion.x, 0, motion.z));
        }

        /// <summary>Each solid box pushes back along the axis it overlaps least.</summary>
        private void Shift(Vector3 motion)
        {
            this.transform.position = this.transform.position + motion;
            foreach (Collider solid in Physics.Live())
            {
                Vector3 o = this.Overlap(solid);
                if (solid == this || solid.isTrigger || o.x <= 0 || o.y <= 0 || o.z <= 0)
                {
                    continue;
                }
                Vector3 away = this.min + this.max - solid.min - solid.max;
                Vector3 push = o.x < o.y && o.x < o.z ? new Vector3(away.x < 0 ? -o.x : o.x, 0, 0)
                    : o.y < o.z ? new Vector3(0, away.y < 0 ? -o.y : o.y, 0) : new Vector3(0, 0, away.z < 0 ? -o.z : o.z);
                this.isGrounded |= push.y > 0;
                this.transform.position = this.transform.position + push;
            }
        }
    }

    public class Collision
    {
        public readonly GameObject gameObject;

        internal Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Every live collider whose box comes within radius of the point.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Live())
            {
                Vector3 a = c.min, b = c.max;
                Vector3 nearest = new Vector3(Math.Clamp(position.x, a.x, b.x), Math.Clamp(position.y, a.y, b.y), Math.Clamp(position.z, a.z, b.z));
                if ((nearest - position).magnitude <= radius)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        internal static Collider[] Live()
        {
            List<Collider> live = new List<Collider>();
            foreach (GameObject g in World.objects)
            {
                foreach (Component c in g.components)
                {
                    if (c is Collider && c)
                    {
                        live.Add((Collider)c);
                    }
                }
            }
            return live.ToArray();
        }

        /// <summary>
        /// For each controller and each box it touches: OnTriggerEnter at first and OnTriggerStay
        /// after, or OnCollisionEnter on first touching a solid box, sent to both objects.
        /// </summary>
        internal static void Step()
        {
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            Collider[] live = Live();
            foreach (Collider mover in Array.FindAll(live, c => c is CharacterController))
            {
                foreach (Collider other in live)
                {
                    Vector3 o = mover.Overlap(other);
                    if (other == mover || Math.Min(o.x, Math.Min(o.y, o.z)) < -1e-3f)
                    {
                        continue;
                    }
                    now.Add((mover, other));
                    bool first = !touching.Contains((mover, other));
                    if (other.isTrigger)
                    {
                        string message = first ? "OnTriggerEnter" : "OnTriggerStay";
                        World.Send(other.gameObject, message, typeof(Collider), mover);
                        World.Send(mover.gameObject, message, typeof(Collider), other);
                    }
                    else if (first)
                    {
                        World.Send(other.gameObject, "OnCollisionEnter", typeof(Collision), new Collision(mover.gameObject));
                        World.Send(mover.gameObject, "OnCollisionEnter", typeof(Collision), new Collision(other.gameObject));
                    }
                }
            }
            touching = now;
        }
    }
}
