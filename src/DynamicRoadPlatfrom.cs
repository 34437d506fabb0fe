/*
 * Runs a road block whose animation and particles start once, when the role comes within
 * mDetectDis along z, and which can end the run when something on layer 12 enters its trigger.
 * OnInit stops and resets the effects and clears mPlayAnim, so each activation can play them only
 * once. NotifyOnTriggerEnter clears mIsActive after a hit, which stops all later OnGetItem
 * handling.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 动态车轮平台
/// </summary>
public class DynamicRoadPlatfrom : RoadBlock
{

    /// <summary>
    /// 检测距离
    /// </summary>
    [SerializeField]
    public float mDetectDis = 50f;

    /// <summary>
    /// 动画组件
    /// </summary>
    [SerializeField]
    private Animation mAnimation;

    /// <summary>
    /// 播放动画
    /// </summary>
    private bool mPlayAnim = false;

    /// <summary>
    /// 粒子列表
    /// </summary>
    [SerializeField]
    private List<ParticleSystem> particleList = new List<ParticleSystem>();



    #region 运行逻辑

    /// <summary>
    /// 开始运作
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        if (mAnimation != null)
        {
            // Rewind comes before Stop so the clip goes back to its first frame instead of holding
            // its last pose.
            mAnimation.Rewind();
            mAnimation.Stop();
        }
    

        for (int i = 0; i < particleList.Count; ++i)
        {
            particleList[i].Stop();
        }
        // Clearing the flag lets the effects play again on the next activation.
        mPlayAnim = false;
    }



    /// <summary>
    /// 处理吃道具
    /// </summary>
    protected override void OnGetItem(Vector3 deltaDis)
    {
        if (mIsActive)
        {
            // Only the z gap counts: with mDetectDis 50, a deltaDis.z of -30 starts the effects,
            // but 60 does not. The mPlayAnim check keeps later calls from restarting them.
            if( Misc.Abs(deltaDis.z) < mDetectDis && !mPlayAnim )
            {
                if( null != mAnimation )
                {
                    mAnimation.Play();
                }
                for (int i = 0; i < particleList.Count; ++i)
                {
                    particleList[i].Play();
                }
                mPlayAnim = true;
            }
            // The base item handling runs only when isCanBeAttack is set; the effects above play
            // either way.
            if( isCanBeAttack )
            {
                base.OnGetItem(deltaDis);
            }
        }
    }


    /// <summary>
    /// 子类通知碰撞进入
    /// </summary>
    protected override void NotifyOnTriggerEnter(GameObject thisGameObject, Collider other)
    {
        base.NotifyOnTriggerEnter(thisGameObject, other);

        //受击逻辑
        if (other.gameObject.layer == 12)
        {
            //无敌逻辑
            if (GameData.Instance.IsShield || GameData.Instance.DashTime > 0)
            {
                // A shield or any remaining dash time skips the hit completely, and mIsActive
                // stays true.
                return;
            }

            // A DownSide block lets the role pass only in the Down state, and a NoSide block only
            // in the Jump state. Other pass sides never cause a hit here.
            if ((mRoadPassSide == ERoadPass.DownSide &&
             RoleService.Instance.GetRunningRole().pCurAnimState != EnumDataDef.AnimState.Down) ||
             (mRoadPassSide == ERoadPass.NoSide &&
             RoleService.Instance.GetRunningRole().pCurAnimState != EnumDataDef.AnimState.Jump)
                )
            {
                RoleService.Instance.GetRunningRole().AnimController.TouchObstacle(true, EnumDataDef.TDDeadMode.normal, 1);
                // Deactivating stops OnGetItem from doing anything more, so the block cannot hit
                // twice.
                mIsActive = false;
            }
        }
    }

    #endregion
}
