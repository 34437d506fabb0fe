using System.Collections.Generic;
using System;
using UnityEngine;

using System;

/// <summary>
/// 工具的属性表
/// </summary>
public class TDEquipmentAttr : ConfigDataT<TDEquipmentAttr>
{
    /// <summary>
    /// Resource path of the table this class is loaded from, without an extension; renaming or
    /// moving the asset breaks loading.
    /// </summary>
    public static readonly string fileName = "Data/XML/TDXML/TDEquipmentAttr";
    


    /// <summary>
    /// Parameterless constructor so rows can be created by the loader and filled through the public
    /// setters.
    /// </summary>
    public TDEquipmentAttr(){}


    /// <summary>
    /// 道具的ID
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 冷却缩短
    /// </summary>
    public float CD { get; set; }

    /// <summary>
    /// 伤害减免概率，根据角色护具等级变化
    /// </summary>
    public float HurtDecrease { get; set; }

    /// <summary>
    /// 额外得分的百分比增加
    /// </summary>
    public float ScorePlus { get; set; }

    /// <summary>
    /// 磁铁吸引范围百分比增加
    /// </summary>
    public float MagnetPlus { get; set; }

    /// <summary>
    /// 飞行能力百分比增加
    /// </summary>
    public float FlyPlus { get; set; }

    /// <summary>
    /// 升级花销 
    /// </summary>
    public Dictionary<int,int> UpgradeCost { get; set; }
}


/// <summary>
/// One row per equipment item; Type selects weapon, protection or armour per the codes in the
/// comment below.
/// </summary>
public class TDEquipmentData : ConfigDataT<TDEquipmentData>
{
    /// <summary>
    /// Resource path of the equipment table; it must match the asset location exactly.
    /// </summary>
    public static readonly string fileName = "Data/XML/TDXML/TDEquipmentData";


    public TDEquipmentData(){}


    public int id { get; set; }

    /// <summary>
    /// 1主武器 2保护 3护具
    /// </summary>
    public int Type { get; set; }

    /// <summary>
    /// 工具最大等级
    /// </summary>
    public int MaxLevel { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string Des1 { get; set; }

    /// <summary>
    /// 每次升级时改变的描述
    /// </summary>
    public string Des2 { get; set; }

    /// <summary>
    /// 名字
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 专家技能名字
    /// </summary>
	public string SkillName { get; set; }

    /// <summary>
    /// 专家技能id
    /// </summary>
	public int SkillID { get; set; }
}


/// <summary>
/// One row per exchange code reward; getItem maps item id to the count granted.
/// </summary>
public class TDExchangeCodeData : ConfigDataT<TDExchangeCodeData>
{
    /// <summary>
    /// Resource path of the exchange code table.
    /// </summary>
    public static readonly string fileName = "Data/XML/TDXML/TDExchangeCodeData";


    public TDExchangeCodeData(){}


    public int id { get; set; }

    public string name { get; set; }

    /// <summary>
    /// Item id to amount; a null dictionary means the row grants nothing unless callers handle it.
    /// </summary>
    public Dictionary<int,int> getItem { get; set; }
}

/// <summary>
/// Global tuning values held as a plain singleton rather than loaded through ConfigDataT, so it has
/// no fileName of its own.
/// </summary>
public class TDGameGlobalData : SingletonNoMono<TDGameGlobalData>
{
    public TDGameGlobalData(){}

        /// <summary>
        /// 磁铁增加吸收范围
        /// </summary>
        public int magnetPropRadius { get; set; }

        /// <summary>
        /// UI滑动条显示时间
        /// </summary>
        public float rebornUISliderTime { get; set; }

        /// <summary>
        /// 1pass点复活UI打开的时间
        /// </summary>
        public int openRebornUITm { get; set; }

        /// <summary>
        /// 体力最大值
        /// </summary>
        public int hpRowMax { get; set; }

        /// <summary>
        /// 复活次数用完后，再次死亡后，到底是break游戏失败，还是会弹出继续游戏的那个
        /// </summary>
        public int reBornToFailure { get; set; }

