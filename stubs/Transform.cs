// Stand-in for Unity's Transform: position, z rotation and scale, local to the parent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        float localAngle;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(new Vector3(0f, 0f, localAngle)); }
            set { localAngle = value.eulerAngles.z; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(new Vector3(0f, 0f, WorldAngle())); }
            set { localAngle = value.eulerAngles.z - (parentTransform == null ? 0f : parentTransform.WorldAngle()); }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            // Only the world position is kept, because localAngle and localScale stay as they
            // were, so world rotation and scale change, while Unity keeps all three.
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = world;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // Every axis is treated as the z axis with only its sign used, whereas Unity turns
            // about any axis.
            if (axis.z < 0f)
                angle = -angle;
            position = point + Rotate(position - point, angle);
            localAngle += angle;
        }

        internal Vector2 LossyScale()
        {
            Vector2 scale = new Vector2(localScale.x, localScale.y);
            return parentTransform == null ? scale : new Vector2(scale.x * parentTransform.LossyScale().x, scale.y * parentTransform.LossyScale().y);
        }

        internal void CopyLocal(Transform original, Transform newParent)
        {
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            localPosition = original.localPosition;
            localAngle = original.localAngle;
            localScale = original.localScale;
        }

        float WorldAngle()
        {
            return localAngle + (parentTransform == null ? 0f : parentTransform.WorldAngle());
        }

        Vector3 TransformPoint(Vector3 point)
        {
            Vector3 scaled = new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
            Vector3 inParent = localPosition + Rotate(scaled, localAngle);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 local = Rotate(inParent - localPosition, -localAngle);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }

        static Vector3 Rotate(Vector3 point, float degrees)
        {
            double radians = degrees * Math.PI / 180.0;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
        }
    }
}
