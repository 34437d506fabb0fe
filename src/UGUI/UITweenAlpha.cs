using UnityEngine;
using UnityEngine.UI;

namespace UGUI
{
    /// <summary>
    /// Tweens the alpha of the object's CanvasGroup, or else of its Graphic (Image, Text), from from
    /// to to.
    /// </summary>
    public class UITweenAlpha : UITweenerBase
    {
        public float from = 1f;
        public float to = 1f;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            float alpha = from * (1f - factor) + to * factor;
            CanvasGroup group = GetComponent<CanvasGroup>();
            if (group != null)
            {
                group.alpha = alpha;
                return;
            }
            Graphic graphic = GetComponent<Graphic>();
            if (graphic != null)
            {
                Color color = graphic.color;
                color.a = alpha;
                graphic.color = color;
            }
        }
    }
}
