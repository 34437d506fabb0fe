using System;
using System.Collections.Generic;
using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// A tween run by the player loop while enabled: after delay seconds its factor goes from 0 to 1
    /// over duration seconds (scaled time, or real time with ignoreTimeScale), shaped by method.
    /// Once stops at the end, disables itself and calls the finished callbacks; Loop starts again;
    /// PingPong goes back and forth. PlayReverse runs it from 1 to 0. Subclasses apply the value in
    /// OnUpdate; the base alone only runs the time.
    /// </summary>
    public class UITweenerBase : MonoBehaviour
    {
        public enum Style
        {
            Once,
            Loop,
            PingPong,
        }

        public enum Method
        {
            Linear,
            EaseIn,
            EaseOut,
            EaseInOut,
            BounceIn,
            BounceOut,
            BackIn,
            BackOut,
        }

        public Style style = Style.Once;
        public Method method = Method.Linear;
        public float duration = 1f;
        public float delay = 0f;
        public bool ignoreTimeScale = true;
        /// <summary>
        /// The value follows method alone, without an extra animation curve (none is kept here).
        /// </summary>
        public bool withoutCurve = false;

        private float mFactor = 0f;
        private float mDirection = 1f;
        private bool mStarted = false;
        private float mDelayLeft = 0f;
        private List<Action<UITweenerBase>> mOnFinished = new List<Action<UITweenerBase>>();

        public void ResetToBeginning()
        {
            mStarted = false;
            mFactor = (mDirection < 0f) ? 1f : 0f;
            Sample(mFactor, false);
        }

        public void PlayForward()
        {
            Play(true);
        }

        public void PlayReverse()
        {
            Play(false);
        }

        /// <summary>
        /// Runs towards the end (forward) or the beginning from where it is now, and enables it.
        /// </summary>
        public void Play(bool forward)
        {
            mDirection = forward ? 1f : -1f;
            enabled = true;
        }

        /// <summary>
        /// Adds a callback for the end of a Once run; a callback already added is not added again.
        /// </summary>
        public void AddOnFinished(Action<UITweenerBase> callback)
        {
            if (callback != null && !mOnFinished.Contains(callback))
            {
                mOnFinished.Add(callback);
            }
        }

        public void RemoveAllOnFinished()
        {
            mOnFinished.Clear();
        }

        protected virtual void Update()
        {
            float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            if (!mStarted)
            {
                mStarted = true;
                mDelayLeft = delay;
                // The first frame only starts the run.
                return;
            }
            if (mDelayLeft > 0f)
            {
                mDelayLeft -= delta;
                if (mDelayLeft > 0f)
                {
                    return;
                }
                delta = -mDelayLeft;
                mDelayLeft = 0f;
            }

            float step = (duration > 0f) ? delta / duration : 1f;
            mFactor += step * mDirection;

            if (style == Style.Loop)
            {
                if (mFactor > 1f)
                {
                    mFactor -= Mathf.Floor(mFactor);
                }
                else if (mFactor < 0f)
                {
                    mFactor -= Mathf.Floor(mFactor);
                }
            }
            else if (style == Style.PingPong)
            {
                if (mFactor > 1f)
                {
                    mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                    mDirection = -mDirection;
                }
                else if (mFactor < 0f)
                {
                    mFactor = -mFactor;
                    mFactor -= Mathf.Floor(mFactor);
                    mDirection = -mDirection;
                }
            }

            if (style == Style.Once && (duration <= 0f || (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)))
            {
                mFactor = Mathf.Clamp01(mFactor);
                Sample(mFactor, true);
                enabled = false;
                Finish();
            }
            else
            {
                Sample(mFactor, false);
            }
        }

        private void Finish()
        {
            Action<UITweenerBase>[] callbacks = mOnFinished.ToArray();
            for (int i = 0; i < callbacks.Length; i++)
            {
                callbacks[i](this);
            }
        }

        private void Sample(float factor, bool isFinished)
        {
            OnUpdate(Shape(Mathf.Clamp01(factor)), isFinished);
        }

        /// <summary>
        /// Applies the shaped factor (0 = from, 1 = to; Back methods overshoot a little).
        /// </summary>
        protected virtual void OnUpdate(float factor, bool isFinished)
        {
        }

        private float Shape(float t)
        {
            switch (method)
            {
                case Method.EaseIn:
                    return t * t;
                case Method.EaseOut:
                    return 1f - (1f - t) * (1f - t);
                case Method.EaseInOut:
                    return (t < 0.5f) ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Method.BounceIn:
                    return 1f - Bounce(1f - t);
                case Method.BounceOut:
                    return Bounce(t);
                case Method.BackIn:
                    return t * t * (2.70158f * t - 1.70158f);
                case Method.BackOut:
                    t = t - 1f;
                    return t * t * (2.70158f * t + 1.70158f) + 1f;
                default:
                    return t;
            }
        }

        private static float Bounce(float t)
        {
            if (t < 1f / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
