using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Plays every tween on tweenTarget (this object when unset), and on its children with
    /// includeChildren, from the beginning in the direction asked.
    /// </summary>
    public class PlayTween : MonoBehaviour
    {
        public GameObject tweenTarget;
        public bool includeChildren = false;

        public void Play(bool forward)
        {
            GameObject target = (tweenTarget != null) ? tweenTarget : gameObject;
            UITweenerBase[] tweens = includeChildren
                ? target.GetComponentsInChildren<UITweenerBase>(true)
                : target.GetComponents<UITweenerBase>();
            for (int i = 0; i < tweens.Length; i++)
            {
                tweens[i].enabled = true;
                tweens[i].Play(forward);
                tweens[i].ResetToBeginning();
            }
        }
    }
}
