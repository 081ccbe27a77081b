// Stand-in for Unity's player (the host's side of the engine): stepping frames, pointer input onto objects, building
// scenes by name, and the .prefab line syntax on live objects. The example and the tests drive the engine through it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityHost
{
    public static class Engine
    {
        /// <summary>Unscaled seconds per frame.</summary>
        public static float FrameTime = 1f / 30f;
        /// <summary>Builds a scene's objects when the engine loads a scene by name.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;
        /// <summary>Exceptions the engine caught and logged (in messages, coroutines, handlers) since Reset.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void Reset()
        {
            Core.Reset();
            QuitRequested = false;
            Errors.Clear();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Core.Frame();
        }

        public static void Wait(float seconds)
        {
            Step(Math.Max(0, (int)Math.Ceiling(seconds / FrameTime - 1e-4)));
        }

        public static void LoadScene(string name) { Core.LoadSceneNow(name); }

        /// <summary>"a/b/c" from a root object (inactive ones too); failing that, the first object whose path ends so.</summary>
        public static GameObject Find(string path)
        {
            var segs = path.Trim('/').Split('/');
            string rest = string.Join("/", segs, 1, segs.Length - 1);
            foreach (var go in Core.objects)
            {
                if (go.m_Destroyed || go.m_Transform.m_Parent != null || go.name != segs[0]) continue;
                var t = segs.Length == 1 ? go.m_Transform : go.m_Transform.Find(rest);
                if (t != null) return t.gameObject;
            }
            foreach (var go in Core.objects)
            {
                if (go.m_Destroyed || go.name != segs[segs.Length - 1]) continue;
                var t = go.m_Transform;
                bool ok = true;
                for (int i = segs.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.m_Parent;
                    ok = t != null && t.name == segs[i];
                }
                if (ok) return go;
            }
            return null;
        }

        /// <summary>Where go is on screen: UI objects at their rect's centre, world objects through Camera.main.</summary>
        public static Vector3 ScreenPoint(GameObject go)
        {
            if (go == null) throw new ArgumentNullException(nameof(go));
            if (go.m_Transform is RectTransform rt)
            {
                var r = Core.ScreenRect(rt);
                return new Vector3(r.center.x, r.center.y, 0);
            }
            foreach (var cam in Core.CamerasMainFirst()) return cam.WorldToScreenPoint(go.transform.position);
            return go.transform.position;
        }

        static void PointAt(GameObject go)
        {
            if (go == null) throw new ArgumentNullException(nameof(go));
            var p = ScreenPoint(go);
            Core.pointerTarget = go;
            Core.pointerHitPoint = null;
            Input.s_MousePosition = new Vector3(p.x, p.y, 0);
        }

        public static void Tap(GameObject go) { Press(go); Release(); }

        public static void TapAt(GameObject go, Vector3 worldPoint)
        {
            PointAt(go);
            foreach (var cam in Core.CamerasMainFirst())
            {
                var p = cam.WorldToScreenPoint(worldPoint);
                Input.s_MousePosition = new Vector3(p.x, p.y, 0);
                break;
            }
            Core.pointerHitPoint = worldPoint;
            Input.SetButton(0, true);
            Step();
            Release();
        }

        public static void Press(GameObject go)
        {
            PointAt(go);
            Input.SetButton(0, true);
            Step();
        }

        public static void MoveTo(GameObject go)
        {
            PointAt(go);
            Step();
        }

        public static void MoveTo(Vector3 screenPoint)
        {
            Core.pointerTarget = null;
            Core.pointerHitPoint = null;
            Input.s_MousePosition = new Vector3(screenPoint.x, screenPoint.y, 0);
            Step();
        }

        public static void Release()
        {
            Input.SetButton(0, false);
            Step();
        }

        /// <summary>Press(from), the pointer moves in `frames` steps (over nothing in particular, then onto `to`), Release.</summary>
        public static void Drag(GameObject from, GameObject to, int frames = 5)
        {
            Press(from);
            var a = Input.mousePosition;
            var b = ScreenPoint(to);
            for (int i = 1; i <= frames; i++)
            {
                var p = Vector3.Lerp(a, b, i / (float)frames);
                Core.pointerTarget = i == frames ? to : null;
                Core.pointerHitPoint = null;
                Input.s_MousePosition = new Vector3(p.x, p.y, 0);
                Step();
            }
            Release();
        }

        /// <summary>A key held down while frames run for `seconds` (one frame at least) and released the next frame.</summary>
        public static void Key(KeyCode key, float seconds = 0)
        {
            Input.SetKey(key, true);
            if (seconds > 0) Wait(seconds); else Step();
            Input.SetKey(key, false);
            Step();
        }

        public static void Apply(GameObject root, string line) { LineSyntax.Apply(root, line); }
    }
}
