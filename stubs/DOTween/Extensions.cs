// Stand-in for DOTween's extension methods (DG.Tweening): the Transform shortcuts, DOFade on a UI Image
// (DOTweenModuleUI) and the settings chained on tweens (TweenSettingsExtensions).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.position, v => target.position = v, endValue, duration) { snapping = snapping };
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration) { snapping = snapping };
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => new Vector3(target.position.x, 0, 0),
                v => { Vector3 p = target.position; p.x = v.x; target.position = p; },
                new Vector3(endValue, 0, 0), duration) { snapping = snapping };
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => new Vector3(0, target.position.y, 0),
                v => { Vector3 p = target.position; p.y = v.y; target.position = p; },
                new Vector3(0, endValue, 0), duration) { snapping = snapping };
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => new Vector3(0, target.localPosition.y, 0),
                v => { Vector3 p = target.localPosition; p.y = v.y; target.localPosition = p; },
                new Vector3(0, endValue, 0), duration) { snapping = snapping };
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
        {
            return Punch(new Tweener(target, () => target.localPosition, v => target.localPosition = v, Vector3.zero, duration) { snapping = snapping },
                punch, vibrato, elasticity);
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            return Punch(new Tweener(target, () => target.localEulerAngles, v => target.localEulerAngles = v, Vector3.zero, duration),
                punch, vibrato, elasticity);
        }

        // Swings out along punch and back past the start (scaled by elasticity), dying away to the start.
        static Tweener Punch(Tweener t, Vector3 punch, int vibrato, float elasticity)
        {
            t.ease = Ease.Linear;
            t.shape = (start, k) =>
            {
                float swing = Mathf.Sin(k * vibrato * Mathf.PI) * (1 - k);
                return k >= 1 ? start : start + punch * (swing < 0 ? swing * elasticity : swing);
            };
            return t;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new Tweener(target, () => new Vector3(target.color.a, 0, 0),
                v => { Color c = target.color; c.a = v.x; target.color = c; },
                new Vector3(endValue, 0, 0), duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(t, s.Duration);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            t.curve = null;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.curve = animCurve;
            return t;
        }

        // loops -1 repeats forever; each loop restarts from the beginning.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }
    }
}
