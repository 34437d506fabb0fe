/*
 * After the base recycle, a monster whose id is 106 destroys its child EffectItem object and
 * re-enables a disabled child SkinnedMeshRenderer.
 */
using UnityEngine;



public class StandMonster : MonsterBase
{
    #region 对象回收

    /// <summary>
    /// 怪物回收
    /// </summary>
    protected override void OnRecycle()
    {
        base.OnRecycle();
        if (mId.Equals(106))
        {
            EffectItem effectItem = GetComponentInChildren<EffectItem>();
            if (effectItem != null)
            {
                Object.Destroy(effectItem.gameObject);
            }

            // Each GetComponentInChildren call returns the first match, so only one renderer is
            // affected.
            if (GetComponentInChildren<SkinnedMeshRenderer>() != null && !GetComponentInChildren<SkinnedMeshRenderer>().enabled)
            {
                GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
            }
        }
    }

    #endregion
}
