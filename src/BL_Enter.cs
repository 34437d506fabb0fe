/*
 * Plays a boss's entry: each position update moves the boss along a keyframed path from the entry
 * config, switches once to the standing animation early on, and, once elapsed time plus reset time
 * reaches the duration, rolls a random number to pick the next logic. For boss id 1004 it also
 * spawns a small-boss prefab once and places the small bosses around an anchor node. OnLogicInit
 * must run before updates, since they read the config it loads.
 */
using UnityEngine;


public class BL_Enter : BossLogic {

    private BL_EnterData mData;
    /// <summary>
    /// Start index of the path segment being interpolated. It is reset to 0 on activation and only
    /// moves forward, because each search starts from it.
    /// </summary>
    private int mCurrentIndex;
    /// <summary>
    /// One-shot flag so the stand animation plays at most once after init.
    /// </summary>
    private  bool mIsTaunt = false;
    /// <summary>
    /// Keeps the small-boss spawn to one attempt per instance.
    /// </summary>
    private bool mBossSmall = false;

    private const string mSmallBoss_PATH = "Prefabs/GameScene/Item/Boss/SmallBoss/boss";

    protected ResGameObject mSmallBoss;

    protected Camera mParentNode;


    public BL_Enter()
    {
        mLogicType = EBossLogicType.Enter;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pBossLogicEnterCfgReader.GetData(mLogicId);

        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
        mIsTaunt = true;
    }

    protected override void OnActive()
    {
        base.OnActive();

        mCurrentIndex = 0;

        PlayRun();

    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        Vector3 targetPos = mBoss.pMovePos;
        //line action
        base.OnUpdatePosition(originalPos, deltaTime);

        mTimePass += deltaTime;

        // A segment matches only when time is strictly between its two keys. With keys 0, 1 and 3
        // at time 2, i is 1 and the factor is (2-1)/(3-1)=0.5. If no segment matches, targetPos
        // keeps the current pMovePos.
        if (mCurrentIndex < mData.enterActionList.Count - 1)
        {
            for (int i = mCurrentIndex; i < mData.enterActionList.Count - 1; i++)
            {
                if (mTimePass > mData.enterActionList[i].timeKey && mTimePass < mData.enterActionList[i + 1].timeKey)
                {
                    mCurrentIndex = i;
                    float lerpFactor = (mTimePass - mData.enterActionList[mCurrentIndex].timeKey) / (mData.enterActionList[mCurrentIndex+1].timeKey - mData.enterActionList[mCurrentIndex].timeKey);

                    targetPos = Vector3.Lerp(mData.enterActionList[mCurrentIndex].localPos, mData.enterActionList[mCurrentIndex+1].localPos, lerpFactor);
                    break;
                }             
            }
        }
        else
        {
            // The index is only ever set below Count - 1, so this branch runs for a
            // single-keyframe path and pins the boss to that keyframe.
            targetPos = mData.enterActionList[mData.enterActionList.Count - 1].localPos;
        }
        
        // Fires the first time the second segment is active within the first two seconds.
        if(mTimePass<=2f&&mCurrentIndex.Equals(1)&&mIsTaunt)
        {
            mIsTaunt=false;
            PlayStand();
        }

        mBoss.pMovePos = targetPos;

        // The next logic is chosen mResetTime before the duration ends. The roll is tested against
        // inclusive ranges, the first match wins, and nothing changes when no range matches.
        if (mTimePass + mResetTime >= mDuration)
        {
            int roll = RandomHelper.GetRandom(RANDOM_RANGE);
            for (int i = 0; i < mData.logicList.Count; i++)
            {
                if (mData.logicList[i].probabilityStart <= roll && mData.logicList[i].probabilityEnd >= roll)
                {
                    mBoss.ActivityLogic((EBossLogicType)mData.logicList[i].logicType, mData.logicList[i].logicId);
                    break;
                }
            }
        }
        /* 创建小怪boss */
        if(mTimePass+mResetTime>=5f&&!mBossSmall && mBoss.mId.Equals(1004))
        {
            // Runs only for boss 1004 once time plus reset time reaches 5. The flag is set before
            // the checks below, so a failed lookup or early return is never retried.
            mBossSmall = true;

            MonsterBoss monsterBoss = GameObject.FindGameObjectWithTag("Item").GetComponent<MonsterBoss>();
            if (monsterBoss!=null)
            {
                Transform anchorNode = monsterBoss.transform.FindChild("114");
                Transform smallBossRoot =  monsterBoss.transform.FindChild("boss");
                if(anchorNode!=null)
                {
                    // If the "boss" node already holds a child, nothing is spawned or
                    // repositioned.
                    if(smallBossRoot.childCount>=1)
                    {
                        return ;
                    }
                    mSmallBoss = ObjectLoader.LoadGameObject(mSmallBoss_PATH, true);
                    if (mSmallBoss != null)
                    {
                        // Zeroes local position, world rotation and local scale so the prefab sits
                        // at the node's origin.
                        mSmallBoss.pGameObject.transform.parent = smallBossRoot.transform;
                        mSmallBoss.pGameObject.transform.localPosition = Vector3.zero;
                        mSmallBoss.pGameObject.transform.eulerAngles = Vector3.zero;
                        mSmallBoss.pGameObject.transform.localScale = Vector3.one;

                    }
                    var smallBosses = GameObject.FindObjectsOfType<MonsterSmallBossBase>();
                    for(var i=0;i<IEnumerableExtension.Count(smallBosses);i++)
                    {
                        // Passes i - 1, so the first small boss found gets -1, the second 0 and
                        // the third 1, each relative to the "114" anchor.
                        smallBosses[i].MoveToRightOrLeftPosition((i-1),anchorNode); 
                    }
                }
            }
        }
        
    }
}
