// Working replacement of DOTween (DG.Tweening) written for this project: the tween itself, its
// settings and controls, eases and the frame-driven manager that advances tweens on EngineHost.Frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Linear, OutSine, OutQuad, InCubic, InCirc, InBack, OutBack, OutElastic }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsedDelay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative, started, active = true, isPlaying = true;
        internal TweenCallback onUpdate, onComplete;

        // Reads the start value and fixes the end one, once, when the tween first moves.
        internal abstract void Startup();
        // Writes the value at fraction t (already eased) between start and end.
        internal abstract void Apply(float t);

        internal void Advance(float dt)
        {
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
            }
            Goto(elapsed + dt);
        }

        internal void Goto(float time)
        {
            if (!started) { started = true; Startup(); }
            elapsed = time;
            float frac;
            int count = loops == 0 ? 1 : loops;
            bool done = count > 0 && (duration <= 0 || time >= duration * count);
            if (done)
            {
                frac = loopType == LoopType.Yoyo && (count - 1) % 2 == 1 ? 0 : 1;
            }
            else if (duration <= 0) frac = 1;
            else
            {
                int k = (int)(time / duration);
                frac = (time - k * duration) / duration;
                if (loopType == LoopType.Yoyo && k % 2 == 1) frac = 1 - frac;
            }
            Apply(Eases.Evaluate(ease, frac));
            if (onUpdate != null) onUpdate();
            if (done)
            {
                active = false;
                if (onComplete != null) onComplete();
            }
        }

        internal void Complete()
        {
            if (!active || loops < 0) return;
            delay = elapsedDelay = 0;
            Goto(duration * (loops == 0 ? 1 : loops));
        }

        internal bool TargetDestroyed
        {
            get { UnityEngine.Object o = target as UnityEngine.Object; return target != null && o == null; }
        }
    }

    public abstract class Tweener : Tween { }

    static class Eases
    {
        const float Back = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InCubic: return t * t * t;
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.InBack: return t * t * ((Back + 1) * t - Back);
                case Ease.OutBack: { float u = t - 1; return u * u * ((Back + 1) * u + Back) + 1; }
                case Ease.OutElastic:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    // Decaying sine with a period of 0.3 of the duration, settling on 1.
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
                default: return t * (2 - t); // OutQuad, DOTween's default ease
            }
        }
    }

    // A tween of one value of type T read and written through a getter and a setter.
    sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        internal Func<T, T, T> fixEnd;
        T start, end;

        internal ValueTweener(object target, Func<T> getter, Action<T> setter, T end, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target; this.getter = getter; this.setter = setter; this.end = end;
            this.duration = duration; this.lerp = lerp; this.add = add;
            TweenManager.Add(this);
        }

        internal override void Startup()
        {
            start = getter();
            if (isRelative) end = add(start, end);
            if (fixEnd != null) end = fixEnd(start, end);
        }

        internal override void Apply(float t) { setter(lerp(start, end, t)); }
    }

    static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            EngineHost.Frame -= Update;
            EngineHost.Frame += Update;
            tweens.Add(t);
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetDestroyed) { t.active = false; continue; }
                if (!t.isPlaying) continue;
                try { t.Advance(dt); }
                catch (Exception e)
                {
                    // Like DOTween's safe mode: the failing tween is dropped, the others go on.
                    t.active = false;
                    EngineHost.Exceptions.Add(e);
                    Debug.LogWarning("DOTween: tween killed after an error: " + e);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static int Kill(object target, bool complete)
        {
            List<Tween> found = tweens.FindAll(t => t.active && Equals(t.target, target));
            foreach (Tween t in found) t.Kill(complete);
            return found.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return t.SetLoops(loops, t == null ? LoopType.Restart : t.loopType);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || t.started) return t;
            t.loops = loops < 0 ? -1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t != null && !t.started) t.isRelative = isRelative;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.started) t.delay = delay;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Kills the tween; with complete it first jumps to its end and fires OnComplete (not for
        // infinite loops). A null or dead tween is ignored, as DOTween does.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) t.Complete();
            t.active = false;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.isPlaying = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.isPlaying = false;
            return t;
        }

        public static void PlayForward(this Tween t)
        {
            if (t != null && t.active) t.isPlaying = true;
        }
    }

    public static class DOTween
    {
        public static Tweener To(DG.Tweening.Core.DOGetter<float> getter, DG.Tweening.Core.DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(null, () => getter(), v => setter(v), endValue, duration, Mathf.LerpUnclamped, (a, b) => a + b);
        }

        public static Tweener To(DG.Tweening.Core.DOGetter<Vector3> getter, DG.Tweening.Core.DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(null, () => getter(), v => setter(v), endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);
        }

        // Kills every tween whose target is targetOrId; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.Kill(targetOrId, complete);
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}
