using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Tweens transform.localPosition (or position with worldSpace) from from to to. A value never
    /// set is the position the object had when the tween first ran.
    /// </summary>
    public class UITweenPosition : UITweenerBase
    {
        public bool worldSpace = false;

        private Vector3 mFrom;
        private Vector3 mTo;
        private bool mFromSet = false;
        private bool mToSet = false;

        public Vector3 from
        {
            get { return mFrom; }
            set { mFrom = value; mFromSet = true; }
        }

        public Vector3 to
        {
            get { return mTo; }
            set { mTo = value; mToSet = true; }
        }

        /// <summary>
        /// Moves go from from to to over duration seconds, from the beginning, adding the tween
        /// when go has none.
        /// </summary>
        public static UITweenPosition Begin(GameObject go, float duration, Vector3 from, Vector3 to)
        {
            UITweenPosition tween = Tools.AddMissingComponent<UITweenPosition>(go);
            tween.duration = duration;
            tween.from = from;
            tween.to = to;
            tween.enabled = true;
            tween.ResetToBeginning();
            tween.PlayForward();
            return tween;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            Vector3 current = worldSpace ? transform.position : transform.localPosition;
            if (!mFromSet)
            {
                from = current;
            }
            if (!mToSet)
            {
                to = current;
            }
            Vector3 value = mFrom * (1f - factor) + mTo * factor;
            if (worldSpace)
            {
                transform.position = value;
            }
            else
            {
                transform.localPosition = value;
            }
        }
    }
}
