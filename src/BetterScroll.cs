/*
 * Implements a small vertical scroller. Setting verticalNormalizedPosition clamps the value to
 * 0..1 and shifts the child named Content so the matching part of it shows inside this object's
 * rect. Content is looked up once and then cached. ChacheChildren only records Content's current
 * direct children.
 */
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// The game's vertical scroll view: moves its "Content" child over its own rect.
    /// verticalNormalizedPosition 0 is the bottom of the content, 1 the top.
    /// </summary>
    public class BetterScroll : MonoBehaviour
    {
        private RectTransform m_Content;
        private List<Transform> m_Children = new List<Transform>();
        private float m_VerticalNormalizedPosition = 1f;

        private RectTransform Content
        {
            get
            {
                // The lookup is retried on each access until a Content child exists.
                if (m_Content == null)
                {
                    Transform t = transform.Find("Content");
                    m_Content = t != null ? t.GetComponent<RectTransform>() : null;
                }
                return m_Content;
            }
        }

        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set
            {
                m_VerticalNormalizedPosition = Mathf.Clamp01(value);
                RectTransform content = Content;
                RectTransform view = GetComponent<RectTransform>();
                if (content == null || view == null)
                    return;
                // The hidden height is how far the content overflows the view. With content 1000
                // and view 400 it is 600, and position 0.25 gives y = 0.75 × 600 = 450. Content
                // shorter than the view gives 0, so it never moves.
                float hidden = Mathf.Max(0f, content.rect.height - view.rect.height);
                Vector2 pos = content.anchoredPosition;
                pos.y = (1f - m_VerticalNormalizedPosition) * hidden;
                content.anchoredPosition = pos;
            }
        }

        /// <summary>
        /// Caches the content's children; called after items are added.
        /// </summary>
        public void ChacheChildren()
        {
            m_Children.Clear();
            RectTransform content = Content;
            if (content == null)
                return;
            for (int i = 0; i < content.childCount; i++)
            {
                m_Children.Add(content.GetChild(i));
            }
        }
    }
}
