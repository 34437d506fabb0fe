/*
 * Pickup that, once collected, records its battle space id and switches to a game state chosen by
 * the current game mode.
 */
using UnityEngine;

public class BattleSpaceProp : PropsBase
{
    [SerializeField]
    public int BattleSpaceId;

    //构造方法
    public BattleSpaceProp()
    {
        //设置道具类型
        base.mItemType = EItemType.BattleSpace;
    }

    protected override void OnGetItem(float sqrtDis)
    {
        // mInit and mTrigger make this run only once per initialised prop.
        if (mInit && !mTrigger)
        {
            CreateLotterySpaceManager.Instance.pLevelID = BattleSpaceId;
            switch (GameStateManager.Instance.pCurrentGS.pGameMode)
            {
                case EGameMode.NormalGame:

                    // The reset point sits one unit above the prop and is set before switching
                    // state.
                    CreateSectionManager.Instance.pBattleSpaceResetPoint = transform.position + Vector3.up;
                    GameStateManager.Instance.SwitchGS(new GSG2L());
                    break;
                case EGameMode.EndlessGame:

                    CreateEndlessSectionManager.Instance.pBattleSpaceResetPoint = transform.position + Vector3.up;
                    GameStateManager.Instance.SwitchGS(new GSE2B());
                    break;
            }
            // Modes other than these two switch no state but still mark and recycle the prop.
            mTrigger = true;
            Recycle(true);
        }
    }
}
