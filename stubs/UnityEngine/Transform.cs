// Stand-in for the Unity engine: Transform (hierarchy, local/world position, scale, z rotation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition;
        private Vector3 m_localScale = Vector3.one;
        private Vector3 m_localEulerAngles;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        /// Keeps the local values (position, scale, rotation).
        public void SetParent(Transform newParent)
        {
            if (ReferenceEquals(newParent, m_parent))
            {
                return;
            }
            for (Transform t = newParent; !ReferenceEquals(t, null); t = t.m_parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: a transform cannot be parented to itself or its child.");
                    return;
                }
            }
            // Unity's one-argument SetParent keeps the world position by changing the local
            // values; this stub keeps the local values, so the world position follows the new
            // parent.
            Detach();
            m_parent = newParent;
            if (ReferenceEquals(newParent, null))
            {
                PlayerLoop.s_roots.Add(gameObject);
            }
            else
            {
                newParent.m_children.Add(this);
            }
        }

        // Leaves the parent (or the scene root list) without joining anything.
        internal void Detach()
        {
            if (ReferenceEquals(m_parent, null))
            {
                PlayerLoop.s_roots.Remove(gameObject);
            }
            else
            {
                m_parent.m_children.Remove(this);
                m_parent = null;
            }
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(m_parent, null) ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = ReferenceEquals(m_parent, null) ? value : m_parent.InverseTransformPoint(value); }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return new Vector3(Normalize(m_localEulerAngles.x), Normalize(m_localEulerAngles.y), Normalize(m_localEulerAngles.z)); }
            set { m_localEulerAngles = value; }
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 sum = m_localEulerAngles;
                for (Transform t = m_parent; !ReferenceEquals(t, null); t = t.m_parent)
                {
                    // Angles add per axis, which matches Unity's composed rotations only when
                    // every rotation is about z.
                    sum += t.m_localEulerAngles;
                }
                return new Vector3(Normalize(sum.x), Normalize(sum.y), Normalize(sum.z));
            }
            set
            {
                m_localEulerAngles = ReferenceEquals(m_parent, null) ? value : value - m_parent.eulerAngles;
            }
        }

        private static float Normalize(float angle)
        {
            float a = angle % 360f;
            return a < 0f ? a + 360f : a;
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public int GetSiblingIndex()
        {
            return ReferenceEquals(m_parent, null) ? PlayerLoop.s_roots.IndexOf(gameObject) : m_parent.m_children.IndexOf(this);
        }

        /// Child path "A/B/C" below this transform; inactive children are found too.
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

        /// Local point -> world point: scale, rotate about z, translate, then the same for each parent.
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 scaled = new Vector3(point.x * m_localScale.x, point.y * m_localScale.y, point.z * m_localScale.z);
            // Only the z angle is applied; Unity applies the full rotation, so results match Unity
            // only for rotations about z.
            Vector3 p = m_localPosition + RotateZ(scaled, m_localEulerAngles.z);
            return ReferenceEquals(m_parent, null) ? p : m_parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = ReferenceEquals(m_parent, null) ? point : m_parent.InverseTransformPoint(point);
            p = RotateZ(p - m_localPosition, -m_localEulerAngles.z);
            return new Vector3(Divide(p.x, m_localScale.x), Divide(p.y, m_localScale.y), Divide(p.z, m_localScale.z));
        }

        private static float Divide(float value, float scale)
        {
            return scale == 0f ? 0f : value / scale;
        }

        private static Vector3 RotateZ(Vector3 v, float degrees)
        {
            if (degrees == 0f)
            {
                return v;
            }
            double rad = degrees * Math.PI / 180.0;
            float cos = (float)Math.Cos(rad);
            float sin = (float)Math.Sin(rad);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }
}
