/*
 * Drives a monster that runs forward, hops over things ahead of it and drops one group of items.
 * OnLogicInit creates a drop timer and resets the jump and run state. UpdateAction advances that
 * timer only while the monster is in Run state. Each frame UpdateAction moves the monster along
 * +z, snaps it to ground found by a short downward raycast, and starts a jump when a monster or
 * obstacle in the current section is close ahead in the same lane. After five seconds of running
 * it plays "Fear" once and stops moving.
 */
using UnityEngine;

public class DLML_DropObstacle : DLML_Move
{

    /// <summary>
    /// Drop timer created in OnLogicInit with ResetTimer as its callback; ResetAttackItemTimer may
    /// destroy it and set this to null, which the null check at the end of UpdateAction relies on.
    /// </summary>
    private Timer mTimer = null;
    /// <summary>
    /// True until the first timer firing spawns a drop; both timer callbacks test it so that one
    /// init spawns only one group.
    /// </summary>
    private bool mDropPending = true;

    /// <summary>
    /// Applied as a fixed vertical speed in units per second, both rising and falling, not as an
    /// acceleration.
    /// </summary>
    private float gravity = 10.0f;//重力加速度
    /// <summary>
    /// Remaining vertical travel for the current jump, starting at 3. A landing snap is allowed
    /// only once this reaches 0 or no jump is active.
    /// </summary>
    private float moveDeltaY = 0;//跳跃总距离
    private bool isJump = false;//是否跳跃
    /// <summary>
    /// Absolute y the rise stops at, fixed at init as the starting y plus 3, not recomputed per
    /// jump.
    /// </summary>
    private float jumpHeight = 0;//目标高度
    private bool isDrop = false;

    /// <summary>
    /// Seconds accumulated while the attached obstacle is active; the 5-second limit in
    /// UpdateAction reads it.
    /// </summary>
    private float run_time = 0;//奔跑时间
    private bool isMove = true;//是否移动

    private Vector3 targetPos;


    protected override void OnLogicInit()
    {
        base.OnLogicInit();
        mDropPending = true;
        // The interval comes from the attached monster's mDropItemInterval, default 3.
        mTimer = Timer.CreateTimer(mAttachObstacle.mDropItemInterval, ResetTimer, null);
        jumpHeight = mAttachObstacle.transform.position.y + 3;//跳跃高度
        // Matches the 3-unit rise above, so at speed 10 a jump spends its budget after 0.3 s of
        // jumping (15 frames at 0.02 s).
        moveDeltaY = 3;
        isJump = false;
        isDrop = false;
        run_time = 0;
        isMove = true;
    }

