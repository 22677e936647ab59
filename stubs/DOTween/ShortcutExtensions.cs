// Working replacement of DOTween (DG.Tweening) written for this project: the shortcut tweens on
// Transform, SpriteRenderer, Image and CanvasGroup. Each tween's target is the component it moves,
// so DOTween.Kill(component) and DOKill find it.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            return new ValueTweener<float>(target, get, set, end, duration, Mathf.LerpUnclamped, (a, b) => a + b);
        }

        static ValueTweener<Vector3> Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return new ValueTweener<Vector3>(target, get, set, end, duration, Vector3.LerpUnclamped, (a, b) => a + b);
        }

        static Tweener Colour(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            return new ValueTweener<Color>(target, get, set, end, duration, Color.LerpUnclamped,
                (a, b) => a + b);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.x, v => { Vector3 s = target.localScale; s.x = v; target.localScale = s; }, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.y, v => { Vector3 s = target.localScale; s.y = v; target.localScale = s; }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.x, v => { Vector3 p = target.localPosition; p.x = v; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.y, v => { Vector3 p = target.localPosition; p.y = v; target.localPosition = p; }, endValue, duration);
        }

        // Tweens the Euler angles. Fast turns each axis the short way (at most 180 degrees);
        // FastBeyond360 goes to the given angles as written, so -360 is a full turn.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            ValueTweener<Vector3> t = Vector(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration);
            if (mode == RotateMode.Fast)
                t.fixEnd = (s, e) => new Vector3(s.x + Shortest(e.x - s.x), s.y + Shortest(e.y - s.y), s.z + Shortest(e.z - s.z));
            return t;
        }

        static float Shortest(float d)
        {
            d %= 360;
            if (d > 180) d -= 360;
            else if (d < -180) d += 360;
            return d;
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
        {
            return Punch(target, () => target.localPosition, v => target.localPosition = v, punch, duration, vibrato, elasticity, snapping);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            return Punch(target, () => target.localScale, v => target.localScale = v, punch, duration, vibrato, elasticity, false);
        }

        // A punch swings from the start toward start+punch and back, 2*vibrato-1 half swings in
        // all, each smaller than the one before; swings away from the punch are scaled by
        // elasticity (0: never past the start). It ends where it started.
        static Tweener Punch(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 punch, float duration, int vibrato, float elasticity, bool snapping)
        {
            int n = Math.Max(1, 2 * vibrato - 1);
            float back = Math.Min(1, Math.Max(0, elasticity));
            return new ValueTweener<Vector3>(target, get, set, punch, duration, (s, p, t) =>
            {
                int k = Math.Min((int)(t * n), n - 1);
                float u = t * n - k;
                float w = (float)Math.Sin(Math.PI * u) * (n - k) / n * (k % 2 == 0 ? 1 : -back);
                Vector3 v = s + p * w;
                return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
            }, (a, b) => b);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return Colour(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return Colour(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        // Kills the tweens targeting this component; with complete they jump to their end first.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
