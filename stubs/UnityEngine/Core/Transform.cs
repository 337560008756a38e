// Stand-in of Unity's Transform (UnityEngine): local pose, ordered children, parenting that keeps the world pose, Find by path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            parentT = null;
            children = new List<Transform>();
        }

        internal Transform Root()
        {
            Transform t = this;
            while (t.parentT != null)
            {
                t = t.parentT;
            }
            return t;
        }

        // ---- pose ----

        internal virtual Vector3 GetLocalPosition()
        {
            return m_LocalPosition;
        }

        internal virtual void SetLocalPosition(Vector3 value)
        {
            m_LocalPosition = value;
        }

        public Vector3 localPosition { get { return GetLocalPosition(); } set { SetLocalPosition(value); } }

        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }

        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
            set { localPosition = parentT == null ? value : parentT.worldToLocalMatrix.MultiplyPoint3x4(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? m_LocalRotation : parentT.rotation * m_LocalRotation; }
            set { m_LocalRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

        // Product of the local scales up the hierarchy (rotation skew ignored).
        public Vector3 lossyScale { get { return parentT == null ? m_LocalScale : Vector3.Scale(parentT.lossyScale, m_LocalScale); } }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 m = Matrix4x4.TRS(localPosition, m_LocalRotation, m_LocalScale);
                return parentT == null ? m : parentT.localToWorldMatrix * m;
            }
        }

        // Built from the inverse local poses, so a zero scale gives zero rather than a failed inverse.
        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(m_LocalRotation), Vector3.one);
                Vector3 s = m_LocalScale;
                for (int c = 0; c < 3; c++)
                {
                    m[0, c] *= s.x == 0f ? 0f : 1f / s.x;
                    m[1, c] *= s.y == 0f ? 0f : 1f / s.y;
                    m[2, c] *= s.z == 0f ? 0f : 1f / s.z;
                }
                Vector3 t = m.MultiplyVector(-localPosition);
                m.m03 = t.x;
                m.m13 = t.y;
                m.m23 = t.z;
                return parentT == null ? m : m * parentT.worldToLocalMatrix;
            }
        }

        // About the local axis (Space.Self, the only frame the scripts use).
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
        }

        // ---- hierarchy ----

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        // Keeps the world position, rotation and scale unless worldPositionStays is false; activation follows the new parent.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT))
            {
                return;
            }
            for (Transform t = p; t != null; t = t.parentT)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make '" + go.m_Name + "' a child of itself or of one of its children.");
                    return;
                }
            }
            bool was = go.activeInHierarchy;
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            if (parentT != null)
            {
                parentT.children.Remove(this);
                parentT = null;
            }
            Attach(p);
            if (worldPositionStays)
            {
                rotation = wr;
                position = wp;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(ps.x == 0f ? 0f : ws.x / ps.x, ps.y == 0f ? 0f : ws.y / ps.y, ps.z == 0f ? 0f : ws.z / ps.z);
            }
            bool now = go.activeInHierarchy;
            if (was != now)
            {
                if (now)
                {
                    GameObject.ActivateTree(go);
                }
                else
                {
                    GameObject.DeactivateTree(go);
                }
            }
        }

        // Appends under p without touching the local values.
        internal void Attach(Transform p)
        {
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, where
            // Unity throws a UnityException.
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return parentT == null ? System.Array.IndexOf(Engine.RootObjects(), go) : parentT.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentT == null)
            {
                // A root object keeps its place in this stub, so SetSiblingIndex and
                // SetAsLastSibling do nothing for it, unlike Unity, which reorders the scene's
                // root objects.
                return;
            }
            List<Transform> list = parentT.children;
            list.Remove(this);
            list.Insert(index < 0 ? 0 : (index > list.Count ? list.Count : index), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        // A direct child by name, or a slash path of names; inactive children count; null when none.
        public Transform Find(string n)
        {
            return FindPath(this, n.Split('/'), 0);
        }

        static Transform FindPath(Transform t, string[] parts, int i)
        {
            while (i < parts.Length && parts[i].Length == 0)
            {
                i++;
            }
            if (i == parts.Length)
            {
                return t;
            }
            foreach (Transform child in t.children)
            {
                if (child.go.m_Name == parts[i])
                {
                    Transform found = FindPath(child, parts, i + 1);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        // Direct children in sibling order, read by index as it goes.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++)
            {
                yield return children[i];
            }
        }
    }
}
