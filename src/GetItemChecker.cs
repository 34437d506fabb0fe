/*
 * Trigger handler that reacts to the layer of whatever it touches. Side walls on layer 17 push the
 * running role sideways. The front wall kills the role unless it is dashing or the game is already
 * lost. A layer 20 trigger switches back to the lobby and tears down the lottery sections and boss
 * data. While it overlaps a layer 19 obstacle, it lands one attack each time mEnter is set.
 * PlayEffect plays the magnet particle instead of the requested effect whenever magnet time
 * remains.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetItemChecker : MonoBehaviour
{
    private ItemBase item;
    private void OnTriggerEnter(Collider col)
    {
        Role role = RoleService.Instance.GetRunningRole();

        if (col.gameObject.layer == 17)
        {
            if (col.name == "Wall_L")
            {
                if (role != null)
                {
                    // Wall_L passes 1 and Wall_R passes -1, which are opposite directions; nothing
                    // happens when no role is running.
                    role.MoveLeftOrRight(1);
                }
            }
            else if (col.name == "Wall_R")
            {
                if (role != null)
                {
                    role.MoveLeftOrRight(-1);
                }
            }
            else if (col.name == "Wall_F")
            {

                if (GameData.Instance.IsLose == true)
                    return;
                else
                {
                    // DeadType is recorded before the dash check, so it is overwritten even when
                    // an active dash skips the 10000 damage.
                    GameData.Instance.DeadType = EnumDataDef.DeadType.FrontColliderDead;
                    if (GameData.Instance.DashTime > 0)
                    {
                        return;
                    }
                    GameData.Instance.MinusHp(10000, EnumDataDef.TDDeadMode.pitKill);
                }
            }
        }
        else if (col.gameObject.layer == 18)
        {
            MonsterBase mb = col.gameObject.GetComponent<MonsterBase>();
            if (null == mb)
                return;
        }
        else if (col.gameObject.layer == 20)
        {
            //返回大厅
            GameStateManager.Instance.SwitchGS(new GSL2G());
            List<SectionObject> arrSection = CreateLotterySpaceManager.Instance.pSectionList;
            for (int i = 0; i < arrSection.Count; i++)
            {
                // Each section is recycled and destroyed after the state switch, and the trigger
                // object itself is destroyed one second later.
                arrSection[i].pSection.Recycle();
                arrSection[i].Destroy();
            }
            DataCenter.Instance.PlayerData.GameBattleBossSpaceState = 0;
            DataCenter.Instance.PlayerData.BossData.Remove(CreateLotterySpaceManager.Instance.BossId);
            DataCenter.Instance.PlayerData.BossData.Clear();
            Destroy(col.gameObject, 1f);
        }

    }


    protected virtual void PlayEffect(string effect)
    {
        Role player = RoleService.Instance.GetRunningRole();
        if (null != player)
        {
            if (GameData.Instance.magnetTime > 0)
            {
                MonoSingleton<EffectManager>.Instance.PlayEffect(player.transform, EffectNameDef.MagnetEatParticle, false, true, true);
            }
            else
            {
                MonoSingleton<EffectManager>.Instance.PlayEffect(player.transform, effect, false, true, true);
            }
        }
    }

    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.layer == 19)
        { 
            Role role = RoleService.Instance.GetRunningRole();
            if (role != null && role.mEnter == true)
            {
                // OnTriggerStay fires on every physics step, so clearing mEnter first limits each
                // setting of the flag to one BeAttack(3).
                role.mEnter = false;
                ObstacleBase tmpObstacleBase = col.gameObject.GetComponent<ObstacleBase>();
                if (null != tmpObstacleBase)
                {
                    tmpObstacleBase.BeAttack(3);
                }
            }
        }
    }
}
