// Stand-in for the Unity engine (UnityEngine): plain 2D physics. Bodies move by velocity and gravity
// and stand on solid boxes, axis-aligned boxes overlap and send enter and exit messages, rays hit
// boxes. No full solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public float rotation
        {
            get { return transform.angle; }
            set { transform.angle = value; }
        }

        /// <summary>
        /// Sets the angle at once, unlike Unity's MoveRotation, which applies it during the next
        /// physics update.
        /// </summary>
        public void MoveRotation(float angle)
        {
            rotation = angle;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size
        {
            get { return Vector2.zero; }
        }

        internal void Box(out Vector2 min, out Vector2 max)
        {
            Vector2 center = transform.TransformPoint(offset);
            Vector3 scale = transform.localScale;
            // Only the scale magnitudes widen the box and the transform's angle is ignored, so a
            // rotated collider stays axis-aligned here, unlike Unity, which rotates a
            // BoxCollider2D with its transform.
            Vector2 half = new Vector2(Size.x * Math.Abs(scale.x), Size.y * Math.Abs(scale.y)) / 2f;
            min = center - half;
            max = center + half;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size
        {
            get { return size; }
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        public static bool queriesStartInColliders = true;

        private static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();

        private static List<Collider2D> Colliders()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject go in World.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is Collider2D collider && collider.enabled)
                        {
                            found.Add(collider);
                        }
                    }
                }
            }
            return found;
        }

        // Boxes that come closer than skin count as overlapping.
        private static bool Overlap(Collider2D a, Collider2D b, float skin)
        {
            a.Box(out Vector2 aMin, out Vector2 aMax);
            b.Box(out Vector2 bMin, out Vector2 bMax);
            return aMin.x < bMax.x + skin && bMin.x < aMax.x + skin && aMin.y < bMax.y + skin && bMin.y < aMax.y + skin;
        }

        // A solid collider of a body against a solid collider of an object with no Rigidbody2D.
        private static bool Solid(Collider2D a, Collider2D b)
        {
            // Two colliders that both have a Rigidbody2D are never solid here, so such bodies pass
            // through each other without being pushed apart, unlike Unity, where two dynamic
            // bodies collide.
            return !a.isTrigger && !b.isTrigger && (a.GetComponent<Rigidbody2D>() == null) != (b.GetComponent<Rigidbody2D>() == null);
        }

        // Pushes the body out of a solid box along the axis where they overlap least, and stops its
        // velocity into that box.
        private static void PushOut(Rigidbody2D body, Collider2D own, Collider2D other)
        {
            own.Box(out Vector2 aMin, out Vector2 aMax);
            other.Box(out Vector2 bMin, out Vector2 bMax);
            float dx = Math.Min(aMax.x, bMax.x) - Math.Max(aMin.x, bMin.x);
            float dy = Math.Min(aMax.y, bMax.y) - Math.Max(aMin.y, bMin.y);
            if (dx <= 0f || dy <= 0f)
            {
                return;
            }
            Vector2 away = aMin + aMax - bMin - bMax;
            Vector2 push = dx < dy ? new Vector2(away.x < 0f ? -dx : dx, 0f) : new Vector2(0f, away.y < 0f ? -dy : dy);
            body.position += push;
            if (body.velocity.x * push.x < 0f)
            {
                body.velocity.x = 0f;
            }
            if (body.velocity.y * push.y < 0f)
            {
                body.velocity.y = 0f;
            }
        }

        // One fixed step: bodies move and stand on solid boxes, then pairs that start or stop
        // overlapping get their messages. A body resting on a solid box stays in contact with it.
        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<Collider2D> colliders = Colliders();
            foreach (GameObject go in World.objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null && go.activeInHierarchy)
                {
                    body.velocity += gravity * body.gravityScale * dt;
                    body.position += body.velocity * dt;
                    foreach (Collider2D own in colliders.FindAll(c => c.gameObject == go))
                    {
                        foreach (Collider2D other in colliders)
                        {
                            if (Solid(own, other))
                            {
                                PushOut(body, own, other);
                            }
                        }
                    }
                }
            }

            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    bool moving = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                    if (a.gameObject != b.gameObject && moving && Overlap(a, b, Solid(a, b) ? 0.01f : 0f))
                    {
                        now.Add((a, b));
                    }
                }
            }
            // Colliders keep their order in the scene, so a pair is always listed the same way round.
            List<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach (var pair in before)
            {
                if (!now.Contains(pair))
                {
                    Contact(pair.Item1, pair.Item2, "Exit");
                }
            }
            foreach (var pair in now)
            {
                if (!before.Contains(pair))
                {
                    Contact(pair.Item1, pair.Item2, "Enter");
                }
            }
        }

        private static void Contact(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Message(a, b, trigger, phase);
            Message(b, a, trigger, phase);
        }

        private static void Message(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            GameObject go = self.gameObject;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed && go.activeInHierarchy)
                {
                    if (trigger)
                    {
                        b.Send("OnTrigger" + phase + "2D", other);
                    }
                    else
                    {
                        b.Send("OnCollision" + phase + "2D", new Collision2D(other));
                    }
                }
            }
        }

        // The nearest collider along the ray; one that holds the origin is skipped unless
        // queriesStartInColliders is set.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = distance;
            // Every enabled collider is tested whatever its layer, unlike Unity's Raycast without
            // a layer mask, which skips the Ignore Raycast layer.
            foreach (Collider2D c in Colliders())
            {
                c.Box(out Vector2 min, out Vector2 max);
                bool inside = origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y;
                if (inside && !queriesStartInColliders)
                {
                    continue;
                }
                float enter = 0f;
                float exit = float.MaxValue;
                if (!Slab(origin.x, d.x, min.x, max.x, ref enter, ref exit) || !Slab(origin.y, d.y, min.y, max.y, ref enter, ref exit))
                {
                    continue;
                }
                if (enter <= nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                    hit.point = origin + d * enter;
                }
            }
            return hit;
        }

        private static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(direction) < 1e-8f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction;
            float t2 = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                c.Box(out Vector2 min, out Vector2 max);
                Vector2 closest = new Vector2(Math.Clamp(point.x, min.x, max.x), Math.Clamp(point.y, min.y, max.y));
                if ((closest - point).magnitude <= radius)
                {
                    return c;
                }
            }
            return null;
        }

        internal static void Clear()
        {
            queriesStartInColliders = true;
            touching = new List<(Collider2D, Collider2D)>();
        }
    }
}