    /// <summary>
    /// mDropPending is cleared after the first firing, so only one group drops per init. The restarted
    /// timer fires again later but does nothing.
    /// </summary>
    void ResetTimer(ParamTable pt)
    {
        if (mDropPending && mCurrentState != EMonsterState.Dead)
        {
            // Stand followed by PlayRun puts the monster back into its run animation at the moment
            // of the drop.
            mCurrentState = EMonsterState.Stand;
            PlayRun();
            mTimer.Reset();
            mTimer.Start();
            mDropPending = false;


            // The spawned transform is configured below before Init runs and is only then moved
            // onto the monster.
            Transform t = SpawnManager.Instance.SpawnItem("", 65, 5);
            if (null != t)
            {
                SpawnerBase drop = t.GetComponent<SpawnerBase>();
                if (null == drop)
                {
                    return;
                }
                drop.mSpawnId = 71;
                drop.mAlignMode = ItemSpawnerHelper.AlignMode.Linear;
                // Only these two modes get a parent section; in any other mode the drop is
                // initialised with no parent set here.
                if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
                {
                    drop.SetParentSection(CreateSectionManager.Instance.pCurrentSection.pSection);
                }
                else if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame)
                {
                    drop.SetParentSection(CreateEndlessSectionManager.Instance.pCurrentSection.pSection);
                }
                drop.Init();
                // Position, rotation and scale are set after Init, so the drop appears exactly at
                // the monster's position.
                t.position = mAttachObstacle.transform.position;
                t.rotation = Quaternion.identity;
                t.localScale = Vector3.one;

                // Registration lets MonsterManager track the dropped item alongside the monsters.
                MonsterManager.Instance.RegisterItem(drop);
            }
        }
    }

    /// <summary>
    /// Alternative callback that picks a random layout and, when no drop is pending, destroys the
    /// timer instead of restarting it.
    /// </summary>
    void ResetAttackItemTimer(ParamTable pt)
    {
        if (mDropPending)
        {
            mCurrentState = EMonsterState.Stand;

            mTimer.Reset();
            mTimer.Start();
            mDropPending = false;

            Transform t = SpawnManager.Instance.SpawnItem("", 65, 5);
            if (null != t)
            {
                SpawnerBase drop = t.GetComponent<SpawnerBase>();
                if (null == drop)
                {
                    return;
                }
                // The int overload of Random.Range excludes its upper bound, so type is 1 to 5 and
                // every case below is reachable.
                int type = UnityEngine.Random.Range(1, 6);
                switch (type)
                {
                    case 1:
                        drop.mAlignMode = ItemSpawnerHelper.AlignMode.Linear;
                        break;
                    case 2:
                        drop.mAlignMode = ItemSpawnerHelper.AlignMode.HalfCircle;
                        break;
                    case 3:
                        drop.mAlignMode = ItemSpawnerHelper.AlignMode.LeftFirst;
                        break;
                    case 4:
                        drop.mAlignMode = ItemSpawnerHelper.AlignMode.RightFirst;
                        break;
                    case 5:
                        drop.mAlignMode = ItemSpawnerHelper.AlignMode.Spiral;
                        break;
                }
                drop.mSpawnId = 78;
                drop.Init();
                // Uses y = 0 rather than the monster's height, placing the group at ground level
                // under the monster.
                t.position = new Vector3(mAttachObstacle.transform.position.x, 0, mAttachObstacle.transform.position.z);
                t.rotation = Quaternion.identity;
                t.localScale = Vector3.one;

                MonsterManager.Instance.RegisterItem(drop);
            }
        }
        else
        {
            // Nulling the field stops UpdateAction from ticking the destroyed timer.
            mTimer.Destroy();
            mTimer = null;
        }
    }
    protected override void UpdateAction(float deltaTime, float dis, Vector3 disVec)
    {
        // Once the base distance check passes, the animation follows the behaviour; isMove keeps a
        // stopped monster from being switched back to running.
        if (UpdateDistance(dis, mAttachObstacle.mPlayActionDistance))
        {
            switch (mAttachObstacle.mBehaviour)
            {
                case EMonsterBehaviour.RunAway:
                case EMonsterBehaviour.DropObstacle:
                    if (mCurrentState != EMonsterState.Run && isMove)
                    {
                        PlayRun();
                    }
                    break;
                case EMonsterBehaviour.Stand:
                    if (mCurrentState != EMonsterState.Taunt)
                    {
                        PlayTaunt();
                    }
                    break;
            }
        }
        // Movement is applied only when an animation state exists and the attached obstacle is
        // active.
        if (null != mAnimationState)
        {
            if (mAttachObstacle.pIsActive)
            {

                run_time += deltaTime;


                // Local copy of the current position; every adjustment below is made on it and
                // written back in one assignment at the end.
                Vector3 targetPos = mAttachObstacle.transform.position;

                if (isJump)
                {

                    // Rises until y passes jumpHeight; isDrop then latches so the monster keeps
                    // falling even after it drops below jumpHeight again.
                    if (targetPos.y <= jumpHeight && !isDrop)
                    {
                        targetPos.y += gravity * deltaTime;
                    }
                    else
                    {
                        targetPos.y -= gravity * deltaTime;
                        isDrop = true;
                    }
                    // Counts down on both the rise and the fall, so the landing snap waits until
                    // the full 3 units have been travelled.
                    moveDeltaY -= gravity * deltaTime;
                }
                //射线检测 物体  
                RaycastHit hit;

                // Casts 0.75 units down against layer 13 only (mask 1 << 13); jumps can start and
                // end only when this ray hits.
                if (Physics.Raycast(mAttachObstacle.transform.position, Vector3.down, out hit, 0.75f, 1 << 13))
                {
                    // While a jump is still spending its budget, touching ground does not end it;
                    // otherwise y snaps to 0.45 above the hit point and the jump state resets.
                    if (moveDeltaY <= 0 || !isJump)
                    {
                        targetPos.y = hit.point.y + 0.45f;
                        isJump = false;
                        isDrop = false;
                        moveDeltaY = 3;

                    }

                    // Scans the current section's item list; any mode other than NormalGame uses
                    // the endless section manager in the else branch.
                    if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
                    {
                        for (int i = 0; i < CreateSectionManager.Instance.pCurrentSection.pSection.pItemList.Count; i++)
                        {
                            if (CreateSectionManager.Instance.pCurrentSection.pSection.pItemList[i].pItemType == EItemType.Monster
                                || CreateSectionManager.Instance.pCurrentSection.pSection.pItemList[i].pItemType == EItemType.Obstacle)
                            {
                                // Squared distance 20 is about 4.47 units. The strict z comparison
                                // also excludes the monster itself from its own list.
                                if ((CreateSectionManager.Instance.pCurrentSection.pSection.pItemList[i].transform.position - mAttachObstacle.transform.position).sqrMagnitude <= 20)
                                {
                                    //物体z大于我
                                    if (CreateSectionManager.Instance.pCurrentSection.pSection.pItemList[i].transform.position.z > mAttachObstacle.transform.position.z)
                                    {
                                        //x差距 小于0.5
                                        if (Mathf.Abs(CreateSectionManager.Instance.pCurrentSection.pSection.pItemList[i].transform.position.x - mAttachObstacle.transform.position.x) <= 0.5)
                                        {
                                            // Set for any qualifying item; the rise starts on the
                                            // next frame through the isJump branch above.
                                            isJump = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same lane test as the normal-mode loop, run against the endless
                        // section's items.
                        for (int i = 0; i < CreateEndlessSectionManager.Instance.pCurrentSection.pSection.pItemList.Count; i++)
                        {
                            if (CreateEndlessSectionManager.Instance.pCurrentSection.pSection.pItemList[i].pItemType == EItemType.Monster
                                || CreateEndlessSectionManager.Instance.pCurrentSection.pSection.pItemList[i].pItemType == EItemType.Obstacle)
                            {
                                if ((CreateEndlessSectionManager.Instance.pCurrentSection.pSection.pItemList[i].transform.position - mAttachObstacle.transform.position).sqrMagnitude <= 20)
                                {
                                    //物体z大于我
                                    if (CreateEndlessSectionManager.Instance.pCurrentSection.pSection.pItemList[i].transform.position.z > mAttachObstacle.transform.position.z)
                                    {
                                        //x差距 小于0.5
                                        if (Mathf.Abs(CreateEndlessSectionManager.Instance.pCurrentSection.pSection.pItemList[i].transform.position.x - mAttachObstacle.transform.position.x) <= 0.5)
                                        {
                                            isJump = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // For the first 5 seconds of active time the monster moves forward at mRunSpeed;
                // after that z stays fixed.
                if (run_time <= 5)
                {
                    targetPos.z += mAttachObstacle.mRunSpeed * deltaTime;
                }
                else
                {

                    // isMove guards this so "Fear" is queued only once; clearing it also stops the
                    // PlayRun requests above.
                    if (isMove)
                    {
                        mAnimation.PlayQueued("Fear", QueueMode.PlayNow);
                        isMove = false;

                    }
                }
                mAttachObstacle.transform.position = targetPos;
            }


        }

        // Because the timer advances only in Run state, the drop interval counts running time, not
        // wall time.
        if (mTimer != null && mCurrentState == EMonsterState.Run)
        {
            mTimer.Update(deltaTime);
        }
    }

}
