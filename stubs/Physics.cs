// Stand-in for the Unity engine, not the real thing: 2D bodies and colliders as axis-aligned boxes,
// moved and checked by Engine.Physics.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>
    /// A box of size around offset, both in the object's units and scaled with it.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            (Vector2 center, Vector2 half) = Box();
            (Vector2 otherCenter, Vector2 otherHalf) = other.Box();
            return Math.Abs(center.x - otherCenter.x) < half.x + otherHalf.x && Math.Abs(center.y - otherCenter.y) < half.y + otherHalf.y;
        }

        private (Vector2, Vector2) Box()
        {
            Vector3 scale = transform.lossyScale;
            Vector3 position = transform.position;
            return (new Vector2(position.x + offset.x * scale.x, position.y + offset.y * scale.y),
                new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2));
        }
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class EdgeCollider2D : Collider2D
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }
}
