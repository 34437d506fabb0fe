/*
 * Moves an active trap each frame and decides what happens when the running role reaches it.
 * Gravity first adjusts the height, movement then advances along z, and only Apply writes the
 * result to the transform. OnGetItem either sends the trap flying while a skill is active, awards
 * a perfect pass when the vertical gap clears it, defers to the base class under dash or shield,
 * or kills the role and recycles the trap.
 */
using UnityEngine;

public abstract class OrganTrapBase : DynamicTrapObstacle
{
    [SerializeField]
    public bool mUseGravity;
    /// <summary>
    /// Casting from 5 units above the trap lets the ray reach ground the trap already sits on.
    /// </summary>
    protected Vector3 mRayCastOffset = new Vector3(0f, 5f, 0f);
    [SerializeField]
    public float mRadius = 0.45f;

    protected override void MovingObstacle(float deltaTime)
    {
        if (mIsActive)
        {
            // Overrides return positions rather than moving the object, so the order gravity,
            // move, Apply must hold.
            var p = Process_Gravity(transform.position, deltaTime);
            p = Process_Move(p, deltaTime);
            Apply(p);
        }
    }

    protected virtual Vector3 Process_Gravity(Vector3 currentPos, float deltaTime)
    {
        if (mUseGravity)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position + mRayCastOffset, Vector3.down,
                out hit, float.MaxValue,
                8192))
            {
                // Snaps to the ground plus radius, e.g. hit at y 2 gives y 2.45.
                currentPos.y = hit.point.y + mRadius;
            }
            else
            {
                // No ground under layer mask 8192: fall 10 units per second, e.g. 0.5 at deltaTime
                // 0.05.
                currentPos.y -= 10f * deltaTime;
            }
        }

        return currentPos;
    }

    protected virtual Vector3 Process_Move(Vector3 currentPos, float deltaTime)
    {
        currentPos.z += mMoveSpeed * deltaTime;
        return currentPos;
    }

    protected void Apply(Vector3 currentPos)
    {
        transform.position = currentPos;
    }

    protected override void OnGetItem(Vector3 deltaDis)
    {
        var role = RoleService.Instance.GetRunningRole();
        if (null == role)
            return;

        if (!mIsActive)
            return;

        // While the skill is set the trap never hurts; within 40 units on z it flies away and
        // deactivates.
        if (role.Skill)
        {
            if (Misc.Abs(deltaDis.z) <= 40.0f)
            {
                FlyAway();
                mIsActive = false;
            }
            return;
        }

        if (!CalculateCollisionDistance(deltaDis))
            return;

        mIsPerfect = true;
        var isHit = true;
        var gapY = Misc.Abs(deltaDis.y);
        // For UpSide with radius 0.45 and ZDepthCollisionDis.y 2, a gap of 1 scores perfect, 2.2
        // still hits, and 2.5 clears.
        switch (mRoadPassSide)
        {
            case ERoadPass.UpSide:
                if (gapY > mRadius && gapY < ZDepthCollisionDis.y)
                {
                    GetPrefectScore();
                    isHit = false;
                }
                else if (gapY >= (ZDepthCollisionDis.y + mRadius))
                {
                    isHit = false;
                }
                break;
            case ERoadPass.UpAndDownSide:
                // Because && binds tighter than ||, either the UpSide window or a Down anim state
                // with any gap below ZDepthCollisionDis.y passes.
                if (gapY > mRadius && gapY < ZDepthCollisionDis.y ||
                    (role.pCurAnimState == EnumDataDef.AnimState.Down && gapY < ZDepthCollisionDis.y))
                {
                    GetPrefectScore();
                    isHit = false;
                }
                break;
            // NoPass keeps isHit true, so it always counts as a hit.
            case ERoadPass.NoPass:
                break;
            case ERoadPass.DownSide:
                if (role.pCurAnimState == EnumDataDef.AnimState.Down && gapY < ZDepthCollisionDis.y)
                {
                    GetPrefectScore();
                    isHit = false;
                }
                break;
        }

        if (!isHit)
            return;
        // Dash time or a shield lets the base class handle the hit instead of a death.
        if (GameData.Instance.DashTime > 0 || GameData.Instance.IsShield)
        {
            base.OnGetItem(deltaDis);
        }
        else
        {
            // The dead mode depends on mId; other ids skip TouchObstacle but still recycle and
            // deactivate.
            if (mId == 21000)
            {
                RoleService.Instance.GetRunningRole().AnimController.TouchObstacle(true,
                    EnumDataDef.TDDeadMode.fireKill, 1);
            }
            else if (mId == 20204)
            {
                RoleService.Instance.GetRunningRole().AnimController.TouchObstacle(true,
                    EnumDataDef.TDDeadMode.dartsKill, 1);
            }
            else if (mId == 21001)
            {
                RoleService.Instance.GetRunningRole().AnimController.TouchObstacle(true,
                    EnumDataDef.TDDeadMode.stoneKill, 1);
            }

            Recycle(true);
            mIsActive = false;
        }
    }
}
