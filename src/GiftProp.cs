/*
 * Prop of the Gift item type; collecting it runs only the base behaviour.
 */
using UnityEngine;

public class GiftProp : PropsBase
{

    public GiftProp()
    {
        base.mItemType = EItemType.Gift;
    }
    protected override void OnGetItem(float sqrtDis)
    {
        base.OnGetItem(sqrtDis);
    }

}
