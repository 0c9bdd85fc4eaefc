// Stand-in for Unity's prefab assets: reads a ".prefab" file, a JSON description of an object tree:
//   { "name": "Panel", "tag": "...", "layer": 0, "active": true, "rect": false,
//     "position": [x,y,z], "rotation": [x,y,z] (Euler) or [x,y,z,w], "scale": [x,y,z],
//     "components": [ { "type": "BoxCollider", "size": [1,2,1], "isTrigger": true }, { "type": "Button", "onClick": [ { "target": "Panel", "method": "OnStart" } ] } ],
//     "children": [ { ... } ] }
// A component's other keys set its fields or properties. A reference to an object or component is a path from the
// prefab's root ("" is the root itself, "Body/Head" a descendant); "@path" loads it from Resources; an art field takes the name of its placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's serializer, which writes only serialized fields and skips data it does not
    /// know, every key here must name a field of any access or a writable property, whose setter
    /// then runs, and an unknown key throws a FormatException.
    /// </summary>
    internal static class PrefabReader
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        internal static GameObject Read(string file, string defaultName)
        {
            JsonDocument doc;
            using (FileStream fs = File.OpenRead(file))
                doc = JsonDocument.Parse(fs, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            List<KeyValuePair<object, JsonElement>> pending = new List<KeyValuePair<object, JsonElement>>();
            GameObject root = ReadObject(doc.RootElement, defaultName, null, pending);
            foreach (var p in pending)
            {
                try { SetMembers(p.Key, p.Value, root); }
                catch (Exception e) { throw new FormatException(file + ": " + e.Message, e); }
            }
            return root;
        }

        static GameObject ReadObject(JsonElement e, string defaultName, Transform parent, List<KeyValuePair<object, JsonElement>> pending)
        {
            JsonElement v;
            string name = e.TryGetProperty("name", out v) ? v.GetString() : defaultName;
            GameObject go = new GameObject(name, true, e.TryGetProperty("rect", out v) && v.GetBoolean());
            if (parent != null) go.transform.SetParent(parent, false);
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
            if (e.TryGetProperty("active", out v) && !v.GetBoolean()) go.SetActive(false);
            if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), null);
            if (e.TryGetProperty("rotation", out v)) go.transform.localRotation = (Quaternion)Convert(v, typeof(Quaternion), null);
            if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), null);
            if (e.TryGetProperty("components", out v))
                foreach (JsonElement c in v.EnumerateArray())
                {
                    Type type = FindType(c.GetProperty("type").GetString());
                    Component comp = type == typeof(RectTransform) ? go.MakeRect() : (Component)Activator.CreateInstance(type, true);
                    if (!(comp is Transform)) { comp.gameObject = go; go.components.Add(comp); }
                    pending.Add(new KeyValuePair<object, JsonElement>(comp, c));
                }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement c in v.EnumerateArray()) ReadObject(c, "GameObject", go.transform, pending);
            return go;
        }

        // A component type by its name (or full name), from any loaded assembly.
        internal static Type FindType(string name)
        {
            Type found;
            if (s_types.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (Type t in types)
                    if (t != null && typeof(Component).IsAssignableFrom(t) && (t.Name == name || t.FullName == name)) { found = t; break; }
                if (found != null) break;
            }
            if (found == null) throw new FormatException("no component type " + name);
            return s_types[name] = found;
        }

        static void SetMembers(object target, JsonElement e, GameObject root)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "type") continue;
                if (p.Name == "enabled" && target is Behaviour) { ((Behaviour)target).SetEnabledQuietly(p.Value.GetBoolean()); continue; }
                FieldInfo f = null; PropertyInfo prop = null;
                for (Type t = target.GetType(); t != null && f == null && prop == null; t = t.BaseType)
                {
                    f = t.GetField(p.Name, Flags | BindingFlags.DeclaredOnly);
                    if (f == null) { prop = t.GetProperty(p.Name, Flags | BindingFlags.DeclaredOnly); if (prop != null && !prop.CanWrite) prop = null; }
                }
                if (f != null) f.SetValue(target, Convert(p.Value, f.FieldType, root, f.GetValue(target)));
                else if (prop != null) prop.SetValue(target, Convert(p.Value, prop.PropertyType, root, prop.CanRead ? prop.GetValue(target) : null));
                else throw new FormatException(target.GetType().Name + " has no field " + p.Name);
            }
        }

        static float F(JsonElement a, int i) { return a.GetArrayLength() > i ? a[i].GetSingle() : 0f; }

        static object Convert(JsonElement v, Type t, GameObject root, object current = null)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            if (t == typeof(Vector2)) return new Vector2(F(v, 0), F(v, 1));
            if (t == typeof(Vector3)) return new Vector3(F(v, 0), F(v, 1), F(v, 2));
            if (t == typeof(Vector4)) return new Vector4(F(v, 0), F(v, 1), F(v, 2), F(v, 3));
            if (t == typeof(Quaternion)) return v.GetArrayLength() == 4 ? new Quaternion(F(v, 0), F(v, 1), F(v, 2), F(v, 3)) : Quaternion.Euler(F(v, 0), F(v, 1), F(v, 2));
            if (t == typeof(Color)) return new Color(F(v, 0), F(v, 1), F(v, 2), v.GetArrayLength() > 3 ? F(v, 3) : 1f);
            if (t == typeof(Rect)) return new Rect(F(v, 0), F(v, 1), F(v, 2), F(v, 3));
            if (t == typeof(LayerMask)) return (LayerMask)v.GetInt32();
            if (t == typeof(AnimationCurve))
            {
                List<Keyframe> keys = new List<Keyframe>();
                foreach (JsonElement k in v.EnumerateArray()) keys.Add(new Keyframe(F(k, 0), F(k, 1), F(k, 2), F(k, 3)));
                return new AnimationCurve(keys.ToArray());
            }
            if (typeof(Object).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.Object)
            {
                Object art = Placeholder.Make(t, "");
                if (art == null) throw new FormatException(t.Name + " is not art: give a path");
                SetMembers(art, v, root);
                return art;
            }
            if (typeof(Object).IsAssignableFrom(t)) return Reference(v.GetString(), t, root);
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t))
            {
                Events.UnityEventBase ev = (Events.UnityEventBase)(current ?? Activator.CreateInstance(t));
                foreach (JsonElement call in v.EnumerateArray())
                {
                    JsonElement comp, arg;
                    GameObject target = (GameObject)Reference(call.GetProperty("target").GetString(), typeof(GameObject), root);
                    string method = call.GetProperty("method").GetString();
                    Component c = call.TryGetProperty("component", out comp) ? target.GetComponent(FindType(comp.GetString())) : null;
                    // Unity stores the exact target component of each persistent call; here,
                    // without a "component" key, the call goes to the first MonoBehaviour on the
                    // target object that has a method of that name.
                    if (c == null) foreach (Component x in target.components) if (x is MonoBehaviour && Messages.Find(x.GetType(), method) != null) { c = x; break; }
                    if (c == null) throw new FormatException("no receiver for " + method + " on " + target.name);
                    // A fixed argument is read as the receiving method's parameter.
                    ParameterInfo[] ps = Messages.Find(c.GetType(), method).GetParameters();
                    ev.AddPersistent(c, method, call.TryGetProperty("arg", out arg) && ps.Length == 1 ? Convert(arg, ps[0].ParameterType, root) : null);
                }
                return ev;
            }
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                Array arr = Array.CreateInstance(et, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement x in v.EnumerateArray()) arr.SetValue(Convert(x, et, root), i++);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(x, t.GetGenericArguments()[0], root));
                return list;
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object o = current ?? Activator.CreateInstance(t, true);
                SetMembers(o, v, root);
                return o;
            }
            throw new FormatException("cannot read " + v.GetRawText() + " as " + t.Name);
        }

        static Object Reference(string s, Type t, GameObject root)
        {
            if (s.StartsWith("@")) return Resources.Load(s.Substring(1), t);
            if (t != typeof(GameObject) && t != typeof(Object) && !typeof(Component).IsAssignableFrom(t)) return Placeholder.Make(t, s);
            Transform tr = s.Length == 0 || s == "." ? root.transform : root.transform.Find(s);
            if (tr == null) throw new FormatException("no object at path '" + s + "'");
            if (t == typeof(GameObject) || t == typeof(Object)) return tr.gameObject;
            Component c = tr.gameObject.GetComponent(t);
            if (c == null) throw new FormatException("no " + t.Name + " on '" + s + "'");
            return c;
        }
    }
}
