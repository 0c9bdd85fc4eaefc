// Stand-in for Unity's Object.Instantiate: copies an object tree and its components' serialized fields,
// pointing references inside the tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly s_engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                // A non-GameObject object is copied field by field here, private and
                // non-serialized fields included, with arrays shared and lists shallow-copied.
                // Unity copies only serialized fields and gives the rest their initial values.
                Object copy = (Object)CopyPlain(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = go ?? comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var kv in new List<KeyValuePair<Object, Object>>(map))
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);

            if (parent != null) root.transform.SetParent(parent, worldStays);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            if (parent == null || !parent.gameObject.isAsset) Join(root);
            if (parent == null) Engine.AddRoot(root);
            foreach (Object o in map.Values) { Component c = o as Component; if (c != null) Engine.Register(c); }
            Engine.WakeTree(root);
            return go != null ? (Object)root : map[comp];
        }

        // Built apart from the scene (as an asset) so that nothing wakes before every field is set.
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, true, src.transform is RectTransform);
            dst.tag = src.tag;
            dst.layer = src.layer;
            if (!src.activeSelf) dst.SetActive(false);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            if (src.transform is RectTransform) CopyFields(src.transform, dst.transform, map, typeof(RectTransform));
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = dst;
                dst.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.Children())
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParent(dst.transform, false);
            }
            return dst;
        }

        static void Join(GameObject go)
        {
            go.isAsset = false;
            foreach (Transform c in go.transform.Children()) Join(c.gameObject);
        }

        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map, Type only = null)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
                if (only == null || f.DeclaringType == only) f.SetValue(dst, CopyValue(f.GetValue(src), map));
            Behaviour b = src as Behaviour;
            if (b != null && !b.enabled) ((Behaviour)dst).SetEnabledQuietly(false);
        }

        // The fields Unity would serialize: public or [SerializeField], not static, readonly or [NonSerialized];
        // the stand-in's own components keep all their state.
        static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (s_fields.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform)) continue;
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (t.Assembly != s_engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (t.Assembly != s_engine && !Serializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            s_fields[type] = list;
            return list;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // An array of arrays, or a list of lists through the next check, passes here and is
            // copied, while Unity does not serialize nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == s_engine) return t.IsValueType || typeof(Events.UnityEventBase).IsAssignableFrom(t) || t == typeof(AnimationCurve);
            return !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Delegate).IsAssignableFrom(t)) return value;
            Array arr = value as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)value) copy.Add(CopyValue(e, map));
                return copy;
            }
            if (t.IsValueType && t.Assembly == s_engine) return value;
            if (t.Assembly == s_engine && !typeof(Events.UnityEventBase).IsAssignableFrom(t) && !t.IsDefined(typeof(SerializableAttribute), false)) return value;
            return CopyPlain(value, map);
        }

        // A field-by-field copy of a plain serializable object.
        static object CopyPlain(object value, Dictionary<Object, Object> map)
        {
            Type t = value.GetType();
            object copy = t.GetConstructor(Flags & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsLiteral) continue;
                    if (f.IsInitOnly && bt == typeof(Object)) continue;
                    object v = f.GetValue(value);
                    f.SetValue(copy, map == null ? (v is IList && !(v is Array) ? CopyList((IList)v) : v) : CopyValue(v, map));
                }
            return copy;
        }

        static object CopyList(IList list)
        {
            IList copy = (IList)Activator.CreateInstance(list.GetType());
            foreach (object e in list) copy.Add(e);
            return copy;
        }
    }
}
