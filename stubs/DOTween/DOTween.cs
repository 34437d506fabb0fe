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
            // The runner object is hidden from the Hierarchy window in this stub, unlike DOTween,
            // whose "[DOTween]" object shows there under DontDestroyOnLoad during play.
            go.hideFlags = HideFlags.HideInHierarchy;
            UnityEngine.Object.DontDestroyOnLoad(go);
            sRunner = go.AddComponent<DOTweenRunner>();
        }

        internal static void Add(Tween t)
        {
            EnsureRunner();
            sTweens.Add(t);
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

        // The active tweens with this id, or null when there are none.
        public static List<Tween> TweensById(object id, bool playingOnly = false)
        {
            List<Tween> found = Find(id).FindAll(t => Equals(t.id, id) && (!playingOnly || t.isPlaying));
            return found.Count > 0 ? found : null;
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

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);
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

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }

    // Control (play state, kill, completion).
    public static class TweenExtensions
    {
        public static bool IsComplete(this Tween t)
        {
            return t != null && t.isComplete;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            DOTween.KillTween(t, complete);
        }
    }
}