        /// <summary>
        /// 免费复活的次数
        /// </summary>
        public int freeRebornTime { get; set; }

        /// <summary>
        /// 增加道具字符串
        /// </summary>
        public string skillPropAddString { get; set; }

        /// <summary>
        /// 一键技能样式
        /// </summary>
        public int gameSkillStyle { get; set; }

        /// <summary>
        /// 能量初始值
        /// </summary>
        public int energyStartValue { get; set; }

        /// <summary>
        /// 过关时消费能量的值
        /// </summary>
        public int energyPassConsume { get; set; }

        /// <summary>
        /// 回满一点体力的时间
        /// </summary>
        public int energyEachRecoverTime { get; set; }

        /// <summary>
        /// 回复到上限的秒数
        /// </summary>
        public int energyMaxRecoverTime { get; set; }

        /// <summary>
        /// 0体力回复所需要的时间(分钟)
        /// </summary>
        public int energyZeroRecoverTime { get; set; }

        /// <summary>
        /// 护盾消耗道具ID
        /// </summary>
        public int shieldconsumeid { get; set; }

        /// <summary>
        /// 护盾消耗道具个数
        /// </summary>
        public int shieldconsumecount { get; set; }

        /// <summary>
        /// 护盾CD
        /// </summary>
        public int shieldPropCD { get; set; }

        /// <summary>
        /// boss保护时间
        /// </summary>
        public int bossInvincibleTime { get; set; }

        /// <summary>
        /// boss和大怪来的时间
        /// </summary>
        public int bossSDDS { get; set; }

        /// <summary>
        /// 角色保护时间
        /// </summary>
        public int roleInvincibleTime { get; set; }

        /// <summary>
        /// 磁铁道具消耗道具ID
        /// </summary>
        public int magentconsumeid { get; set; }

        /// <summary>
        /// 磁铁道具消耗道具个数
        /// </summary>
        public int magentconsumecount { get; set; }

        /// <summary>
        /// 磁铁道具CD
        /// </summary>
        public int magentPropCD { get; set; }

        /// <summary>
        /// 冲刺道具消耗道具ID
        /// </summary>
        public int sprintconsumeid { get; set; }

        /// <summary>
        /// 冲刺道具消耗道具个数
        /// </summary>
        public int sprintconsumecount { get; set; }

        /// <summary>
        /// 冲刺道具CD
        /// </summary>
        public int sprintPropCd { get; set; }

        /// <summary>
        /// XL充值礼包ID
        /// </summary>
        public int XLPackageID { get; set; }

        /// <summary>
        /// KWL充值礼包ID
        /// </summary>
        public int KWLPackageID { get; set; }

        /// <summary>
        /// 游戏内复活花销配置
        /// </summary>
        public string rebornCostInfo { get; set; }

        /// <summary>
        /// 可兑换最大钻石数量
        /// </summary>
        public string maxRMBtoexchange { get; set; }

        /// <summary>
        /// 金蛋吸引时间
        /// </summary>
        public string eggDroptimes { get; set; }

        /// <summary>
        /// 游戏内获得道具框停留时间
        /// </summary>
        public int getPropPanel_hideTime { get; set; }

        /// <summary>
        /// 游戏内切回UI界面
        /// </summary>
        public int gameToUI { get; set; }

        /// <summary>
        /// 使用失败礼包按钮ID
        /// </summary>
        public int useFailurePackage { get; set; }

        /// <summary>
        /// 使用关卡选择礼包按钮ID
        /// </summary>
        public int useSelectBeforePackage { get; set; }

        /// <summary>
        /// 是否展示领取成功礼包
        /// </summary>
        public int showfreePackageGet { get; set; }

        /// <summary>
        /// 主界面使用链接礼包
        /// </summary>
        public int useMainPackage { get; set; }

        /// <summary>
        /// 游戏内使用礼包
        /// </summary>
        public int useGameInsidePackage { get; set; }

        /// <summary>
        /// 游戏胜利界面使用礼包
        /// </summary>
        public int useVictoryPackage { get; set; }

