using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Singleton filled elsewhere; unlike DLGameGlobalData, its cooldowns here are float.
/// </summary>
public class GameGlobalData : SingletonNoMono<GameGlobalData> {

    /// <summary>
    /// 翅膀上升的高度
    /// </summary>
    public float flySprintHeight { get; set; }

    /// <summary>
    /// 翅膀上升的速度
    /// </summary>
    public float flySprintSpeed { get; set; }

    /// <summary>
    /// 翅膀在最高点停留的时间
    /// </summary>
    public float flyHighestTime { get; set; }

    /// <summary>
    /// 翅膀AI改变垂直方向的方向的蓄力范围，从0开始，0-1
    /// </summary>
    public float flyWingRange { get; set; }

    /// <summary>
    /// 人物离屏幕边界的距离
    /// </summary>
    public int roleScreenEdge { get; set; }

    /// <summary>
    /// 魔杖作用半径
    /// </summary>
    public float magicwandPropScoperadius { get; set; }

    /// <summary>
    /// 变身道具作用半径
    /// </summary>
    public float transformPropScoperadius { get; set; }

    /// <summary>
    /// 飞行道具持续时间
    /// </summary>
    public int flyPropVanishTime { get; set; }

    /// <summary>
    /// 磁铁道具消耗
    /// </summary>
    public Dictionary<int, int> magnetPropConsume { get; set; }

    /// <summary>
    /// 选人界面滑条时间
    /// </summary>
    public float roleSelectChangeTimeUI { get; set; }

    /// <summary>
    /// 角色受到伤害之后的无敌时间
    /// </summary>
    public int roleInvincibleTime { get; set; }

    /// <summary>
    /// 复活界面的滑动速率
    /// </summary>
    public float resurgenceUiCloseTime { get; set; }

    /// <summary>
    /// 魔杖增加速度的持续时间
    /// </summary>
    public float magicwandPropSpeedTime { get; set; }

    /// <summary>
    /// 护盾道具cd
    /// </summary>
    public float shieldPropCd { get; set; }

    /// <summary>
    /// 磁铁道具cd
    /// </summary>
    public float magnetPropCd { get; set; }

    /// <summary>
    /// 复活界面的播放时间
    /// </summary>
    public float resurgenceUiClose { get; set; }

    /// <summary>
    /// 角色坐地上之后的恢复时间单位为秒
    /// </summary>
    public int energyRecoverTime { get; set; }

    /// <summary>
    /// 游戏开始的时候能量的值
    /// </summary>
    public int energyStartValue { get; set; }

    /// <summary>
    /// 回复的值
    /// </summary>
    public int energyRecoverValue { get; set; }

    /// <summary>
    /// 一次性招式消耗的能量
    /// </summary>
    public int energyPassConsume { get; set; }

    /// <summary>
    /// 没有能量时的回复值
    /// </summary>
    public int unEnergyRecoverValue { get; set; }

    /// <summary>
    /// 游戏开始免费复活界面的时间
    /// </summary>
    public int initialFreeResurgenceTime { get; set; }

    /// <summary>
    /// 多倍金币的道具存在的时间
    /// </summary>
    public float multipleGiftVanishTime { get; set; }

    /// <summary>
    /// 无尽模式界面解锁
    /// </summary>
    public int endlessModelUnlock { get; set; }
	
	/// <summary>
    /// 打开复活eui的时间
    /// </summary>
	public int openRebornUITm { get; set; }

}
