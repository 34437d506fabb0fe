/*
 * Per-frame movement for monsters attached to obstacles. Each override runs the base update first.
 * Then, while an animation state exists and the attached obstacle is active, it places the
 * obstacle on ground found by a downward raycast and slides it along z by its run speed.
 * DLML_Stand always moves toward negative z, DLML_Move moves toward positive z for id 105, and
 * DLML_RunAway inherits DLML_Move unchanged.
 */
using System;
using UnityEngine;

//逃兵小怪墙上逻辑(白色的大刀片)
public class DLML_Stand : DLMonsterLogic
{
    protected override void UpdateAction(float deltaTime, float dis, Vector3 disVec)
    {
        base.UpdateAction(deltaTime, dis, disVec);
        if (null != mAnimationState)
        {
            if (mAttachObstacle.pIsActive == true)
            {
                Vector3 pos = mAttachObstacle.transform.position;
                RaycastHit hitInfo ;
                // Casts straight down from the offset position and checks layer 13 only; a hit at
                // y 2 puts the obstacle at 2.45.
                if (Physics.Raycast(mAttachObstacle.transform.position + mRayCastOffset, Vector3.down, out hitInfo, float.MaxValue, 1 << 13))
                {
                    pos.y = hitInfo.point.y + 0.45f;
                }
                else
                {
                    // With no hit, the obstacle climbs 10 units per second, so it rises 0.2 when
                    // deltaTime is 0.02.
                    pos.y += 10f * deltaTime;
                }
                pos.z -= mAttachObstacle.mRunSpeed * deltaTime;
                mAttachObstacle.transform.position = pos;
            }
        }
    }
}

//逃兵小怪墙上逻辑 （兵头）
public abstract class DLML_Move : DLMonsterLogic
{
    protected override void UpdateAction(float deltaTime, float dis, Vector3 disVec)
    {
        base.UpdateAction(deltaTime, dis, disVec);
        if (null != mAnimationState)
        {
            if (mAttachObstacle.pIsActive == true)
            {
                Vector3 pos = mAttachObstacle.transform.position;
                RaycastHit hitInfo;
                if (Physics.Raycast(mAttachObstacle.transform.position + mRayCastOffset, Vector3.down, out hitInfo, float.MaxValue, 1 << 13))
                {
                    pos.y = hitInfo.point.y + 0.45f;
                }
                else
                {
                    pos.y += 10f * deltaTime;
                }

                if (mAttachObstacle.mId.Equals(105))
                {
                    pos.z += mAttachObstacle.mRunSpeed * deltaTime;
                }
                else
                {
                    pos.z -= mAttachObstacle.mRunSpeed * deltaTime;
                }
                mAttachObstacle.transform.position = pos;
            }
        }
    }
}

public class DLML_RunAway : DLML_Move
{

}