        /// <summary>
        /// 第一个角色推送
        /// </summary>
        public int pushFirstRole { get; set; }

        /// <summary>
        /// 第二个角色推送
        /// </summary>
        public int pushSecondRole { get; set; }

        /// <summary>
        /// 第三个角色推送
        /// </summary>
        public int pushThirdRole { get; set; }

        /// <summary>
        /// 第四个角色推送
        /// </summary>
        public int pushFourthRole { get; set; }

        /// <summary>
        /// 第五个角色推送
        /// </summary>
        public int pushFifthRole { get; set; }

        /// <summary>
        /// 第六个角色推送
        /// </summary>
        public int pushSixthRole { get; set; }

        /// <summary>
        /// 领取画报和新关卡礼包
        /// </summary>
        public List<int> picturePanel_package { get; set; }

        /// <summary>
        /// 选择关卡时候显示或商店的礼包
        /// </summary>
        public List<int> passSelectPanel_package { get; set; }

        /// <summary>
        /// 退出面板的礼包
        /// </summary>
        public List<int> exitPanel_package { get; set; }

        /// <summary>
        /// 备份金币
        /// </summary>
        public int BTowngold { get; set; }

        /// <summary>
        /// 备份钻石
        /// </summary>
        public int BTowndiamond { get; set; }

        /// <summary>
        /// 备份体力
        /// </summary>
        public int BTownenergy { get; set; }

        /// <summary>
        /// 备份磁铁
        /// </summary>
        public int BTownmagnet { get; set; }

        /// <summary>
        /// 备份盾牌
        /// </summary>
        public int BTownshield { get; set; }

        /// <summary>
        /// 备份火箭
        /// </summary>
        public int BTownsprint { get; set; }

        /// <summary>
        /// 备份免费复活
        /// </summary>
        public int BTownfreereborn { get; set; }

        /// <summary>
        /// 第一次钻石预热活动领取的钻石
        /// </summary>
        public int dl1ActivityDiamond { get; set; }
}

/// <summary>
/// Generic key and value rows; value is kept as a string, so each consumer parses it into the type
/// it expects.
/// </summary>
public class TDGlobalData : ConfigDataT<TDGlobalData>
{
    /// <summary>
    /// fileName is taken from the private constant, so both always name the same path.
    /// </summary>
    public static readonly string fileName = CONFIG_PATH;
    private const string CONFIG_PATH = "Data/XML/TDXML/TDGlobalData";


    public TDGlobalData(){}


    public int id{get;set;}

     public string type{get;set;}

     /// <summary>
     /// Raw text; parsing failures surface at the reading site, not here.
     /// </summary>
     public string value{get;set;}
}

/// <summary>
/// One row per drop entry; rows sharing an id form one drop pool ordered by index.
/// </summary>
public class TDLotteryData : ConfigDataT<TDLotteryData>
{
    /// <summary>
    /// Resource path of the lottery table.
    /// </summary>
    public static readonly string fileName = "Data/XML/TDXML/TDLotteryData";


    public TDLotteryData(){}


    /// <summary>
    /// 掉落库ID
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 掉落顺序
    /// </summary>
    public int index { get; set; }

    /// <summary>
    /// 道具类型——1 金钱 2 道具 3 武器 4 皮肤 
    /// </summary>
    public int type { get; set; }

    /// <summary>
    /// 配置名
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 道具数量
    /// </summary>
    public int count { get; set; }

    /// <summary>
    /// 掉落概率
    /// </summary>
    public int probability { get; set; }
}

/// <summary>
/// One row per mission; reward maps item id to count and parameter is the target the mission checks
/// against.
/// </summary>
public class TDMissionData : ConfigDataT<TDMissionData>
{
    /// <summary>
    /// Resource path of the mission table.
    /// </summary>
    public static readonly string fileName = "Data/XML/TDXML/TDMissionData";


	public TDMissionData(){}
	
	
	public int id { get; set; }

	public string name { get; set; }

	public int startLevel { get; set; }

