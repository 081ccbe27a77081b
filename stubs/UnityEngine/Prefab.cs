// Stand-in for Unity's engine: the reader of the .prefab / scene line syntax (Unity's own scene and prefab files
// can't be had). One parser for Resources' prefab files and for the host's Engine.Apply:
//   add <path> [Component ...]              make the object at path (and missing parents), add these components
//   set <path> <Component>.<member> <value> set a public or [SerializeField] field, or a settable property
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityHost
{
    internal static class LineSyntax
    {
        static Dictionary<string, Type> s_Types;
        static readonly string[] s_Order = { "", "UnityEngine", "UnityEngine.UI", "UnityEngine.EventSystems", "DG.Tweening" };

        // A prefab asset: an inactive template, its root named after the file; `add` lines first, then `set` lines.
        internal static GameObject LoadPrefab(string name, string[] lines)
        {
            var root = new GameObject(name, true, false);
            var sets = new List<string>();
            foreach (var raw in lines)
            {
                var line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                if (line.StartsWith("add ")) Apply(root, line); else sets.Add(line);
            }
            foreach (var s in sets) Apply(root, s);
            return root;
        }

        static (string head, string rest) Next(string s)
        {
            s = s.TrimStart();
            int i = s.IndexOfAny(new[] { ' ', '\t' });
            return i < 0 ? (s, "") : (s.Substring(0, i), s.Substring(i + 1).Trim());
        }

        internal static void Apply(GameObject root, string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line[0] == '#') return;
            try
            {
                var (verb, r1) = Next(line);
                var (path, r2) = Next(r1);
                if (path.Length == 0) throw new FormatException("no path");
                if (verb == "add")
                {
                    var go = Resolve(root, path, true);
                    foreach (var n in r2.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var t = ComponentType(n) ?? throw new FormatException("unknown component " + n);
                        if (t == typeof(Transform)) continue;
                        var c = go.AddComponent(t);
                        if (c == null) throw new FormatException("can't add " + n);
                        Serialized(c);
                    }
                }
                else if (verb == "set")
                {
                    var go = Resolve(root, path, false) ?? throw new FormatException("no object at " + path);
                    var (member, value) = Next(r2);
                    Set(root, go, member, value);
                }
                else throw new FormatException("unknown verb " + verb);
            }
            catch (Exception e) when (!(e is FormatException && e.Message.StartsWith("bad line")))
            {
                throw new FormatException("bad line '" + line + "': " + e.Message, e);
            }
        }

        // As Unity's serializer leaves a scene or prefab component: no serialized string, array or list is null.
        static void Serialized(Component c)
        {
            for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null) continue;
                    var ft = f.FieldType;
                    // Fields of other serializable classes stay null here, unlike Unity's
                    // serializer, which gives each such field an instance.
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        // root null (or a path starting with '/'): the first segment is a scene root object.
        static GameObject Resolve(GameObject root, string path, bool create)
        {
            Transform cur = null;
            string p = path;
            if (root != null && !p.StartsWith("/"))
            {
                if (p == ".") return root;
                if (p.StartsWith("./")) p = p.Substring(2);
                cur = root.m_Transform;
            }
            var segs = p.Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            int i = 0;
            if (cur == null)
            {
                GameObject r = null;
                foreach (var go in Core.objects)
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null && go.name == segs[0]) { r = go; break; }
                if (r == null)
                {
                    if (!create || root != null) return null;
                    r = new GameObject(segs[0]);
                }
                cur = r.m_Transform;
                i = 1;
            }
            for (; i < segs.Length; i++)
            {
                var next = cur.Find(segs[i]);
                if (next == null)
                {
                    if (!create) return null;
                    var g = new GameObject(segs[i], cur.m_GameObject.m_Asset, cur is RectTransform);
                    g.m_Transform.SetParent(cur, false);
                    next = g.m_Transform;
                }
                cur = next;
            }
            return cur.m_GameObject;
        }

        internal static Type ComponentType(string name)
        {
            if (s_Types == null)
            {
                var d = new Dictionary<string, (Type t, int rank)>();
                foreach (var t in typeof(Core).Assembly.GetTypes())
                {
                    if (!typeof(Component).IsAssignableFrom(t) || t.IsGenericTypeDefinition || t.IsNested || t.Name.Contains("<")) continue;
                    int rank = Array.IndexOf(s_Order, t.Namespace ?? "");
                    if (rank < 0) rank = 99;
                    if (!d.TryGetValue(t.Name, out var cur) || rank < cur.rank) d[t.Name] = (t, rank);
                }
                var m = new Dictionary<string, Type>();
                foreach (var kv in d) m[kv.Key] = kv.Value.t;
                s_Types = m;
            }
            return s_Types.TryGetValue(name, out var r) ? r : null;
        }

        static void Set(GameObject root, GameObject go, string member, string value)
        {
            int dot = member.IndexOf('.');
            if (dot <= 0) throw new FormatException("member must be Component.member");
            string cn = member.Substring(0, dot), mn = member.Substring(dot + 1);
            if (cn == "GameObject")
            {
                switch (mn)
                {
                    case "tag": go.tag = value; return;
                    case "active": go.SetActive(bool.Parse(value)); return;
                    case "layer": go.layer = int.Parse(value, CultureInfo.InvariantCulture); return;
                    case "name": go.name = value; return;
                    default: throw new FormatException("unknown GameObject member " + mn);
                }
            }
            var ct = ComponentType(cn) ?? throw new FormatException("unknown component " + cn);
            object target = go.GetComponent(ct) ?? throw new FormatException("no " + cn + " on " + go.name);
            for (var t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                var f = t.GetField(mn, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var p = t.GetProperty(mn, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                if ((f?.GetValue(target) ?? p?.GetValue(target)) is UnityEngine.Events.UnityEvent ev)
                {
                    ev.AddPersistentCall(Call(root, value));
                    return;
                }
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                {
                    f.SetValue(target, Convert(value, f.FieldType, root));
                    return;
                }
                if (p != null && p.SetMethod != null && p.SetMethod.IsPublic)
                {
                    p.SetValue(target, Convert(value, p.PropertyType, root));
                    return;
                }
            }
            throw new FormatException("no settable member " + mn + " on " + cn);
        }

        // A persistent call of a UnityEvent (a Button's onClick): "@path Component.method [argument]"; a property
        // setter is named as Unity names it (Behaviour.set_enabled true).
        static UnityEngine.Events.PersistentCall Call(GameObject root, string value)
        {
            var (at, rest) = Next(value);
            var (cm, arg) = Next(rest);
            var go = Resolve(root, at.TrimStart('@'), false) ?? throw new FormatException("no object at " + at);
            int dot = cm.IndexOf('.');
            if (!at.StartsWith("@") || dot <= 0) throw new FormatException("a call is @path Component.method [argument]");
            string cn = cm.Substring(0, dot);
            Object target = cn == "GameObject" ? go : go.GetComponent(ComponentType(cn) ?? throw new FormatException("unknown component " + cn));
            if (target == null) throw new FormatException("no " + cn + " on " + at);
            return new UnityEngine.Events.PersistentCall { target = target, methodName = cm.Substring(dot + 1), argument = arg.Length == 0 ? null : arg };
        }

        static float[] Floats(string s)
        {
            var parts = s.Split(',');
            var f = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++) f[i] = float.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
            return f;
        }

        static object Convert(string text, Type t, GameObject root)
        {
            if (text == "null") return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return text;
            if (t == typeof(bool)) return bool.Parse(text);
            if (t.IsEnum) return Enum.Parse(t, text, true);
            if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
            if (t == typeof(Vector2)) { var f = Floats(text); return new Vector2(f[0], f[1]); }
            if (t == typeof(Vector3)) { var f = Floats(text); return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0); }
            if (t == typeof(Color)) { var f = Floats(text); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1); }
            if (t == typeof(Quaternion)) { var f = Floats(text); return Quaternion.Euler(f[0], f[1], f[2]); }
            if (t == typeof(Rect)) { var f = Floats(text); return new Rect(f[0], f[1], f[2], f[3]); }
            if (text.StartsWith("[") || text.StartsWith("{"))
                return System.Text.Json.JsonSerializer.Deserialize(text, t, new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
            bool isList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            if (t.IsArray || isList)
            {
                var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = text.Length == 0 ? new string[0] : text.Split(',');
                var l = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
                foreach (var it in items) l.Add(Convert(it.Trim(), e, root));
                if (isList) return l;
                var a = Array.CreateInstance(e, l.Count);
                l.CopyTo(a, 0);
                return a;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (text.StartsWith("@"))
                {
                    var go = Resolve(root, text.Substring(1), false) ?? throw new FormatException("no object at " + text);
                    if (t == typeof(GameObject) || t == typeof(Object)) return go;
                    if (t == typeof(Transform)) return go.transform;
                    return (object)go.GetComponent(t) ?? throw new FormatException("no " + t.Name + " on " + text);
                }
                return Resources.Load(text, t) ?? throw new FormatException("no resource " + text);
            }
            throw new FormatException("can't set a value of type " + t.Name);
        }
    }
}
