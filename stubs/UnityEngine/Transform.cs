// Stand-in for Unity (UnityEngine.Transform and RectTransform): parent and children, local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        public bool hasChanged { get; set; }

        internal List<Transform> Children() { return m_children; }

        internal void CopyTo(Transform other)
        {
            other.m_localPosition = m_localPosition;
            other.m_localRotation = m_localRotation;
            other.m_localScale = m_localScale;
            other.m_parent = m_parent;
            if (m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(this)] = other;
            foreach (Transform c in m_children) { c.m_parent = other; other.m_children.Add(c); }
        }

        // ---- hierarchy ----

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            for (Transform t = p; t != null; t = t.m_parent) if (t == this) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (m_parent != null) m_parent.m_children.Remove(this); else Engine.RemoveRoot(gameObject);
            m_parent = p;
            if (p != null) p.m_children.Add(this); else Engine.AddRoot(gameObject);
            if (worldPositionStays)
            {
                rotation = rot;
                position = pos;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (!gameObject.isAsset && p != null && p.gameObject.isAsset) MarkAsset(gameObject, true);
            Engine.ActiveChanged(gameObject, wasActive);
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }
        static void MarkAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            foreach (Transform c in go.transform.m_children) MarkAsset(c.gameObject, asset);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_parent == null) return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Insert(Mathf.Clamp(index, 0, m_parent.m_children.Count), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        // Finds a descendant by name or by a path such as "a/b/c", inactive ones too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                if (part == "..") next = t.m_parent;
                else foreach (Transform c in t.m_children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        // ---- local and world space ----

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; hasChanged = true; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value.normalized; hasChanged = true; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 m = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
                return m_parent != null ? m_parent.localToWorldMatrix * m : m;
            }
        }
        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 position
        {
            get { return m_parent != null ? m_parent.localToWorldMatrix.MultiplyPoint3x4(m_localPosition) : m_localPosition; }
            set { localPosition = m_parent != null ? m_parent.worldToLocalMatrix.MultiplyPoint3x4(value) : value; }
        }
        public Quaternion rotation
        {
            get { return m_parent != null ? m_parent.rotation * m_localRotation : m_localRotation; }
            set { localRotation = m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// This stub multiplies the local scales of the chain component by component and ignores
        /// rotation. Unity derives lossyScale from the world rotation and scale, so the two differ
        /// when a rotated ancestor has non-uniform scale.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_localScale;
                for (Transform t = m_parent; t != null; t = t.m_parent) s = Vector3.Scale(s, t.m_localScale);
                return s;
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        // ---- movement ----

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, worldUp);
        }
    }

    // A UI object's transform: its rectangle within the parent.
    public class RectTransform : Transform
    {
    }

    public enum Space { World = 0, Self = 1 }
}