	public string missionContent { get; set; }

	public int parameter { get; set; }

	public Dictionary<int,int> reward { get; set; }

    /// <summary>
    /// 任务类型 —— 总任务 每日任务
    /// </summary>
    public int type { get; set; }

    /// <summary>
    /// 任务跳转UI
    /// </summary>
    public int JumpUI { get; set; }

}

/// <summary>
/// Describes a kind of pass mission, with display text and icon name.
/// </summary>
public class TDPassMissionType : ConfigDataT<TDPassMissionType>
{
    public static readonly string fileName = "Data/XML/TDXML/TDPassMissionType";


    public TDPassMissionType(){}


    public int id { get; set; }

	public string name { get; set; }

	public string missionContent { get; set; }

    public string icon { get; set; }
}


/// <summary>
/// One row per in-run prop; giftid and shopid link it to the reward and shop tables.
/// </summary>
public class TDPropData : ConfigDataT<TDPropData>
{
    public static readonly string fileName = "Data/XML/TDXML/TDPropData";


    public TDPropData(){}


    /// <summary>
    /// 能获得的分数
    /// </summary>
    public int getScore { get; set; }

    /// <summary>
    /// 时常
    /// </summary>
    public int basisTime { get; set; }

    /// <summary>
    /// 类型
    /// </summary>
    public string type { get; set; }

    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 奖励礼包ID
    /// </summary>
    public int giftid { get; set; }

    /// <summary>
    /// 商店道具ID
    /// </summary>
	public int shopid { get; set; }


    /// <summary>
    /// 道具提示
    /// </summary>
    public string tips { get; set; }
}

/// <summary>
/// One row per recharge option; money is text, so it is shown or parsed rather than used in
/// arithmetic directly.
/// </summary>
public class TDRechargeData : ConfigDataT<TDRechargeData>
{
    public static readonly string fileName = CONFIG_PATH;
    /// <summary>
    /// Kept private; outside code reads fileName.
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/TDXML/TDRechargeData";


    public TDRechargeData(){}


    /// <summary>
    /// 充值项目id
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 充值金额
    /// </summary>
    public string money { get; set; }

    /// <summary>
    /// 充值获得的道具
    /// </summary>
    public Dictionary<int, int> getItem { get; set; }
}


/// <summary>
/// Per-role purchase cost and hit points.
/// </summary>
public class TDRoleAttrData : ConfigDataT<TDRoleAttrData>
{
    public static readonly string fileName = CONFIG_PATH;
    private const string CONFIG_PATH = "Data/XML/TDXML/TDRoleAttrData";


    public TDRoleAttrData(){}


    /// <summary>
    /// 角色ID
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 角色名字
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 购买消耗
    /// </summary>
    public int costValue { get; set; }

    /// <summary>
    /// 角色生命值
    /// </summary>
    public int hp { get; set; }
}


/// <summary>
/// One row per playable role, with cost, grades, skill unlock, physics values, and names of effect,
/// audio and weapon nodes.
/// </summary>
public class TDRoleData : ConfigDataT<TDRoleData>
{
    public static readonly string fileName = "Data/XML/TDXML/TDRoleData";


    public TDRoleData(){}


    public int id { get; set; }
    public string name { get; set; }
    public int costType { get; set; }
    public int costValue { get; set; }
    public int AttackCount { get; set; }
    public int maxGrde { get; set; }
    public int skillLockGrade { get; set; }
    public int skillID { get; set; }
    public int titleMaxGrde { get; set; }
    public int AddPerScore { get; set; }
    /// <summary>
    /// Keyed by jump count, giving a float per jump, so multi-jump height is configured per step.
    /// </summary>
    public Dictionary<int, float> jumpCountY { get; set; }

    public int gravity { get; set; }

    public int jumpAttackCount { get; set; }

    /// <summary>
    /// 变身ID
    /// </summary>
    public int changerId { get; set; }

    public bool unLock { get; set; }

