// Stand-in for Unity's engine: the player loop inside the engine (object registry, messages found by name,
// activation, coroutines, deferred Destroy, Instantiate's deep copy, box overlaps, pointer dispatch, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityHost
{
    internal static class Core
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> colliders = new List<Component>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float time)> toDestroy = new List<(Object, float)>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<AsyncOperation> ops = new List<AsyncOperation>();
        internal static readonly List<string> sceneLoads = new List<string>();
        internal static string activeScene = "";
        internal static bool inFrame;
        internal static int suspend; // > 0 while a scene is built or a copy is made: Awake waits
        static int s_FixedStep;

        // ---------------- messages ----------------
        internal sealed class Messages
        {
            internal Type type;
            internal MethodInfo Update, FixedUpdate, LateUpdate;
            internal readonly Dictionary<string, MethodInfo> byName = new Dictionary<string, MethodInfo>();
        }
        static readonly Dictionary<Type, Messages> s_Msgs = new Dictionary<Type, Messages>();

        internal static Messages MessagesOf(Type t)
        {
            if (s_Msgs.TryGetValue(t, out var m)) return m;
            m = new Messages { type = t };
            s_Msgs[t] = m;
            m.Update = Method(m, "Update", 0);
            m.FixedUpdate = Method(m, "FixedUpdate", 0);
            m.LateUpdate = Method(m, "LateUpdate", 0);
            return m;
        }

        // The most-derived method of that name (private ones too), below MonoBehaviour.
        internal static MethodInfo Method(Messages m, string name, int args)
        {
            string key = name + "/" + args;
            if (m.byName.TryGetValue(key, out var mi)) return mi;
            for (var t = m.type; t != null && t != typeof(MonoBehaviour) && mi == null; t = t.BaseType)
            {
                foreach (var x in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (x.Name != name || x.IsGenericMethodDefinition) continue;
                    int n = x.GetParameters().Length;
                    if (n == args) { mi = x; break; }
                    if (n <= 1 && mi == null) mi = x;
                }
            }
            m.byName[key] = mi;
            return mi;
        }

        internal static void Invoke(MonoBehaviour mb, MethodInfo mi, object arg)
        {
            try
            {
                var r = mi.Invoke(mb, mi.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message method that returns an IEnumerator is started as a coroutine here,
                // Awake and Update included, which Unity does not run as coroutines.
                if (r is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
        }

        internal static bool Send(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            var mi = Method(mb.m_Msgs, name, hasArg || arg != null ? 1 : 0);
            if (mi == null) return false;
            Invoke(mb, mi, arg);
            return true;
        }

        static void SendAll(GameObject go, string name, object arg, bool onlyEnabled)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && (!onlyEnabled || mb.m_OnEnabled)) Send(mb, name, arg, arg != null);
        }

        // ---------------- components and activation ----------------
        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: can't add " + type);
                return null;
            }
            if (type == typeof(Transform)) return go.m_Transform;
            if (type == typeof(RectTransform) || typeof(UIBehaviour).IsAssignableFrom(type) || type == typeof(Canvas))
            {
                var r = EnsureRect(go);
                if (type == typeof(RectTransform)) return r;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            Register(c);
            if (suspend == 0 && go.activeInHierarchy) Wake(c);
            return c;
        }

        static void Register(Component c)
        {
            if (c.m_GameObject.m_Asset) return;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Collider || c is Collider2D) colliders.Add(c);
            if (c is Camera cam) cameras.Add(cam);
        }

        internal static RectTransform EnsureRect(GameObject go)
        {
            if (go.m_Transform is RectTransform rt) return rt;
            var old = go.m_Transform;
            var r = new RectTransform
            {
                m_GameObject = go, m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation,
                m_LocalScale = old.m_LocalScale, m_Parent = old.m_Parent,
            };
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = r;
            r.m_Children.AddRange(old.m_Children);
            foreach (var ch in r.m_Children) ch.m_Parent = r;
            old.m_Children.Clear();
            old.m_Destroyed = true;
            go.m_Components[0] = r;
            go.m_Transform = r;
            return r;
        }

        internal static void Wake(Component c)
        {
            var go = c.m_GameObject;
            if (c.m_Destroyed || !go.activeInHierarchy) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                if (c is MonoBehaviour m0) Send(m0, "Awake");
                else if (c is Canvas && go.m_Transform.m_Parent == null && go.m_Transform is RectTransform rt)
                {
                    // A root canvas is fitted to the screen once, when it wakes, with no check of
                    // its render mode; Unity keeps a screen-space canvas fitted as the screen size
                    // changes.
                    rt.m_LocalPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                    rt.m_SizeDelta = new Vector2(Screen.width, Screen.height);
                }
            }
            if (c is Behaviour b && b.m_Enabled && !b.m_OnEnabled && !c.m_Destroyed && go.activeInHierarchy)
            {
                b.m_OnEnabled = true;
                if (b is MonoBehaviour mb)
                {
                    Send(mb, "OnEnable");
                    if (!mb.m_Started) pendingStart.Add(mb);
                }
            }
        }

        internal static void Disable(Behaviour b, bool stopCoroutines)
        {
            if (b.m_OnEnabled)
            {
                b.m_OnEnabled = false;
                if (b is MonoBehaviour mb) Send(mb, "OnDisable");
            }
            if (stopCoroutines && b is MonoBehaviour m2) StopCoroutines(m2);
        }

        internal static void ActivationChanged(GameObject go, bool now)
        {
            if (!now) DisableTree(go);
            else if (suspend == 0) WakeTree(go);
        }

        internal static void WakeTree(GameObject go)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray()) Wake(c);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) WakeTree(ch.m_GameObject);
        }

        static void DisableTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray()) if (c is Behaviour b) Disable(b, true);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) if (ch.m_GameObject.m_Active) DisableTree(ch.m_GameObject);
        }

        // ---------------- destroy ----------------
        static void Collect(GameObject go, List<GameObject> l)
        {
            l.Add(go);
            foreach (var ch in go.m_Transform.m_Children) Collect(ch.m_GameObject, l);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.m_Destroyed) return;
            if (o is GameObject go)
            {
                var l = new List<GameObject>();
                Collect(go, l);
                foreach (var g in l) foreach (var c in g.m_Components.ToArray()) if (c is Behaviour b) Disable(b, true);
                foreach (var g in l) foreach (var c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Send(mb, "OnDestroy");
                go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                foreach (var g in l)
                {
                    g.m_Destroyed = true;
                    foreach (var c in g.m_Components) c.m_Destroyed = true;
                }
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                if (c is Behaviour b) Disable(b, true);
                if (c is MonoBehaviour mb && mb.m_Awoken) Send(mb, "OnDestroy");
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else o.m_Destroyed = true;
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100 && toDestroy.Count > 0; guard++)
            {
                var now = toDestroy.FindAll(d => d.time <= Time.time + 1e-5f);
                if (now.Count == 0) break;
                toDestroy.RemoveAll(d => d.time <= Time.time + 1e-5f);
                foreach (var d in now) DestroyNow(d.obj);
            }
        }

        static void Sweep()
        {
            objects.RemoveAll(g => g.m_Destroyed);
            behaviours.RemoveAll(b => b.m_Destroyed);
            colliders.RemoveAll(c => c.m_Destroyed);
            cameras.RemoveAll(c => c.m_Destroyed);
            coroutines.RemoveAll(c => c.m_Done || c.m_Owner.m_Destroyed);
            toDestroy.RemoveAll(d => d.obj.m_Destroyed);
        }

        // ---------------- Instantiate ----------------
        internal static Object Instantiate(Object original, Transform parent, bool hasParent, bool worldStays,
            Vector3 pos, Quaternion rot, bool hasPose = false)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.m_GameObject;
            if (src == null)
            {
                // Objects that are neither game objects nor components are cloned by copying every
                // instance field as it is, so a list or array field is shared with the original;
                // Unity clones them through serialization, copying only serialized fields into new
                // containers.
                var o = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
                for (var t = original.GetType(); t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        f.SetValue(o, f.GetValue(original));
                o.m_InstanceID = Object.NextId();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone;
            suspend++;
            try
            {
                clone = CloneTree(src, map);
                foreach (var kv in map)
                    if (kv.Key is Component oc) CopyFields(oc.GetType(), oc, kv.Value, map, 0, typeof(Object));
                clone.name = src.name + "(Clone)";
                var ct = clone.m_Transform;
                var st = src.m_Transform;
                if (!hasParent || parent == null)
                {
                    ct.m_LocalPosition = hasPose ? pos : st.position;
                    ct.m_LocalRotation = hasPose ? rot : st.rotation;
                }
                else if (hasPose)
                {
                    ct.SetParent(parent, false);
                    ct.position = pos;
                    ct.rotation = rot;
                }
                else if (worldStays)
                {
                    ct.m_LocalPosition = st.position;
                    ct.m_LocalRotation = st.rotation;
                    ct.m_LocalScale = st.lossyScale;
                    ct.SetParent(parent, true);
                }
                else ct.SetParent(parent, false);
            }
            finally { suspend--; }
            if (suspend == 0) WakeTree(clone);
            return original is Component comp ? (Object)map[comp] : clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var n = new GameObject(src.name, false, src.m_Transform is RectTransform)
            {
                m_Active = src.m_Active, tag = src.tag, layer = src.layer,
            };
            map[src] = n;
            map[src.m_Transform] = n.m_Transform;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = n;
                n.m_Components.Add(nc);
                Register(nc);
                map[c] = nc;
            }
            foreach (var ch in src.m_Transform.m_Children)
            {
                if (ch.m_GameObject.m_Destroyed) continue;
                var cc = CloneTree(ch.m_GameObject, map);
                cc.m_Transform.m_Parent = n.m_Transform;
                n.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return n;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        // Unity's serialized fields declared on t itself: public or [SerializeField], not readonly, of a serializable type.
        static FieldInfo[] SerializedFields(Type t)
        {
            if (s_Fields.TryGetValue(t, out var fs)) return fs;
            var l = new List<FieldInfo>();
            foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType))
                    l.Add(f);
            return s_Fields[t] = l.ToArray();
        }

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && SerializableType(t.GetElementType());
            if (t.IsGenericType)
                return t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]);
            return t.Assembly == typeof(Core).Assembly && (t.Attributes & TypeAttributes.Serializable) != 0
                && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t);
        }

        static void CopyFields(Type type, object src, object dst, Dictionary<Object, Object> map, int depth, Type stop)
        {
            for (var t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (var f in SerializedFields(t))
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null value stays null, so a custom serializable class field that was null is still
            // null in the clone; Unity's serializer does not leave such a field null but gives it
            // a new instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var vt = v.GetType();
            // Structs are copied as they stand, so references to Unity objects inside them are not
            // redirected to the cloned ones, unlike Unity, which remaps references found anywhere
            // in serialized data.
            if (vt.IsValueType || v is string) return v;
            if (v is Array a)
            {
                var n = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (v is IList list)
            {
                var n = (IList)Activator.CreateInstance(vt);
                foreach (var x in list) n.Add(CopyValue(x, map, depth + 1));
                return n;
            }
            // Nesting of custom classes past this depth is cut off with null; Unity's serializer
            // also stops at a depth limit, but of ten levels.
            if (depth > 7) return null;
            var c = Activator.CreateInstance(vt, true);
            CopyFields(vt, v, c, map, depth + 1, typeof(object));
            return c;
        }

        // ---------------- coroutines ----------------
        enum Phase { Fixed, Normal, End }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = mb, m_Routine = routine };
            co.m_Stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var c in coroutines) if (c.m_Owner == (object)mb) c.m_Done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_Done = true; return; }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { co.m_Done = true; return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y;
                co.m_WaitFrame = Time.frameCount;
                co.m_WaitFixed = s_FixedStep;
                if (y is WaitForSeconds w) co.m_WaitUntil = Time.s_Time + w.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, Phase ph)
        {
            var y = co.m_Wait;
            if (y is WaitForEndOfFrame) return ph == Phase.End;
            if (y is WaitForFixedUpdate) return ph == Phase.Fixed && s_FixedStep > co.m_WaitFixed;
            if (ph != Phase.Normal || Time.frameCount <= co.m_WaitFrame) return false;
            switch (y)
            {
                case WaitForSeconds _: return Time.s_Time >= co.m_WaitUntil - 1e-6;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.m_Done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return true;
            }
        }

        static void Resume(Phase ph)
        {
            int n = coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                var co = coroutines[i];
                if (co.m_Done) continue;
                var o = co.m_Owner;
                if (o.m_Destroyed || !o.m_GameObject.activeInHierarchy) { co.m_Done = true; continue; }
                if (Ready(co, ph)) Advance(co);
            }
        }

        // ---------------- the frame ----------------
        static void CallAll(Func<Messages, MethodInfo> which)
        {
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                var mb = behaviours[i];
                if (!mb.m_Started || !mb.m_OnEnabled || mb.m_Destroyed) continue;
                var mi = which(mb.m_Msgs);
                if (mi != null) Invoke(mb, mi, null);
            }
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var arr = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var mb in arr)
                    if (!mb.m_Started && mb.m_OnEnabled && !mb.m_Destroyed)
                    {
                        mb.m_Started = true;
                        Send(mb, "Start");
                    }
            }
        }

        internal static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("Engine.Step called inside a frame");
            inFrame = true;
            try
            {
                float dt = Engine.FrameTime;
                Time.frameCount++;
                Time.s_Unscaled += dt;
                Time.s_Delta = dt * Time.timeScale;
                Time.s_Time += Time.s_Delta;
                RunStarts();
                // Every fixed step owed is run, with no cap; Unity limits how much time one frame
                // may catch up by Time.maximumDeltaTime. With a 0.02 s step, a 1 s frame here runs
                // FixedUpdate 50 times.
                while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-6)
                {
                    Time.s_FixedTime += Time.fixedDeltaTime;
                    s_FixedStep++;
                    Time.s_InFixed = true;
                    try
                    {
                        CallAll(m => m.FixedUpdate);
                        Resume(Phase.Fixed);
                    }
                    finally { Time.s_InFixed = false; }
                }
                // Contacts are found once per frame from world boxes, after the fixed steps,
                // rather than in each physics step as in Unity, and only enter and exit messages
                // follow: there is no OnTriggerStay or OnCollisionStay.
                Overlaps();
                Pointer();
                RunStarts();
                CallAll(m => m.Update);
                TickOps();
                Resume(Phase.Normal);
                CallAll(m => m.LateUpdate);
                Resume(Phase.End);
                ProcessDestroys();
                ProcessSceneLoads();
                Input.EndFrame();
                Sweep();
            }
            finally { inFrame = false; }
        }

        // ---------------- scenes and async operations ----------------
        static void TickOps()
        {
            foreach (var op in ops.ToArray())
            {
                if (op.m_Done || Time.frameCount <= op.m_Frame) continue;
                // A resource request is done on the first frame after the one it was made in, and
                // a scene load waits at 0.9 until allowSceneActivation lets ProcessSceneLoads
                // finish it; in Unity the time depends on the data loaded.
                if (op is ResourceRequest) { op.m_Progress = 1f; op.m_Done = true; }
                else if (op.m_Progress < 0.9f) op.m_Progress = 0.9f;
            }
        }

        static void ProcessSceneLoads()
        {
            while (sceneLoads.Count > 0)
            {
                var n = sceneLoads[0];
                sceneLoads.RemoveAt(0);
                SafeLoad(n);
            }
            foreach (var op in ops.ToArray())
                if (!(op is ResourceRequest) && !op.m_Done && op.m_Progress >= 0.9f && op.allowSceneActivation)
                {
                    op.m_Progress = 1f;
                    op.m_Done = true;
                    SafeLoad(op.m_Scene);
                }
            ops.RemoveAll(o => o.m_Done);
        }

        static void SafeLoad(string name)
        {
            try { LoadSceneNow(name); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void LoadSceneNow(string name)
        {
            foreach (var go in objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
            activeScene = name;
            suspend++;
            try { Engine.SceneBuilder?.Invoke(name); }
            finally { suspend--; }
            if (suspend == 0)
                foreach (var go in objects.ToArray())
                    if (go.m_Transform.m_Parent == null) WakeTree(go);
            Sweep();
        }

        // ---------------- overlaps: trigger and collision messages ----------------
        static Dictionary<long, (Component a, Component b)> s_Pairs = new Dictionary<long, (Component a, Component b)>();

        static bool Live(Component c) { return c is Collider c3 ? c3.Live : ((Collider2D)c).Live; }
        static bool Trigger(Component c) { return c is Collider c3 ? c3.isTrigger : ((Collider2D)c).isTrigger; }

        static void Overlaps()
        {
            var live = new List<(Component c, Vector3 min, Vector3 max, bool twoD)>();
            foreach (var c in colliders)
            {
                if (c.m_Destroyed || !Live(c)) continue;
                Vector3 min, max;
                if (c is Collider c3) c3.WorldBox(out min, out max); else ((Collider2D)c).WorldBox(out min, out max);
                live.Add((c, min, max, c is Collider2D));
            }
            live.Sort((p, q) => p.min.x.CompareTo(q.min.x));   // sweep along x
            var now = new Dictionary<long, (Component a, Component b)>();
            for (int i = 0; i < live.Count; i++)
            {
                var (a0, amin, amax, twoD) = live[i];
                for (int j = i + 1; j < live.Count && live[j].min.x < amax.x; j++)
                {
                    var (b, bmin, bmax, bTwoD) = live[j];
                    if (bmax.x <= amin.x || amax.y <= bmin.y || bmax.y <= amin.y || twoD != bTwoD) continue;
                    if (!twoD && (amax.z <= bmin.z || bmax.z <= amin.z)) continue;
                    var a = a0;
                    if (a.m_GameObject == (object)b.m_GameObject || Physics.Ignored(a.m_GameObject.layer, b.m_GameObject.layer)) continue;
                    if (a.m_InstanceID > b.m_InstanceID) (a, b) = (b, a);
                    now[((long)a.m_InstanceID << 32) | (uint)b.m_InstanceID] = (a, b);
                }
            }
            var before = s_Pairs;
            s_Pairs = now;
            foreach (var kv in now) if (!before.ContainsKey(kv.Key)) Contact(kv.Value.a, kv.Value.b, true);
            foreach (var kv in before)
                if (!now.ContainsKey(kv.Key) && !kv.Value.a.m_Destroyed && !kv.Value.b.m_Destroyed && Live(kv.Value.a) && Live(kv.Value.b))
                    Contact(kv.Value.a, kv.Value.b, false);
        }

        static void Contact(Component a, Component b, bool enter)
        {
            bool trig = Trigger(a) || Trigger(b);
            if (a is Collider2D)
            {
                // Two 2D colliders that are not triggers send nothing, as there is no
                // OnCollisionEnter2D or OnCollisionExit2D here, unlike Unity.
                if (!trig) return;
                string m = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                SendAll(a.m_GameObject, m, b, false);
                SendAll(b.m_GameObject, m, a, false);
            }
            else if (trig)
            {
                string m = enter ? "OnTriggerEnter" : "OnTriggerExit";
                SendAll(a.m_GameObject, m, b, false);
                SendAll(b.m_GameObject, m, a, false);
            }
            else
            {
                string m = enter ? "OnCollisionEnter" : "OnCollisionExit";
                SendAll(a.m_GameObject, m, new Collision { m_Collider = (Collider)b }, false);
                SendAll(b.m_GameObject, m, new Collision { m_Collider = (Collider)a }, false);
            }
        }

        // ---------------- pointer ----------------
        internal static GameObject pointerTarget;
        internal static Vector3? pointerHitPoint;
        static GameObject s_MouseOver, s_MousePressed, s_UiOver, s_UiPress, s_UiClick, s_UiDrag;
        static bool s_Dragging;
        static Vector2 s_PressPos, s_LastPos;

        internal static void ResetPointer()
        {
            pointerTarget = s_MouseOver = s_MousePressed = s_UiOver = s_UiPress = s_UiClick = s_UiDrag = null;
            pointerHitPoint = null;
            s_Dragging = false;
        }

        static bool HasLiveCollider(GameObject go)
        {
            foreach (var c in go.m_Components)
                if ((c is Collider c3 && c3.Live) || (c is Collider2D c2 && c2.Live)) return true;
            return false;
        }

        internal static Collider PointerCollider()
        {
            var t = pointerTarget;
            if (t == null || !t.activeInHierarchy) return null;
            foreach (var c in t.m_Components) if (c is Collider c3 && c3.Live) return c3;
            return null;
        }

        internal static IEnumerable<Camera> CamerasMainFirst()
        {
            var main = Camera.main;
            if (main != null) yield return main;
            foreach (var c in cameras.ToArray())
                if (c != main && !c.m_Destroyed && c.isActiveAndEnabled) yield return c;
        }

        static GameObject MouseHit()
        {
            var t = pointerTarget;
            if (t != null) return t.activeInHierarchy && HasLiveCollider(t) ? t : null;
            foreach (var cam in CamerasMainFirst())
            {
                var ray = cam.ScreenPointToRay(Input.mousePosition);
                GameObject best = null;
                float bestD = float.PositiveInfinity;
                foreach (var c in colliders)
                {
                    if (c.m_Destroyed || !Live(c)) continue;
                    float d;
                    if (c is Collider c3)
                    {
                        c3.WorldBox(out var min, out var max);
                        // Each 3D collider is hit-tested as its world box rather than its true
                        // shape, as Unity's raycast would test it.
                        if (!Physics.RayBox(ray.origin, ray.direction, min, max, out d)) continue;
                    }
                    else
                    {
                        ((Collider2D)c).WorldBox(out var min, out var max);
                        var o = ray.origin;
                        if (o.x < min.x || o.x > max.x || o.y < min.y || o.y > max.y) continue;
                        d = min.z - o.z;
                        if (d < 0) continue;
                    }
                    if (d < bestD) { bestD = d; best = c.m_GameObject; }
                }
                if (best != null) return best;
            }
            return null;
        }

        static void Pointer()
        {
            var hit = MouseHit();
            if (!ReferenceEquals(hit, s_MouseOver))
            {
                SendAll(s_MouseOver, "OnMouseExit", null, true);
                s_MouseOver = hit;
                SendAll(hit, "OnMouseEnter", null, true);
            }
            if (Input.s_Down[0] && hit != null)
            {
                s_MousePressed = hit;
                SendAll(hit, "OnMouseDown", null, true);
            }
            else if (Input.s_Held[0] && s_MousePressed != null) SendAll(s_MousePressed, "OnMouseDrag", null, true);
            if (Input.s_Up[0])
            {
                var p = s_MousePressed;
                s_MousePressed = null;
                if (p != null)
                {
                    SendAll(p, "OnMouseUp", null, true);
                    if (ReferenceEquals(p, hit)) SendAll(p, "OnMouseUpAsButton", null, true);
                }
            }
            UiPointer();
        }

        // ---------------- UI pointer dispatch ----------------
        internal static Rect ScreenRect(RectTransform rt)
        {
            var p = rt.position;
            var s = rt.lossyScale;
            float w = Math.Abs(rt.m_SizeDelta.x * s.x), h = Math.Abs(rt.m_SizeDelta.y * s.y);
            return new Rect(p.x - rt.m_Pivot.x * w, p.y - rt.m_Pivot.y * h, w, h);
        }

        static bool RaycastGraphic(GameObject go)
        {
            foreach (var c in go.m_Components)
                if (c is Graphic g && g.m_RaycastTarget && g.isActiveAndEnabled) return true;
            return false;
        }

        static void Graphics(GameObject go, Vector2 pos, List<GameObject> l)
        {
            if (!go.activeInHierarchy) return;
            if (go.m_Transform is RectTransform rt && RaycastGraphic(go))
            {
                var r = ScreenRect(rt);
                if (r.width > 0 && r.height > 0 && r.Contains(pos)) l.Add(go);
            }
            foreach (var ch in go.m_Transform.m_Children) Graphics(ch.m_GameObject, pos, l);
        }

        // UI objects under pos below root, topmost first; the host's pointer target first when it is one of them.
        internal static List<GameObject> UIHits(GameObject root, Vector2 pos)
        {
            var res = new List<GameObject>();
            var t = pointerTarget;
            if (t != null && t.activeInHierarchy && (pos - (Vector2)Input.mousePosition).sqrMagnitude < 0.01f
                && t.m_Transform.IsChildOf(root.m_Transform) && RaycastGraphic(t))
                res.Add(t);
            var l = new List<GameObject>();
            Graphics(root, pos, l);
            for (int i = l.Count - 1; i >= 0; i--) if (!ReferenceEquals(l[i], t)) res.Add(l[i]);
            return res;
        }

        static GameObject UiUnderPointer()
        {
            GameObject top = null;
            foreach (var go in objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                var gr = go.GetComponent<GraphicRaycaster>();
                if (gr == null || !gr.enabled) continue;
                var hits = UIHits(go, Input.mousePosition);
                if (hits.Count == 0) continue;
                if (ReferenceEquals(hits[0], pointerTarget)) return hits[0];
                // Where several canvases have hits, the one found last in the object list wins
                // unless the host's pointer target is among the hits, not the one with the highest
                // sort order as in Unity.
                top = hits[0];
            }
            return top;
        }

        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go?.m_Transform; t != null; t = t.m_Parent)
                foreach (var c in t.m_GameObject.m_Components)
                    if (c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)) return t.m_GameObject;
            return null;
        }

        static void ExecOn<T>(GameObject go, Action<T> call)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    try { call(h); }
                    catch (Exception e) { Debug.LogException(e); }
                }
        }

        static void UiPointer()
        {
            Vector2 pos = Input.mousePosition;
            var ui = UiUnderPointer();
            var ev = new PointerEventData(null) { position = pos, pressPosition = s_PressPos, delta = pos - s_LastPos, pointerEnter = ui };
            if (!ReferenceEquals(ui, s_UiOver))
            {
                ExecOn<IPointerExitHandler>(Handler<IPointerExitHandler>(s_UiOver), h => h.OnPointerExit(ev));
                s_UiOver = ui;
                ExecOn<IPointerEnterHandler>(Handler<IPointerEnterHandler>(ui), h => h.OnPointerEnter(ev));
            }
            if (Input.s_Down[0])
            {
                s_PressPos = pos;
                ev.pressPosition = pos;
                s_Dragging = false;
                s_UiClick = Handler<IPointerClickHandler>(ui);
                s_UiPress = Handler<IPointerDownHandler>(ui);
                s_UiDrag = Handler<IDragHandler>(ui);
                ev.pointerPress = s_UiPress ?? s_UiClick;
                ExecOn<IPointerDownHandler>(s_UiPress, h => h.OnPointerDown(ev));
                if (s_UiPress == null) s_UiPress = s_UiClick;
            }
            else if (Input.s_Held[0] && s_UiDrag != null && (pos - s_LastPos).sqrMagnitude > 0)
            {
                ev.pointerDrag = s_UiDrag;
                if (!s_Dragging && (pos - s_PressPos).magnitude >= 10f)
                {
                    s_Dragging = true;
                    ev.dragging = true;
                    ExecOn<IBeginDragHandler>(s_UiDrag, h => h.OnBeginDrag(ev));
                }
                ev.dragging = s_Dragging;
                if (s_Dragging) ExecOn<IDragHandler>(s_UiDrag, h => h.OnDrag(ev));
            }
            if (Input.s_Up[0])
            {
                ev.pointerPress = s_UiPress;
                ExecOn<IPointerUpHandler>(s_UiPress, h => h.OnPointerUp(ev));
                // Any drag cancels the click here; Unity cancels it only when the dragged object
                // is not the pressed one.
                if (s_UiClick != null && !s_Dragging && ReferenceEquals(Handler<IPointerClickHandler>(ui), s_UiClick))
                    ExecOn<IPointerClickHandler>(s_UiClick, h => h.OnPointerClick(ev));
                if (s_Dragging) ExecOn<IEndDragHandler>(s_UiDrag, h => h.OnEndDrag(ev));
                s_UiPress = s_UiClick = s_UiDrag = null;
                s_Dragging = false;
            }
            s_LastPos = pos;
        }

        // ---------------- reset ----------------
        internal static void Reset()
        {
            inFrame = false;
            suspend = 0;
            foreach (var go in objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
                {
                    try { DestroyNow(go); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            objects.Clear(); behaviours.Clear(); colliders.Clear(); cameras.Clear(); coroutines.Clear();
            toDestroy.Clear(); pendingStart.Clear(); ops.Clear(); sceneLoads.Clear(); s_Pairs.Clear();
            activeScene = "";
            ResetPointer();
            Input.Reset();
            Physics.s_Ignored.Clear();
            Time.s_Time = Time.s_Unscaled = Time.s_FixedTime = 0;
            Time.s_Delta = 0;
            Time.s_InFixed = false;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            s_FixedStep = 0;
            Resources.s_Cache.Clear();
            PlayerPrefs.Reload();
        }
    }
}
