// Stand-in for the Unity engine: plain 2D physics with no solver. Bodies fall and move by their
// velocity, are pushed out of solid colliders that have no body and slowed by the ground they
// stand on, and overlapping colliders get the enter, stay and exit messages. Every collider is
// an axis-aligned box.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        Vector2 force;

        /// <summary>
        /// Unity divides both modes by the body's mass; this stub has no mass, so it acts like
        /// Unity with mass 1, and a Force only takes effect at the next Integrate.
        /// </summary>
        public void AddForce(Vector2 value, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += value;
            }
            else
            {
                force += value;
            }
        }

        internal void Integrate(float dt)
        {
            velocity += (force + new Vector2(0, -9.81f * gravityScale)) * dt;
            force = new Vector2(0, 0);
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal abstract Vector2 Size { get; }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal Vector2 Min
        {
            get { return Center - Half; }
        }

        internal Vector2 Max
        {
            get { return Center + Half; }
        }

        Vector2 Center
        {
            get { return transform.TransformPoint(offset); }
        }

        Vector2 Half
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector2(Math.Abs(Size.x * scale.x), Math.Abs(Size.y * scale.y)) / 2;
            }
        }

        internal bool Live
        {
            get { return enabled && gameObject.activeInHierarchy && !destroyed; }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size
        {
            get { return size; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Size
        {
            get { return new Vector2(radius * 2, radius * 2); }
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        /// <summary>
        /// Unity's PolygonCollider2D has no size field and takes its shape from its points; here a
        /// polygon is just a box of this size.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size
        {
            get { return size; }
        }
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics2D
    {
        const float Touch = 0.01f;
        const float Friction = 0.4f;
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) != 0)
                {
                    float dx = Math.Max(c.Min.x - point.x, Math.Max(0, point.x - c.Max.x));
                    float dy = Math.Max(c.Min.y - point.y, Math.Max(0, point.y - c.Max.y));
                    if (dx * dx + dy * dy <= radius * radius)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (GameObject go in Host.objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is Collider2D collider && collider.Live)
                    {
                        list.Add(collider);
                    }
                }
            }
            return list;
        }

        internal static void Simulate(float dt)
        {
            List<Collider2D> colliders = Colliders();
            List<Rigidbody2D> attached = colliders.ConvertAll(c => c.attachedRigidbody);
            foreach (GameObject go in Host.objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null && go.activeInHierarchy)
                {
                    body.Integrate(dt);
                    for (int i = 0; i < colliders.Count; i++)
                    {
                        if (!colliders[i].isTrigger && attached[i] == body)
                        {
                            for (int j = 0; j < colliders.Count; j++)
                            {
                                if (!colliders[j].isTrigger && attached[j] == null)
                                {
                                    PushOut(body, colliders[i], colliders[j], dt);
                                }
                            }
                        }
                    }
                }
            }
            List<Vector2> min = colliders.ConvertAll(c => c.Min);
            List<Vector2> max = colliders.ConvertAll(c => c.Max);
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody2D ra = attached[i], rb = attached[j];
                    float gap = Math.Max(Math.Max(min[i].x - max[j].x, min[j].x - max[i].x), Math.Max(min[i].y - max[j].y, min[j].y - max[i].y));
                    if ((ra != null || rb != null) && ra != rb && gap <= Touch)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var pair in now)
            {
                Message(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            }
            foreach (var pair in contacts)
            {
                if (!now.Contains(pair))
                {
                    Message(pair, "Exit");
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        /// <summary>A collider switched off leaves its contacts, so switching it on enters them again.</summary>
        internal static void Forget(Collider2D collider)
        {
            foreach (var pair in new List<(Collider2D, Collider2D)>(contacts))
            {
                if (pair.Item1 == collider || pair.Item2 == collider)
                {
                    contacts.Remove(pair);
                    Message(pair, "Exit");
                }
            }
        }

        static void PushOut(Rigidbody2D body, Collider2D own, Collider2D wall, float dt)
        {
            float dx = Math.Min(own.Max.x - wall.Min.x, wall.Max.x - own.Min.x);
            float dy = Math.Min(own.Max.y - wall.Min.y, wall.Max.y - own.Min.y);
            if (dx <= 0 || dy <= 0)
            {
                return;
            }
            float ownCenter, wallCenter;
            if (dy <= dx)
            {
                ownCenter = own.Min.y + own.Max.y;
                wallCenter = wall.Min.y + wall.Max.y;
                float sign = ownCenter >= wallCenter ? 1 : -1;
                body.transform.position += new Vector3(0, sign * dy, 0);
                if (body.velocity.y * sign < 0)
                {
                    body.velocity.y = 0;
                }
                if (sign > 0)
                {
                    float friction = Friction * 9.81f * body.gravityScale * dt;
                    body.velocity.x = Math.Abs(body.velocity.x) <= friction ? 0 : body.velocity.x - Math.Sign(body.velocity.x) * friction;
                }
            }
            else
            {
                ownCenter = own.Min.x + own.Max.x;
                wallCenter = wall.Min.x + wall.Max.x;
                float sign = ownCenter >= wallCenter ? 1 : -1;
                body.transform.position += new Vector3(sign * dx, 0, 0);
                if (body.velocity.x * sign < 0)
                {
                    body.velocity.x = 0;
                }
            }
        }

        static void Message((Collider2D, Collider2D) pair, string phase)
        {
            (Collider2D a, Collider2D b) = pair;
            bool trigger = a.isTrigger || b.isTrigger;
            Send(a, b, trigger, phase);
            Send(b, a, trigger, phase);
        }

        static void Send(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy)
            {
                return;
            }
            object argument = trigger ? other : new Collision2D { collider = other };
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour b && b.awoken)
                {
                    Host.Send(b, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", argument);
                }
            }
        }
    }
}
