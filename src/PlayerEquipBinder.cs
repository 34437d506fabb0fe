/*
 * Holds the mount transforms on a displayed character. ClearWeaponTransforn destroys the first
 * child of each weapon mount. Start hides the YuanBaoItem object and shows it again four seconds
 * later, playing effect 10013 on it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerEquipBinder : MonoBehaviour
{
    private string equipTransformPath;                 //武器挂点
    public Transform firstEquipTransform;              //武器
    public Transform secondEquipTransform;             //喇叭（未使用）
    public Transform YuanBaoItem;                      //元宝

    //将武器挂点下的所有武器Prefab删除
    public void ClearWeaponTransforn()
    {
        if (firstEquipTransform != null)
        {
            // An empty first mount returns from the whole method, so the second mount is then left
            // as it is.
            if (firstEquipTransform.childCount <= 0)
                return;
            Transform child = firstEquipTransform.GetChild(0);
            if (child != null)
                GameObject.Destroy(child.gameObject);
        }
        if (secondEquipTransform != null)
        {
            if (secondEquipTransform.childCount <= 0)
                return;
            Transform child = secondEquipTransform.GetChild(0);
            if (child != null)
                GameObject.Destroy(child.gameObject);
        }
    }

    private void Start()
    {
        //关闭元宝
        if (YuanBaoItem != null)
        {
            YuanBaoItem.gameObject.SetActive(false);
            YuanBaoShow();
        }
    }

    //刷新元宝
    private void YuanBaoShow()
    {
        DelayTask.Wait(4f, () =>
        {
            if (YuanBaoItem != null)
            {
                YuanBaoItem.gameObject.SetActive(true);
                MonoSingleton<EffectManager>.Instance.PlayEffect(YuanBaoItem, "10013", false, true, true);
            }
        });
    }
}