    /// <summary>
    /// Effect, audio and UI node tables are name-to-name maps looked up by string key; a missing
    /// key returns nothing for that slot.
    /// </summary>
    public Dictionary<string, string> effect { get; set; }

    public Dictionary<string, string> audio { get; set; }

    public Dictionary<string, string> uiEffectNode { get; set; }

    public int weaponId { get; set; }
    /// <summary>
    /// Names of the transforms the weapon may attach to.
    /// </summary>
    public List<string> weaponNode { get; set; }

    public int clothesID { get; set; }

    public int hatID { get; set; }

    public int trousersID { get; set; }

    public int shoesID { get; set; }
}


/// <summary>
/// One row per role skill; lockLevel is the role grade at which it unlocks.
/// </summary>
public class TDRoleSkill : ConfigDataT<TDRoleSkill>
{
    public static readonly string fileName = CONFIG_PATH;
    /// <summary>
    /// The asset is named TDRoleSkillData while the class is TDRoleSkill; keep both as they are
    /// when renaming.
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/TDXML/TDRoleSkillData";


    public TDRoleSkill(){}


    /// <summary>
    /// 技能ID
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 技能结算数值
    /// </summary>
    public float value { get; set; }

    /// <summary>
    /// 技能名字
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 技能提示
    /// </summary>
    public string tips { get; set; }

    /// <summary>
    /// 技能解锁角色段位
    /// </summary>
    public int lockLevel { get; set; }
}

/// <summary>
/// One row per shop item; costItem and costValue give what is paid, getItem and rewardItem what is
/// received.
/// </summary>
public class TDShopData : ConfigDataT<TDShopData>
{
    public static readonly string fileName = "Data/XML/TDXML/TDShopData";


    public TDShopData(){}


    /// <summary>
    /// 商店项目ID
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 项目名称
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 消耗类型
    /// </summary>
    public int type { get; set; }

    /// <summary>
    /// 显示哪一页
    /// </summary>
    public int page { get; set; }

    /// <summary>
    /// 是否特殊商品
    /// </summary>
    public bool spill { get; set; }

    /// <summary>
    /// 购买消耗道具
    /// </summary>
    public int costItem { get; set; }

    /// <summary>
    /// 购买消耗数量
    /// </summary>
    public int costValue { get; set; }

    /// <summary>
    /// 购买获得道具
    /// </summary>
    public Dictionary<int, int> getItem { get; set; }

    /// <summary>
    /// 奖励物品
    /// </summary>
    public Dictionary<int, int> rewardItem { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string des { get; set; }
}


/// <summary>
/// One row per weapon; property maps stat name to an integer value.
/// </summary>
public class TDWeaponData : ConfigDataT<TDWeaponData>
{
    public static readonly string fileName = "Data/XML/TDXML/TDWeaponData";


    public TDWeaponData(){}


    public int id { get; set; }
    public string name { get; set; }

    public string type { get; set; }

    public string lv { get; set; }

    public string des { get; set; }

    public string path { get; set; }

    public Dictionary<string, int> property { get; set; }

    public Dictionary<string, string> specialSkill { get; set; }
    public int shopid { get; set; }

    public string tips { get; set; }
}

/// <summary>
/// Task table stored outside the TDXML folder, unlike the TD tables.
/// </summary>
public class TaskData : ConfigDataT<TaskData>
{
	public static readonly string fileName = CONFIG_PATH;
	private const string CONFIG_PATH = "Data/XML/TaskData";


	public TaskData(){}


	public int id { get; set; }
	public string TaskTips { get; set; }
	public string TaskIcon { get; set; }
    public Dictionary<int, int> TaskGet { get; set; }
}


/// <summary>
/// Activity reward table, also outside the TDXML folder; Reward maps item id to count.
/// </summary>
public class ThirdActivityData : ConfigDataT<ThirdActivityData>
{
	public static readonly string fileName = CONFIG_PATH;
	private const string CONFIG_PATH = "Data/XML/ThirdActivityData";


	public ThirdActivityData(){}


	public int id { get; set; }

    public Dictionary<int, int> Reward { get; set; }
}
