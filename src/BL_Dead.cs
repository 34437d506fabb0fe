/*
 * Boss death logic. OnLogicInit loads the dead config for mLogicId and caches the running role;
 * OnActive counts the kill and shows the victory result, then plays the death animation. The
 * victory result is a UI panel after half a second in normal game mode, or a win prop in the world
 * otherwise. Each position update advances mTimePass, and once mDuration has passed it starts a
 * single coroutine on the attached obstacle that recycles it after the configured recycleTime.
 */
using UnityEngine;
using System.Collections;

public class BL_Dead : BossLogic
{
    //---caches
    protected BL_DeadData mData;

    protected bool mPlayDeadEffect = false;

    protected bool mDeadEffect = false;

    private const string WIN_PATH = "Prefabs/UI/Win/WinProp";

    protected ResGameObject mWin = null;

    protected Camera mParentNode = null;

    protected Role role;

    public BL_Dead()
    {
        mLogicType = EBossLogicType.Dead;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();
        mData = CfgCollectorManager.Instance.pBossLogicDeadCfgReader.GetData(mLogicId);
        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;

        mParentNode = CameraManager.Instance.pMainCamera.pCamera;
        // Cached here and read in OnActive, so OnLogicInit must run before activation.
        role = RoleService.Instance.GetRunningRole();
    }

    protected override void OnActive()
    {
        base.OnActive();
        GameData.Instance.KillBossNum++;
        if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
        {
            DelayTask.Wait(0.5f, () =>
            {
                var page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDVictoryPanel>();
                if (null != page)
                {
                    page.Show();

                    // Freezes the running role's animation while the victory panel is shown.
                    RoleService.Instance.GetRunningRole().transform.GetComponent<Animator>().speed = 0;

                    GameData.Instance.WinStop = true;
                }
            });
        }
        else
        {
            mWin = ObjectLoader.LoadGameObject(WIN_PATH, true);
            
            if (mWin != null)
            {
                // Puts the win prop one unit above and 50 units along z from the role's position,
                // e.g. role at (0, 0, 100) gives (0, 1, 150).
                mWin.pGameObject.transform.localPosition = new Vector3(0, role.transform.position.y + 1, role.transform.position.z + 50);
                mWin.pGameObject.transform.localRotation = Quaternion.identity;
                mWin.pGameObject.transform.localScale = Vector3.one;

            }
        }

        mIsDead = true;
        mDeadEffect = false;

        PlayDead();
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        base.OnUpdatePosition(originalPos, deltaTime);

        if (!mDeadEffect)
        {
            mDeadEffect = true;
        }

        mTimePass += deltaTime;

        if (mTimePass >= mDuration &&
            !mPlayDeadEffect)
        {
            // mPlayDeadEffect is set even when there is no obstacle, so recycling is tried at most
            // once per activation.
            if (null != mAttachObstacle)
            {
                mAttachObstacle.StartCoroutine(Recycle());
            }

            mPlayDeadEffect = true;
        }
    }

    protected override IEnumerator Recycle()
    {
        yield return new WaitForSeconds(mData.recycleTime);
        if (null != mAttachObstacle)
        {
            mAttachObstacle.Recycle(true);
        }
    }
}
