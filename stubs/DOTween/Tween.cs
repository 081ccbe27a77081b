// Stand-in for DOTween (DG.Tweening), the tweening library the scripts use: Tween, Tweener, Sequence,
// Ease and TweenCallback. Tweens start by themselves and advance with scaled time each frame; at the end
// OnComplete fires, then OnKill; a tween whose target was destroyed is killed quietly.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four eases exist here, while DOTween's Ease has many more, such as InQuad or OutCubic.
    /// </summary>
    public enum Ease { Unset, Linear, OutQuad, OutBack }

    public abstract class Tween
    {
        internal TweenCallback onComplete, onKill;
        internal Ease ease = Ease.Unset;
        internal AnimationCurve curve;
        internal int loops = 1;
        internal bool started, killed;
        float elapsed;
        int loopsDone;

        internal abstract float Duration { get; }
        internal abstract bool TargetGone();
        // Puts the tween at `pos` seconds into one loop (0..Duration).
        internal abstract void Goto(float pos);
        internal virtual void Rewind() { }
        internal virtual void KillNested() { }

        internal float Eased(float t)
        {
            if (curve != null) return curve.Evaluate(t);
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: { const float s = 1.70158f; t -= 1; return t * t * ((s + 1) * t + s) + 1; }
                default: return -t * (t - 2); // OutQuad, DOTween's default
            }
        }

        // Run by DOTween's driver once a frame for tweens that are not inside a Sequence.
        internal void Advance(float dt)
        {
            if (TargetGone()) { killed = true; return; }
            elapsed += dt;
            float d = Duration;
            while (d > 0 && elapsed >= d && (loops < 0 || loopsDone < loops - 1))
            {
                Goto(d);
                elapsed -= d;
                loopsDone++;
                Rewind();
            }
            if (loops >= 0 && elapsed >= d)
            {
                Goto(d);
                Complete();
            }
            else Goto(elapsed);
        }

        internal void Complete()
        {
            Call(onComplete);
            killed = true;
            KillNested();
            Call(onKill);
        }

        internal static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { Debug.LogError("DOTween callback: " + e); }
        }
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly float duration;
        // Gives the value at eased time t (0..1) from the start value.
        internal Func<Vector3, float, Vector3> shape;
        internal bool snapping;
        Vector3 start;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.duration = duration;
            shape = (s, t) => s * (1 - t) + endValue * t;
            DOTween.Add(this);
        }

        internal override float Duration { get { return duration; } }
        internal override bool TargetGone() { return target == null; }

        internal override void Goto(float pos)
        {
            if (TargetGone()) return;
            if (!started) { started = true; start = getter(); }
            float t = duration > 0 ? Mathf.Clamp01(pos / duration) : 1;
            Vector3 v = shape(start, Eased(t));
            if (snapping) v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
            setter(v);
        }

        internal override void Rewind() { if (started) Goto(0); }
    }

    public class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        internal readonly List<float> starts = new List<float>();
        readonly HashSet<Tween> done = new HashSet<Tween>();
        float duration;

        internal Sequence() { DOTween.Add(this); }

        internal override float Duration { get { return duration; } }

        internal void Add(Tween t, float at)
        {
            DOTween.Remove(t);
            items.Add(t);
            starts.Add(at);
            duration = Mathf.Max(duration, at + t.Duration);
        }

        internal void AddInterval(float interval) { duration += interval; }

        internal override bool TargetGone()
        {
            foreach (Tween t in items) if (t.TargetGone()) return true;
            return false;
        }

        internal override void Goto(float pos)
        {
            for (int i = 0; i < items.Count && !killed; i++)
            {
                Tween t = items[i];
                if (pos < starts[i] || done.Contains(t)) continue;
                float local = Mathf.Min(pos - starts[i], t.Duration);
                t.Goto(local);
                if (local >= t.Duration) { done.Add(t); Call(t.onComplete); }
            }
        }

        internal override void Rewind()
        {
            done.Clear();
            for (int i = items.Count - 1; i >= 0; i--) items[i].Rewind();
        }

        internal override void KillNested()
        {
            foreach (Tween t in items) { t.killed = true; Call(t.onKill); }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static DOTweenComponent driver;

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween t)
        {
            if (driver == null)
            {
                // First tween, or the engine was reset and took the old driver with it.
                active.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            active.Add(t);
        }

        internal static void Remove(Tween t) { active.Remove(t); }

        internal static void Update(float dt)
        {
            foreach (Tween t in active.ToArray())
                if (!t.killed) t.Advance(dt);
            active.RemoveAll(t => t.killed);
        }
    }

    // The hidden object that advances every tween once a frame with scaled time.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }
}
