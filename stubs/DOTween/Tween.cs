// Stand-in for the DOTween library (namespace DG.Tweening): tweens that really move their targets over game
// time. A hidden DontDestroyOnLoad GameObject with a runner MonoBehaviour, made on first use, advances every
// live tween in its Update by Time.deltaTime (Time.unscaledDeltaTime with SetUpdate(true)).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart = 0,
        Yoyo = 1,
        Incremental = 2
    }

    public enum PathType
    {
        Linear = 0,
        CatmullRom = 1
    }

    public enum PathMode
    {
        Ignore = 0,
        Full3D = 1,
        TopDown2D = 2,
        Sidescroller2D = 3
    }

    public enum RotateMode
    {
        Fast = 0,
        FastBeyond360 = 1,
        WorldAxisAdd = 2,
        LocalAxisAdd = 3
    }

    public abstract class Tween
    {
        public object id;
        public object target;
        public float timeScale = 1f;
        public bool isRelative;

        public TweenCallback onUpdate;
        public TweenCallback onStepComplete;
        public TweenCallback onComplete;
        public TweenCallback onKill;

        internal TweenCallback onStart;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = DOTween.defaultEaseType;
        internal float easeOvershootOrAmplitude = 1.70158f;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal bool isIndependentUpdate;

        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool startupDone;
        internal Sequence parent;

        // Time since play, delay included (loops unrolled).
        internal float elapsed;
        int mCompletedLoops;

        internal abstract void Startup();

        // Applies the state at loop index 'loop' and eased factor 'eased' (0..1, beyond for Back/Elastic).
        internal abstract void Apply(int loop, float t, float eased);

        internal float fullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        internal void Advance(float dt)
        {
            if (!active || !isPlaying || isComplete)
                return;
            GotoElapsed(elapsed + dt * timeScale);
        }

        // Moves to a time since play (delay included) and fires the callbacks crossed on the way.
        internal void GotoElapsed(float to)
        {
            if (!active)
                return;
            elapsed = to < 0f ? 0f : to;
            if (elapsed < delay && !startupDone)
                return;
            float local = elapsed - delay;
            if (local < 0f)
                local = 0f;
            if (!startupDone)
            {
                startupDone = true;
                Startup();
                Fire(onStart);
                if (!active)
                    return;
            }

            if (duration <= 0f || (loops >= 0 && local >= duration * loops))
            {
                // Already at the end (a nested tween the sequence keeps visiting): nothing fires again.
                if (isComplete)
                    return;
                int lastLoop = loops < 0 ? 0 : Math.Max(loops - 1, 0);
                Apply(lastLoop, 1f, EaseAt(lastLoop, 1f));
                for (int i = mCompletedLoops; i < Math.Max(loops, 1) - 1; i++)
                    Fire(onStepComplete);
                mCompletedLoops = Math.Max(loops, 1);
                isComplete = true;
                if (!active)
                    return;
                Fire(onUpdate);
                Fire(onStepComplete);
                Fire(onComplete);
                if (autoKill && parent == null && active)
                    DOTween.KillTween(this, false);
                return;
            }

            isComplete = false;
            int loop = (int)Math.Floor(local / duration);
            float pos = (local - loop * duration) / duration;
            while (mCompletedLoops < loop)
            {
                mCompletedLoops++;
                Fire(onStepComplete);
                if (!active)
                    return;
            }
            Apply(loop, pos, EaseAt(loop, pos));
            Fire(onUpdate);
        }

        float EaseAt(int loop, float pos)
        {
            if (loopType == LoopType.Yoyo && (loop & 1) == 1)
                pos = 1f - pos;
            float e = EaseCurves.Evaluate(easeType, pos, easeOvershootOrAmplitude);
            if (loopType == LoopType.Incremental)
                e += loop;
            return e;
        }

        // Back to the start (before the delay), with the values of the start.
        internal void ResetToStart()
        {
            elapsed = 0f;
            mCompletedLoops = 0;
            isComplete = false;
            if (startupDone)
                RewindValues();
        }

        internal virtual void RewindValues()
        {
            Apply(0, 0f, EaseAt(0, 0f));
        }

        internal void Fire(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                // As DOTween's safe mode: a failing callback is logged and the tween goes on.
                Debug.LogError("DOTween callback error: " + e);
            }
        }

        // A tween whose Unity target is destroyed is killed (DOTween's safe mode).
        internal bool TargetDestroyed()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;

        internal override void Startup()
        {
            if (startup != null)
                startup();
        }

        internal override void Apply(int loop, float t, float eased)
        {
            if (apply == null)
                return;
            if (TargetDestroyed())
            {
                DOTween.KillTween(this, false);
                return;
            }
            apply(eased);
        }
    }

    public sealed class Sequence : Tween
    {
        class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Item> mItems = new List<Item>();
        float mLastAppendAt;
        float mLastTime = -1f;
        int mLastLoop = -1;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal override void Startup()
        {
        }

        // Join puts the next tween at the position of the last tween, interval or callback added.
        internal void AddTween(float at, Tween t)
        {
            if (t == null)
                return;
            mLastAppendAt = at;
            DOTween.Detach(t);
            t.parent = this;
            t.isPlaying = true;
            float end = at + (t.loops < 0 ? t.duration + t.delay : t.delay + t.duration * t.loops);
            mItems.Add(new Item { at = at, tween = t });
            if (end > duration)
                duration = end;
        }

        internal void AddCallback(float at, TweenCallback cb)
        {
            mLastAppendAt = at;
            mItems.Add(new Item { at = at, callback = cb });
            if (at > duration)
                duration = at;
        }

        internal float AppendTween(Tween t)
        {
            float at = duration;
            AddTween(at, t);
            return at;
        }

        internal void JoinTween(Tween t)
        {
            AddTween(mLastAppendAt, t);
        }

        internal void PrependTween(float shift, Tween t)
        {
            foreach (Item i in mItems)
                i.at += shift;
            duration += shift;
            mLastAppendAt += shift;
            if (t != null)
                AddTween(0f, t);
        }

        internal void AddInterval(float interval)
        {
            mLastAppendAt = duration;
            duration += interval;
        }

        internal override void Apply(int loop, float t, float eased)
        {
            float time = eased * duration;
            if (loop != mLastLoop)
            {
                // A new loop: children go back to their start and the callbacks may fire again.
                if (mLastLoop >= 0 && loopType != LoopType.Yoyo)
                    ResetChildren();
                mLastLoop = loop;
                mLastTime = loopType == LoopType.Yoyo && (loop & 1) == 1 ? duration + 1f : -1f;
            }
            float from = mLastTime;
            foreach (Item i in mItems.ToArray())
            {
                if (!active)
                    return;
                if (i.callback != null)
                {
                    bool crossed = time >= from ? (i.at > from && i.at <= time) || (from < 0f && i.at <= time)
                                                : (i.at < from && i.at >= time);
                    if (crossed)
                        Fire(i.callback);
                }
                else if (i.tween != null)
                {
                    float local = time - i.at;
                    if (local >= 0f || i.tween.startupDone)
                        i.tween.GotoElapsed(Math.Max(local, 0f));
                }
            }
            mLastTime = time;
        }

        // Children back to their start, last first; no callback fires.
        internal override void RewindValues()
        {
            ResetChildren();
            mLastLoop = -1;
            mLastTime = -1f;
        }

        void ResetChildren()
        {
            for (int i = mItems.Count - 1; i >= 0; i--)
            {
                if (mItems[i].tween != null)
                    mItems[i].tween.ResetToStart();
            }
        }

        internal void KillChildren()
        {
            foreach (Item i in mItems)
            {
                if (i.tween != null && i.tween.active)
                {
                    i.tween.active = false;
                    i.tween.Fire(i.tween.onKill);
                }
            }
        }
    }
}
