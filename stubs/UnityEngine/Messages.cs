// Stand-in for Unity: calls a script's message methods (Awake, Update, SendMessage targets...) by name, private ones too.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

        // The most derived method of that name taking no argument or one.
        internal static MethodInfo Find(Type type, string name)
        {
            MethodInfo found;
            if (s_cache.TryGetValue((type, name), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    {
                        if (found == null || m.GetParameters().Length == 1) found = m;
                    }
            s_cache[(type, name)] = found;
            return found;
        }

        // Calls the method if the component has it; exceptions are logged as Unity does. Returns whether it had one.
        internal static bool Call(Component c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return false;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object result = m.Invoke(c, ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) });
                var routine = result as System.Collections.IEnumerator;
                if (routine != null && c is MonoBehaviour && c.gameObject.activeInHierarchy) ((MonoBehaviour)c).StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && Call(c, name, value)) received = true;
            return received;
        }
    }
}
