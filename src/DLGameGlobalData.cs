using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Singleton object with no XML root and no file path here, so its fields are filled elsewhere, not
/// by the ConfigDataT loader.
/// </summary>
public class DLGameGlobalData : SingletonNoMono<DLGameGlobalData> {
    /// <summary>
    /// 道具磁铁作用半径
    /// </summary>
    public int magnetPropRadius { get; set; }

    /// <summary>
    /// 死亡界面滑条时间
    /// </summary>
    public float rebornUISliderTime { get; set; }

    /// <summary>
    /// 打开复活eui的时间
    /// </summary>
    public int openRebornUITm { get; set; }

    /// <summary>
    /// 角色血量最大值
    /// </summary>
    public int hpRowMax { get; set; }

    /// <summary>
    /// 累次失败之后，多少次可选
    /// </summary>
    public int reBornToFailure { get; set; }

    /// <summary>
    /// 免费复活出现时间
    /// </summary>
    public int freeRebornTime { get; set; }

	/// <summary>
    /// 通过技能获取道具的个数
    /// </summary>
    public string skillPropAddString { get; set; }

    /// <summary>
    /// 游戏技能模式，0为蓄力，1为connect模式
    /// </summary>
    public int gameSkillStyle { get; set; }

    /// <summary>
    /// 游戏开始的能量
    /// </summary>
    public int energyStartValue { get; set; }

    /// <summary>
    /// 技能每次消耗的能量
    /// </summary>
    public int energyPassConsume { get; set; }

    /// <summary>
    /// 蓄力格子每秒回复时间
    /// </summary>
    public int energyEachRecoverTime { get; set; }

    /// <summary>
    /// 蓄力格子回满回复时间
    /// </summary>
    public int energyMaxRecoverTime { get; set; }

	/// <summary>
    /// 蓄力格子回复0时间
    /// </summary>
    public int energyZeroRecoverTime { get; set; }

    /// <summary>
    /// 护盾道具id
    /// </summary>
    public int shieldconsumeid { get; set; }

    /// <summary>
    /// 护盾道具个数
    /// </summary>
    public int shieldconsumecount { get; set; }

    /// <summary>
    /// 护盾cd
    /// </summary>
    public int shieldPropCD { get; set; }

    /// <summary>
    /// 角色无敌时间
    /// </summary>
    public int roleInvincibleTime { get; set; }

    /// <summary>
    /// 磁铁道具id
    /// </summary>
    public int magentconsumeid { get; set; }

    /// <summary>
    /// 磁铁数量
    /// </summary>
    public int magentconsumecount { get; set; }

    /// <summary>
    /// 磁铁cd
    /// </summary>
    public int magentPropCD { get; set; }

    /// <summary>
    /// 加速物品id
    /// </summary>
    public int sprintconsumeid { get; set; }

    /// <summary>
    /// 加速物品个
    /// </summary>
    public int sprintconsumecount { get; set; }

    /// <summary>
    /// 加速cd
    /// </summary>
    public int sprintPropCd { get; set; }

    /// <summary>
    /// 首冲包id
    /// </summary>
    public int XLPackageID { get; set; }

    /// <summary>
    /// 首冲包id
    /// </summary>
    public int KWLPackageID { get; set; }

    /// <summary>
    /// 复活价格
    /// </summary>
    public string rebornCostInfo { get; set; }

    /// <summary>
    /// 最大人民币兑换游戏币数量
    /// </summary>
    public string maxRMBtoexchange { get; set; }

    /// <summary>
    /// 龙蛋掉落次数
    /// </summary>
    public string eggDroptimes { get; set; }

    /// <summary>
    /// 道具介绍消失时间
    /// </summary>
    public int getPropPanel_hideTime { get; set; }

    /// <summary>
    /// 游戏的界面切换到UI上的界面
    /// </summary>
    public int gameToUI { get; set; }

    /// <summary>
    /// 是否使用失败插页
    /// </summary>
    public int useFailurePackage { get; set; }

    /// <summary>
    /// 是否使用选关前插页
    /// </summary>
    public int useSelectBeforePackage { get; set; }

    /// <summary>
    /// 是否显示免费礼包
    /// </summary>
    public int showfreePackageGet { get; set; }

    /// <summary>
    /// 是否使用主界面插页
    /// </summary>
    public int useMainPackage { get; set; }

    /// <summary>
    ///  是否使用游戏内弹簧跳插页
    /// </summary>
    public int useGameInsidePackage { get; set; }

    /// <summary>
    ///  是否使用胜利插页
    /// </summary>
    public int useVictoryPackage { get; set; }

	/// <summary>
    /// 触发的第一个旋转角色
    /// </summary>
    public int pushFirstRole { get; set; }

	/// <summary>
    /// 触发的第二个旋转角色
    /// </summary>
    public int pushSecondRole { get; set; }

	/// <summary>
    /// 触发的第三个旋转角色
    /// </summary>
    public int pushThirdRole { get; set; }

	/// <summary>
    /// 触发的第四个旋转角色
    /// </summary>
    public int pushFourthRole { get; set; }

	/// <summary>
    /// 触发的第五个旋转角色
    /// </summary>
    public int pushFifthRole { get; set; }

	/// <summary>
    /// 触发的第六个旋转角色
    /// </summary>
    public int pushSixthRole { get; set; }
	
	/// <summary>
    /// 有界面插页随机概率1
    /// </summary>
    public List<int> picturePanel_package { get; set; }
	
	/// <summary>
    /// 通关界面插页随机概率
    /// </summary>
    public List<int> passSelectPanel_package { get; set; }
	
	/// <summary>
    /// 退出界面插页随机概率
    /// </summary>
    public List<int> exitPanel_package { get; set; }
	
    #region 失败界面商店优惠配置

    /// <summary>
    /// 通过vip配置显示的金币大礼包出现位置
    /// </summary>
    public int BTowngold { get; set; }

    /// <summary>
    /// 通过vip配置显示的钻石，磁铁，护盾，加速，复活大礼包位置
    /// </summary>
    public int BTowndiamond { get; set; }

    /// <summary>
    /// 通过vip配置显示的能量大礼包位置
    /// </summary>
    public int BTownenergy { get; set; }

    /// <summary>
    /// 通过vip配置显示的磁铁大礼包位置
    /// </summary>
    public int BTownmagnet { get; set; }

    /// <summary>
    /// 通过vip配置显示的护盾大礼包位置
    /// </summary>
    public int BTownshield { get; set; }

    /// <summary>
    /// 通过vip配置显示的加速大礼包位置
    /// </summary>
    public int BTownsprint { get; set; }

    /// <summary>
    /// 通过vip配置显示的复活大礼包位置
    /// </summary>
    public int BTownfreereborn { get; set; }
    #endregion

    /// <summary>
    /// DL1活动赠送钻石数
    /// </summary>
    public int dl1ActivityDiamond { get; set; }
}
