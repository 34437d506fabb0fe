/*
 * Keeps one lazily created, lock-guarded instance that spawns a boss from its BossData config id
 * and shows the boss info on the game panel. At guide step 2 it also opens the boss guide dialog,
 * and Release despawns the boss and destroys the held resource objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossManager
{

    protected MonsterBoss mBoss;

    private static object mLock = new object();
    private static BossManager mInsntance = null;
    public static BossManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (null == mInsntance)
                {
                    mInsntance = new BossManager();
                }
                return mInsntance;
            }
        }
    }

    private Transform bossTrans;

    private List<ResObject> mResObjList = new List<ResObject>();

    public void Init()
    {

    }

    public void Release()
    {
        if (null != mBoss)
        {
            // The boss goes back through SpawnManager rather than being destroyed; the resource
            // list is then destroyed entry by entry and emptied.
            SpawnManager.Instance.DespawnItem(mBoss.transform);
        }

        for (int i = 0; i < mResObjList.Count; i++)
        {
            mResObjList[i].Destroy();
        }
        mResObjList.Clear();
    }

    public void CreateBoss(int bossId)
    {
        BossData cfgUnit = ConfigDataT<BossData>.dataMap[bossId];
        if (cfgUnit == null)
        {
            Logger.Error("No Boss Data id=" + bossId);
            return;
        }

        bossTrans = SpawnManager.Instance.SpawnItemByPath(cfgUnit.path, 1);
        if (null != bossTrans)
        {
            // Clearing the parent moves the boss to the scene root, so it is not moved or
            // destroyed along with the spawn container.
            bossTrans.parent = null;
            MonsterBoss boss = bossTrans.GetComponent<MonsterBoss>();
            if (null != boss)
            {
                // The config is set before Init, and mBoss and the boss info are only set up once
                // a MonsterBoss component is found.
                boss.SetBossData(cfgUnit);
                boss.Init();
                mBoss = boss;

                TDGamePanel gp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGamePanel>();
                if (gp != null)
                {
                    gp.ShowBossInfo();
                }
            }
        }

        // The guide dialog check runs even when the spawn failed.
        if (DataCenter.Instance.PlayerData.TDGuideStep == 2)
        {
            TDGuidePanel guidePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGuidePanel>();
            if (guidePanel != null)
            {
                guidePanel.Show();
                guidePanel.Boss_Dialog_Show();
            }
        }
    }
}
