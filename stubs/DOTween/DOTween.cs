// Stand-in for the DOTween library (namespace DG.Tweening): the DOTween static class, the runner that advances
// the tweens on the player loop, and the settings/control extension methods.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    // The hidden runner: one per process, made on first use, kept across scene loads.
    public class DOTweenRunner : MonoBehaviour
    {
        void Update()
        {
            DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultAutoKill = true;
        public static float timeScale = 1f;

        static readonly List<Tween> sTweens = new List<Tween>();
        static DOTweenRunner sRunner;

        static void EnsureRunner()
        {
            if (sRunner != null)
                return;
            GameObject go = new GameObject("[DOTween]");
            go.hideFlags = HideFlags.HideInHierarchy;
            UnityEngine.Object.DontDestroyOnLoad(go);
            sRunner = go.AddComponent<DOTweenRunner>();
        }

        internal static void Add(Tween t)
        {
            EnsureRunner();
            sTweens.Add(t);
        }

        // Takes a tween out of the runner's list (it is now driven by a Sequence).
        internal static void Detach(Tween t)
        {
            sTweens.Remove(t);
        }

        // Advances every live tween; the runner calls this once a frame.
        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in sTweens.ToArray())
            {
                if (!t.active)
                    continue;
                if (t.TargetDestroyed())
                {
                    KillTween(t, false);
                    continue;
                }
                try
                {
                    t.Advance((t.isIndependentUpdate ? unscaledDeltaTime : deltaTime) * timeScale);
                }
                catch (Exception e)
                {
                    // As DOTween's safe mode: a tween whose target fails is logged and killed.
                    Debug.LogError("DOTween: " + e);
                    KillTween(t, false);
                }
            }
            sTweens.RemoveAll(t => !t.active);
        }

        internal static void KillTween(Tween t, bool complete)
        {
            if (t == null || !t.active)
                return;
            if (complete && !t.isComplete)
                CompleteTween(t);
            if (!t.active)
                return;
            t.active = false;
            t.isPlaying = false;
            Sequence s = t as Sequence;
            if (s != null)
                s.KillChildren();
            t.Fire(t.onKill);
            sTweens.Remove(t);
        }

        internal static void CompleteTween(Tween t)
        {
            if (t == null || !t.active || t.isComplete || t.loops < 0)
                return;
            t.GotoElapsed(t.delay + t.fullDuration);
        }

        static bool Matches(Tween t, object targetOrId)
        {
            if (targetOrId == null)
                return false;
            return Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId) || Equals(t.target, targetOrId);
        }

        static List<Tween> Find(object targetOrId)
        {
            List<Tween> found = new List<Tween>();
            foreach (Tween t in sTweens)
            {
                if (t.active && Matches(t, targetOrId))
                    found.Add(t);
            }
            return found;
        }

        // Kills the tweens with this id or target; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> found = Find(targetOrId);
            foreach (Tween t in found)
                KillTween(t, complete);
            return found.Count;
        }

        public static int KillAll(bool complete = false)
        {
            List<Tween> all = new List<Tween>(sTweens);
            foreach (Tween t in all)
                KillTween(t, complete);
            return all.Count;
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        // A tweener between the getter's value at start-up and endValue, written through setter.
        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            Tweener tw = new Tweener();
            tw.duration = duration;
            T start = default(T);
            T end = endValue;
            tw.startup = () =>
            {
                start = getter();
                end = tw.isRelative && add != null ? add(start, endValue) : endValue;
            };
            tw.apply = e => setter(lerp(start, end, e));
            Add(tw);
            return tw;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t), (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Vector2.LerpUnclamped, (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Color.LerpUnclamped, (a, b) => a + b);
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Make(() => getter().a, a =>
            {
                Color c = getter();
                c.a = a;
                setter(c);
            }, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }
    }

    // Settings (chainable; return the same tween).
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.easeType = ease;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            if (t != null)
            {
                t.easeType = ease;
                t.easeOvershootOrAmplitude = overshoot;
            }
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            if (t != null) t.id = id;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null) t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null) t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null)
            {
                t.loops = loops == 0 ? 1 : loops;
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            if (t != null) t.autoKill = true;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (t != null) t.isRelative = true;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (t != null) t.isRelative = isRelative;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onStepComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onKill = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null) s.AppendTween(t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null) s.JoinTween(t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null) s.AddTween(atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null) s.AddInterval(interval);
            return s;
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            if (s != null) s.PrependTween(interval, null);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null) s.AddCallback(s.duration, callback);
            return s;
        }
    }

    // Control (play state, kill, completion).
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            DOTween.KillTween(t, complete);
        }

        public static void Complete(this Tween t)
        {
            DOTween.CompleteTween(t);
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active)
                t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active)
                t.isPlaying = true;
            return t;
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || !t.active)
                return;
            if (changeDelayTo >= 0f)
                t.delay = changeDelayTo;
            t.ResetToStart();
            t.elapsed = includeDelay ? 0f : t.delay;
            t.isPlaying = true;
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.isPlaying && !t.isComplete;
        }

        public static bool IsComplete(this Tween t)
        {
            return t != null && t.isComplete;
        }
    }
}
