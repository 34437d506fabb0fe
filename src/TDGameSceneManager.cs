using UnityEngine;
 


   /// <summary>
   /// Task counters for one save, kept as properties that all start at zero. Reward levels are
   /// stored as plain counts.
   /// </summary>
   public class TDTaskLagicSaveInfo
    { // 5个星的任务--->通过三次
        public int m_ThreeStarPassNum { get; set; }

        // 杀死10个怪物
        public int m_KillMonsterNum { get; set; }
        // 副本通关2次
        public int m_PassNum { get; set; }
        // 3级角色
        public int m_UpgradeRoleNum { get; set; }

        // 强化装备一次
        public int m_UpgradeEquipmentNum { get; set; }
        // 收集一次桃树的果实
        public int m_CollectFruitNum { get; set; }
        // 五星等级奖励
        public int m_FiveStarTaskNum { get; set; }
        // 0 代表不满足， 1代表第一级奖励
        public int m_LoginReward { get; set; }

    }

/// <summary>
/// Save record of run counts and stars. Every field is public and starts at zero until set, so a
/// new record means no progress.
/// </summary>
public class TaskLagicSaveInfo
{
	//完成标志  0 为完成 1. 完成
	public int pEndPoint;
	//杀死人数
	public int KillMasterNum;
	//单跳次数
	public int SingleJumprNum;
	//多跳次数
	public int MultJumprNum;
	//磁铁使用次数
	public int MagnetUseNum;
	//巨大使用次数
	public int HugeUseNum;
	//飞行使用次数
	public int FlyUseNum;
	//破坏障碍数量
	public int KillObstacle;
	//破坏和吸收金币数量
	public int BoundCount;
	//金铜星
	public int GoldStarNum;
	//银色星
	public int SilverStarNum;
	//铜色星
	public int CopperStarNum;
}
