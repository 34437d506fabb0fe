/*
 * Abstract base for traps that stay still until the running role is within mTriggerDistance along
 * z, then slide toward negative z at mMoveSpeed on every update. mStartMove is set once and
 * cleared only by OnInit. Subclasses can override MovingObstacle to change how they move.
 */
using UnityEngine;

//动态陷阱类,挂在有动画的障碍物上
public abstract class DynamicTrapObstacle : TrapStabObsBase
{


    /// <summary>
    /// 判断触发障碍物可以移动的距离
    /// </summary>
    [SerializeField]
    public float mTriggerDistance = 50f;

    /// <summary>
    /// 障碍物移动速度
    /// </summary>
    [SerializeField]
    public float mMoveSpeed;

    /// <summary>
    /// 开始运动
    /// </summary>
    [HideInInspector]
    protected bool mStartMove = false;

    override protected void OnInit()
    {
        base.OnInit();
        mStartMove = false;
    }

    override protected void OnItemUpdate(float deltaTime)
    {
        base.OnItemUpdate(deltaTime);
        if (!mStartMove)
        {
            CheckObstacleMove(deltaTime);
        }
        else
        {
            MovingObstacle(deltaTime);
        }
    }

    protected void CheckObstacleMove( float deltaTime )
    {
        Role mainRole = RoleService.Instance.GetRunningRole();
        if (null == mainRole)
        {
            return;
        }
        // Example: a trap at z 200 and a role at z 160 are 40 apart, and 40 ≤ 50 starts the
        // motion.
        if (Misc.Abs((this.transform.position - mainRole.GetPos()).z) <= mTriggerDistance)
        {
            mStartMove = true;
        }
    }

    /// <summary>
    /// 障碍物持续运动方法
    /// </summary>
    /// <param name="deltaTime"></param>
    protected virtual void MovingObstacle(float deltaTime)
    {
        Vector3 curPos = this.transform.position;
        // Example: with speed 10 and deltaTime 0.02, the trap moves 0.2 units in one frame.
        curPos.z -= mMoveSpeed * deltaTime;
        this.transform.position = curPos;
    }
}
