/*
 * Boss logic for being hit: activation plays the hurt animation, and each position update only
 * advances mTimePass; it reads no config of its own, and SetInit lets callers run OnLogicInit
 * directly.
 */
using UnityEngine;

public class BL_BeAttack : BossLogic
{
    //---cache
    public BL_BeAttackData mData;

    public int mCurrentIndex;

    Role role;

    public BL_BeAttack()
    {
        mLogicType = EBossLogicType.BeAttack;
    }

    protected override void OnActive()
    {
        base.OnActive();
        PlayHurt();
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();
    }

    public void SetInit()
    {
        OnLogicInit();
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        base.OnUpdatePosition(originalPos, deltaTime);

        mTimePass += deltaTime;

    }

}
