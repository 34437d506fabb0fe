/*
 * Static obstacle that decides, on each contact check, whether the running role passes, passes
 * with a perfect, or is hit. An active skill clears it within 40 units on z. Otherwise the role's
 * y offset is matched against the obstacle's pass side, and a hit without dash or shield ends with
 * TouchObstacle in normal dead mode.
 */
using UnityEngine;

public class RoadBlock : StaticTrapObstacle
{
    protected override void OnGetPrefectScore()
    {
        base.OnGetPrefectScore();
        // The perfect panel is shown after the base class handles the perfect score.
        TDPerfectUIPanel infoScreen = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDPerfectUIPanel>(null, null);
        if (null != infoScreen)
        {
            infoScreen.Show();
            infoScreen.PlayAnimation();
        }
    }

    protected override void OnGetItem(Vector3 deltaDis)
    {
        Role role = RoleService.Instance.GetRunningRole();
        if (null == role)
        {
            return;
        }
        if (mIsActive)
        {
            if (role.Skill)
            {
                // While the skill is active, any road block within 40 units on z in either
                // direction is knocked away with no lane check.
                if (Misc.Abs(deltaDis.z) <= 40)
                {
                    FlyAway();
                    mIsActive = false;
                }
            }
            else if (CalculateCollisionDistance(deltaDis))
            {
                // Set as soon as a collision is in range, before the pass side is checked.
                mIsPerfect = true;

                bool hit = true;
                float dyDis = Misc.Abs(deltaDis.y);
                // The y offset is tested against ZDepthCollisionDis.y. For example, with a
                // threshold of 3, UpSide gives a perfect at dy 2, a plain pass at dy 3.5 and a hit
                // at dy 0.5.
                switch (mRoadPassSide)
                {
                    case ERoadPass.UpSide:
                        if (dyDis > 1 && dyDis < ZDepthCollisionDis.y)
                        {
                            // 完美
                            if (DataCenter.Instance.PlayerData.TDGuideStep > 1)
                            {
                                GetPrefectScore();
                            }
                            hit = false;
                        }
                        else if (dyDis >= ZDepthCollisionDis.y)
                        {
                            hit = false;
                        }

                        break;
                    case ERoadPass.UpAndDownSide:
                        // Perfect either by being in the jump band or by sliding below the
                        // threshold; a larger y offset still counts as a hit here.
                        if ((dyDis > 1 && dyDis < ZDepthCollisionDis.y)
                          || (role.pCurAnimState == EnumDataDef.AnimState.Down && dyDis < ZDepthCollisionDis.y))
                        {
                            // 完美
                            if (DataCenter.Instance.PlayerData.TDGuideStep > 1)
                            {
                                GetPrefectScore();
                            }
                            hit = false;
                        }
                        break;
                    // NoPass keeps hit true, so every collision in range hits.
                    case ERoadPass.NoPass:
                        break;
                    case ERoadPass.DownSide:
                        // Only a slide below the threshold passes; jumping over counts as a hit.
                        if (role.pCurAnimState == EnumDataDef.AnimState.Down && dyDis < ZDepthCollisionDis.y)
                        {
                            // 完美
                            if (DataCenter.Instance.PlayerData.TDGuideStep > 1)
                            {
                                GetPrefectScore();
                            }
                            hit = false;
                        }
                        break;
                }

                if (hit)
                {
                    // Dash or shield hands the contact to the base class, and mIsActive is not
                    // cleared here.
                    if (GameData.Instance.DashTime > 0 || GameData.Instance.IsShield)
                    {
                        base.OnGetItem(deltaDis);
                    }
                    else
                    {
                        // Without protection the role is hit in normal dead mode, and deactivation
                        // stops the same block hitting again.
                        RoleService.Instance.GetRunningRole().AnimController.TouchObstacle(true, EnumDataDef.TDDeadMode.normal, 1);
                        mIsActive = false;
                    }
                }
            }
        }
    }


}
