// A plain stand-in for the Unity engine, written for the scripts in src/: plain 2D bodies and colliders.
// Velocity and gravity move the bodies; there is no collision solving, the host delivers the contacts.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Rigidbody2D here has no rotation, drag or sleeping, and colliders serve only bounds and
    /// raycasts. Bodies therefore follow only velocity, force and gravity.
    /// </summary>
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        public Vector2 centerOfMass;
        private Vector2 force;

        // A force changes the velocity by force over mass through the next frame; an impulse by impulse over mass at once.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force / mass;
            }
            else
            {
                this.force += force;
            }
        }

        internal void Step(float deltaTime)
        {
            if (constraints == RigidbodyConstraints2D.FreezeAll)
            {
                velocity = Vector2.zero;
            }
            else
            {
                velocity += (Physics2D.gravity * gravityScale + force / mass) * deltaTime;
                transform.position += (Vector3)(velocity * deltaTime);
            }
            force = Vector2.zero;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 center
        {
            get { return transform.position + Vector3.Scale(transform.lossyScale, offset); }
        }

        // The axis-aligned box around the collider, scaled as its transform is.
        public virtual Bounds bounds
        {
            get { return new Bounds { center = center }; }
        }

        // The distance along the ray where it enters this collider, if it does within maxDistance.
        internal virtual bool Cast(Vector2 origin, Vector2 direction, float maxDistance, out float distance)
        {
            distance = 0;
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds { center = center, extents = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0) / 2 };
            }
        }

        internal override bool Cast(Vector2 origin, Vector2 direction, float maxDistance, out float distance)
        {
            Vector2 half = bounds.extents;
            float enter = 0;
            float exit = maxDistance;
            float[] starts = { origin.x, origin.y };
            float[] steps = { direction.x, direction.y };
            float[] lows = { center.x - half.x, center.y - half.y };
            float[] highs = { center.x + half.x, center.y + half.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (Math.Abs(steps[axis]) < 1e-9f)
                {
                    if (starts[axis] < lows[axis] || starts[axis] > highs[axis])
                    {
                        enter = float.MaxValue;
                    }
                    continue;
                }
                float near = (lows[axis] - starts[axis]) / steps[axis];
                float far = (highs[axis] - starts[axis]) / steps[axis];
                enter = Math.Max(enter, Math.Min(near, far));
                exit = Math.Min(exit, Math.Max(near, far));
            }
            distance = enter;
            return enter <= exit;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                float scaledRadius = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
                return new Bounds { center = center, extents = new Vector3(scaledRadius, scaledRadius, 0) };
            }
        }

        internal override bool Cast(Vector2 origin, Vector2 direction, float maxDistance, out float distance)
        {
            float scaledRadius = bounds.extents.x;
            Vector2 toOrigin = origin - center;
            float along = toOrigin.x * direction.x + toOrigin.y * direction.y;
            float rest = toOrigin.sqrMagnitude - scaledRadius * scaledRadius;
            float discriminant = along * along - rest;
            distance = rest <= 0 ? 0 : -along - (float)Math.Sqrt(Math.Max(discriminant, 0));
            return discriminant >= 0 && distance >= 0 && distance <= maxDistance;
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject, Collider2D otherCollider, Vector2 relativeVelocity, ContactPoint2D[] contacts)
        {
            this.gameObject = gameObject;
            this.otherCollider = otherCollider;
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts;
        }

        public GameObject gameObject { get; }
        public Collider2D otherCollider { get; }
        public Vector2 relativeVelocity { get; }
        public ContactPoint2D[] contacts { get; }

        public ContactPoint2D GetContact(int index)
        {
            return contacts[index];
        }
    }

    /// <summary>
    /// This carries no normal or fraction, both of which Unity's hit also gives.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public struct LayerMask
    {
        // Reads the table of layer names that the host sets; -1 for a name it doesn't hold.
        public static int NameToLayer(string layerName)
        {
            // Only the host's table counts, so even Unity's built-in names such as Default give -1
            // unless the host adds them.
            return Engine.layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity is fixed and internal here. In Unity, Physics2D.gravity is a public setting that
        /// scripts may change.
        /// </summary>
        internal static readonly Vector2 gravity = new Vector2(0, -9.81f);

        // The nearest enabled collider of a masked layer that the segment crosses; a null collider when none.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 unit = direction.normalized;
            RaycastHit2D nearest = new RaycastHit2D { distance = float.MaxValue };
            foreach (GameObject each in Engine.Live().ToArray())
            {
                if ((layerMask & (1 << each.layer)) == 0)
                {
                    continue;
                }
                foreach (Collider2D collider in each.GetComponents<Collider2D>())
                {
                    if (collider.enabled && collider.Cast(origin, unit, distance, out float hit) && hit < nearest.distance)
                    {
                        nearest = new RaycastHit2D { collider = collider, point = origin + unit * hit, distance = hit };
                    }
                }
            }
            return nearest.collider ? nearest : default(RaycastHit2D);
        }

        internal static void Step(float deltaTime)
        {
            if (deltaTime == 0)
            {
                return;
            }
            foreach (GameObject each in Engine.Live().ToArray())
            {
                each.GetComponent<Rigidbody2D>()?.Step(deltaTime);
            }
        }
    }
}
