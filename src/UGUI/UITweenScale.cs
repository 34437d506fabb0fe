using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Tweens transform.localScale from from to to. A value never set is the scale the object had
    /// when the tween first ran.
    /// </summary>
    public class UITweenScale : UITweenerBase
    {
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

        protected override void OnUpdate(float factor, bool isFinished)
        {
            Vector3 current = transform.localScale;
            if (!mFromSet)
            {
                from = current;
            }
            if (!mToSet)
            {
                to = current;
            }
            transform.localScale = mFrom * (1f - factor) + mTo * factor;
        }
    }
}
