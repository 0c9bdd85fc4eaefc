// Stand-in for Unity (UnityEngine.Object): the base of everything the engine owns; a destroyed object compares equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId = 1;
        readonly int m_id = s_nextId++;
        string m_name = "";
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public int GetInstanceID() { return m_id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        // As in Unity: an object equals itself, destroyed or not (so a list still finds it), and null once destroyed.
        public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }
        public override int GetHashCode() { return m_id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // Copies the object (and, for a GameObject or component, its whole tree) into the scene.
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, false, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        // Destroy takes effect at the end of the frame (or after t seconds).
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        // There is one scene and no scene loading, so nothing is unloaded.
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.SceneObjects(type, false)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.SceneObjects(typeof(T), false)) list.Add((T)o);
            return list.ToArray();
        }
    }
}
