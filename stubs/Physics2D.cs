// Stand-in for Unity's 2D physics components: bodies that move and fall, colliders that are boxes.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;
        public float angularVelocity;

        public void AddTorque(float torque)
        {
            angularVelocity += torque;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1f, 1f);

        // The box in the world: offset and size scaled by the transform's scale (x flips with a negative scale).
        internal Box Bounds()
        {
            Vector2 scale = transform.LossyScale();
            Vector3 position = transform.position;
            float centerX = position.x + offset.x * scale.x;
            float centerY = position.y + offset.y * scale.y;
            float halfWidth = Math.Abs(size.x * scale.x) / 2f;
            float halfHeight = Math.Abs(size.y * scale.y) / 2f;
            return new Box { xMin = centerX - halfWidth, xMax = centerX + halfWidth, yMin = centerY - halfHeight, yMax = centerY + halfHeight };
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    internal struct Box
    {
        public float xMin, xMax, yMin, yMax;

        public bool Touches(Box other)
        {
            const float skin = 0.001f;
            return xMin <= other.xMax + skin && other.xMin <= xMax + skin && yMin <= other.yMax + skin && other.yMin <= yMax + skin;
        }
    }
}
