// Stand-in for the DOTween library (namespace DG.Tweening): the DOTween static class, the runner that advances
// the tweens on the player loop, and the settings/control extension methods.
using System;
using System.Collections;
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
        public static LoopType defaultLoopType = LoopType.Restart;
        public static float timeScale = 1f;
        public static bool useSafeMode = true;

        static readonly List<Tween> sTweens = new List<Tween>();
        static DOTweenRunner sRunner;

        public static void Init()
        {
            EnsureRunner();
        }

        public static void Init(bool? recycleAllByDefault, bool? useSafeMode, object logBehaviour)
        {
            EnsureRunner();
        }

        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
        }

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
        public static void Step(float deltaTime, float unscaledDeltaTime)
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
                t.Advance((t.isIndependentUpdate ? unscaledDeltaTime : deltaTime) * timeScale);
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

        public static int Complete(object targetOrId)
        {
            List<Tween> found = Find(targetOrId);
            foreach (Tween t in found)
                CompleteTween(t);
            return found.Count;
        }

        public static int CompleteAll()
        {
            List<Tween> all = new List<Tween>(sTweens);
            foreach (Tween t in all)
                CompleteTween(t);
            return all.Count;
        }

        public static int Pause(object targetOrId)
        {
            List<Tween> found = Find(targetOrId);
            foreach (Tween t in found)
                t.isPlaying = false;
            return found.Count;
        }

        public static int PauseAll()
        {
            return SetAllPlaying(false);
        }

        public static int Play(object targetOrId)
        {
            List<Tween> found = Find(targetOrId);
            foreach (Tween t in found)
                t.isPlaying = true;
            return found.Count;
        }

        public static int PlayAll()
        {
            return SetAllPlaying(true);
        }

        static int SetAllPlaying(bool playing)
        {
            int n = 0;
            foreach (Tween t in sTweens)
            {
                if (t.active)
                {
                    t.isPlaying = playing;
                    n++;
                }
            }
            return n;
        }

        public static int Restart(object targetOrId, bool includeDelay = true)
        {
            List<Tween> found = Find(targetOrId);
            foreach (Tween t in found)
                t.Restart(includeDelay);
            return found.Count;
        }

        public static bool IsTweening(object targetOrId)
        {
            foreach (Tween t in Find(targetOrId))
            {
                if (t.isPlaying && !t.isComplete)
                    return true;
            }
            return false;
        }

        public static int TotalPlayingTweens()
        {
            int n = 0;
            foreach (Tween t in sTweens)
            {
                if (t.active && t.isPlaying && !t.isComplete)
                    n++;
            }
            return n;
        }

        public static List<Tween> TweensById(object id)
        {
            List<Tween> found = new List<Tween>();
            foreach (Tween t in sTweens)
            {
                if (t.active && Equals(t.id, id))
                    found.Add(t);
            }
            return found.Count > 0 ? found : null;
        }

        public static List<Tween> TweensByTarget(object target)
        {
            List<Tween> found = new List<Tween>();
            foreach (Tween t in sTweens)
            {
                if (t.active && ReferenceEquals(t.target, target))
                    found.Add(t);
            }
            return found.Count > 0 ? found : null;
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

        public static Tweener To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t), (a, b) => a + b);
        }

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => (long)Math.Round(a + (b - a) * (double)t), (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Vector2.LerpUnclamped, (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Color.LerpUnclamped, (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            Tweener tw = new Tweener();
            tw.duration = duration;
            Vector3 start = Vector3.zero;
            Vector3 end = endValue;
            tw.startup = () =>
            {
                start = getter().eulerAngles;
                end = tw.isRelative ? start + endValue : endValue;
            };
            tw.apply = e => setter(Quaternion.Euler(Vector3.LerpUnclamped(start, end, e)));
            Add(tw);
            return tw;
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Make(() => startValue, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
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

        // A timer tween that only counts time (for delays and callbacks).
        public static Tweener DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tweener tw = new Tweener();
            tw.duration = 0f;
            tw.delay = delay;
            tw.isIndependentUpdate = ignoreTimeScale;
            tw.onComplete = callback;
            tw.easeType = Ease.Linear;
            Add(tw);
            return tw;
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

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            if (t != null)
            {
                t.easeType = ease;
                t.easeOvershootOrAmplitude = amplitude;
                t.easePeriod = period;
            }
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween
        {
            if (t != null) t.updateType = updateType;
            return t;
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween
        {
            if (t != null)
            {
                t.updateType = updateType;
                t.isIndependentUpdate = isIndependentUpdate;
            }
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            if (t != null) t.id = id;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null) t.target = target;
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

        public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween
        {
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

        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onPlay = action;
            return t;
        }

        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onPause = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null) s.AppendTween(t);
            return s;
        }

        public static Sequence Prepend(this Sequence s, Tween t)
        {
            if (s != null && t != null)
                s.PrependTween(t.delay + t.fullDuration, t);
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

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s != null) s.AddCallback(atPosition, callback);
            return s;
        }

        public static Sequence PrependCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null) s.AddCallback(0f, callback);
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

        public static void Complete(this Tween t, bool withCallbacks)
        {
            DOTween.CompleteTween(t);
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.isPlaying)
            {
                t.isPlaying = false;
                t.Fire(t.onPause);
            }
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.isPlaying)
            {
                t.isPlaying = true;
                t.Fire(t.onPlay);
            }
            return t;
        }

        public static void PlayForward(this Tween t)
        {
            t.Play();
        }

        public static void TogglePause(this Tween t)
        {
            if (t == null) return;
            if (t.isPlaying) t.Pause();
            else t.Play();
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

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active)
                return;
            t.ResetToStart();
            t.elapsed = includeDelay ? 0f : t.delay;
            t.isPlaying = false;
            t.Fire(t.onRewind);
        }

        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            if (t == null || !t.active)
                return;
            t.GotoElapsed(t.delay + to);
            t.isPlaying = andPlay;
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

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            return includeLoops ? t.fullDuration : t.duration;
        }

        public static float Delay(this Tween t)
        {
            return t == null ? 0f : t.delay;
        }

        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            float e = Math.Max(0f, t.elapsed - t.delay);
            if (!includeLoops && t.duration > 0f)
                e %= t.duration;
            return e;
        }

        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            float d = includeLoops ? t.fullDuration : t.duration;
            if (d <= 0f || float.IsInfinity(d)) return 1f;
            return Mathf.Clamp01(t.Elapsed(includeLoops) / d);
        }

        public static int CompletedLoops(this Tween t)
        {
            if (t == null || t.duration <= 0f) return 0;
            return (int)(Math.Max(0f, t.elapsed - t.delay) / t.duration);
        }

        // For 'yield return tween.WaitForCompletion()' in a coroutine.
        public static IEnumerator WaitForCompletion(this Tween t)
        {
            while (t != null && t.active && !t.isComplete)
                yield return null;
        }

        public static IEnumerator WaitForKill(this Tween t)
        {
            while (t != null && t.active)
                yield return null;
        }
    }
}
