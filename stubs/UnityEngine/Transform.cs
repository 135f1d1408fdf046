// Stand-in for the Unity engine (UnityEngine): Transform, in 2D (position, scale, a rotation about z).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 local;
        internal float localAngle;

        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // The world position and angle stay, as with Unity's default SetParent.
                Vector3 world = position;
                float worldAngle = angle;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
                angle = worldAngle;
            }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.TransformPoint(local); }
            set { local = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        internal float angle
        {
            get { return parentTransform == null ? localAngle : parentTransform.angle + localAngle; }
            set { localAngle = parentTransform == null ? value : value - parentTransform.angle; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0f, 0f, angle); }
            set { angle = value.angle; }
        }

        public Vector3 right
        {
            get { return Rotated(Vector3.right, angle); }
            set { angle = Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg; }
        }

        public void Translate(Vector3 translation)
        {
            position += Rotated(translation, angle);
        }

        public void Rotate(Vector3 eulers)
        {
            // Only the z angle is used and x and y are ignored, unlike Unity, which rotates in 3D.
            localAngle += eulers.z;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            // Only this transform's own localScale is applied, so a grandparent's scale doesn't
            // multiply into a child's world position as it does in Unity.
            Vector3 scaled = new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
            return position + Rotated(scaled, angle);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Rotated(point - position, -angle);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        private static Vector3 Rotated(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180.0;
            float cos = (float)Math.Cos(r);
            float sin = (float)Math.Sin(r);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }
}
