// Stand-in for Unity (UnityEngine.GameObject): a named, tagged object holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool m_activeSelf = true;
        Transform m_transform;

        /// <summary>
        /// Any string is accepted here, unlike Unity, which reports an error when a tag not defined
        /// in the project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AttachTransform(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Engine.AddRoot(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        // A GameObject made by Resources or by a clone before it joins the scene.
        internal GameObject(string name, bool asset, bool rect)
        {
            this.name = name;
            isAsset = asset;
            AttachTransform(rect ? new RectTransform() : new Transform());
        }

        void AttachTransform(Transform t)
        {
            t.gameObject = this;
            m_transform = t;
            components.Insert(0, t);
        }

        // Adding a RectTransform replaces the plain Transform, as in Unity.
        internal RectTransform MakeRect()
        {
            RectTransform rt = m_transform as RectTransform;
            if (rt != null) return rt;
            rt = new RectTransform();
            m_transform.CopyTo(rt);
            components.Remove(m_transform);
            m_transform.destroyed = true;
            AttachTransform(rt);
            return rt;
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset || !m_activeSelf) return false;
                Transform p = m_transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // A destroyed object is silently ignored here, unlike Unity, which throws
            // MissingReferenceException when a destroyed GameObject is used.
            if (m_activeSelf == value || destroyed) return;
            bool before = activeInHierarchy;
            m_activeSelf = value;
            Engine.ActiveChanged(this, before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return MakeRect();
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { List<T> l = new List<T>(); Collect(this, typeof(T), false, true, l); return l.ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> l = new List<Component>();
            Collect(this, type, true, includeInactive, l);
            return l.Count > 0 ? l[0] : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> l = new List<T>(); Collect(this, typeof(T), true, includeInactive, l); return l.ToArray(); }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy || t.gameObject.isAsset)
                {
                    Component c = t.gameObject.GetComponent(type);
                    if (c != null) return c;
                }
            return null;
        }

        static void Collect<T>(GameObject go, Type type, bool deep, bool includeInactive, List<T> into)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.isAsset) return;
            foreach (Component c in go.components)
                if (!c.destroyed && type.IsInstanceOfType(c)) into.Add((T)(object)c);
            if (deep)
                foreach (Transform child in go.transform.Children())
                    Collect(child.gameObject, type, true, includeInactive, into);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Finds an active object by name or by a path such as "Managers/BezierCurveManager".
        public static GameObject Find(string name)
        {
            bool rootOnly = name.StartsWith("/");
            string path = name.TrimStart('/');
            string first = path.Split('/')[0];
            string rest = path.Length > first.Length ? path.Substring(first.Length + 1) : null;
            foreach (GameObject go in Engine.AllSceneObjects())
            {
                if (rootOnly && go.transform.parent != null) continue;
                if (go.name != first || !go.activeInHierarchy) continue;
                if (rest == null) return go;
                Transform t = go.transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
