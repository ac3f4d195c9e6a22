// Stand-in for the game engine (UnityEngine): the transform hierarchy.
// World position and angles simply add the parent's; no full rotation maths.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Vector3 angles;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent { get; private set; }

        public Vector3 localEulerAngles
        {
            get { return Wrap(angles); }
            set { angles = value; }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return parent == null ? localEulerAngles : Wrap(parent.eulerAngles + angles); }
            set { angles = parent == null ? value : value - parent.eulerAngles; }
        }

        public Vector3 forward
        {
            get
            {
                Vector3 e = eulerAngles * (Mathf.PI / 180f);
                return new Vector3(Mathf.Sin(e.y) * Mathf.Cos(e.x), -Mathf.Sin(e.x), Mathf.Cos(e.y) * Mathf.Cos(e.x));
            }
        }

        public Transform root { get { return parent == null ? this : parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position, e = eulerAngles;
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            if (worldPositionStays) { position = p; eulerAngles = e; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(xAngle, yAngle, zAngle, Space.Self);
        }

        /// <summary>
        /// relativeTo is ignored here: every call adds to the local Euler angles, whereas in Unity
        /// Space.World turns the object about world axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            angles = angles + new Vector3(xAngle, yAngle, zAngle);
        }

        static Vector3 Wrap(Vector3 v)
        {
            return new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
        }

        static float Wrap(float a)
        {
            a %= 360f;
            return a < 0f ? a + 360f : a;
        }
    }
}
