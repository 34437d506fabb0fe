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
                if (autoKill && active)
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
}
