 /// <summary>
 /// 特效名定义
 /// 用于简单特效调用
 /// </summary>
public class EffectNameDef
{
    /// <summary>
    /// These values are string keys for effects; AttackFSM1 passes the per-role attack keys to
    /// EffectManager.PlayEffect. Most are numeric-looking strings, and some are plain names.
    /// </summary>
    public const string Shield = "10010";                                 //盾牌特效
    public const string Magnet = "10011";                                 //磁铁特效
    public const string EatParticle = "10012";                            //吃粒子特效
    public const string ShowYuanBaoParticle = "10013";                    //显示元宝结算特效
    public const string ObstacleDisappear = "Far_Disappear";              //障碍消失特效
    public const string EatFuncPropParticle = "10010_01";                 //吸取盾牌
    public const string MagnetEatParticle = "10011_01";                   //磁铁吸取金币
    public const string AttackEffect = "10023";                           // 攻击出现的特效
    public const string FlyEffect = "10018";                              //飞行道具粒子

    public const string DashEffect = "10027";                             //冲刺特效
    public const string DownEffect = "10028";                             //天降神兵特效
    public const string RebornEffect = "10029";                           //复活特效
    public const string MonsterAttackEffect = "10031";
    /// <summary>
    /// MonsterInjury holds "40022", the same string as Atk1, Atk2 and Atk3 below, so any lookup by
    /// these four gets one and the same effect.
    /// </summary>
    public const string MonsterInjury = "40022";                                               //怪物受伤

    /// <summary>
    /// 角色技能特效名字
    /// </summary>
    public const string Atk1 = "40022";
    /// <summary>
    /// Atk2 and Atk3 repeat Atk1's value, so code can't tell them apart by value.
    /// </summary>
    public const string Atk2 = "40022";
    public const string Atk3 = "40022";


    /// <summary>
    /// Per-role keys follow the pattern role_atkNN_fx. Qianxuelian and Tudouxia have three keys
    /// each; Yanshisan, Juhuaxia and Xiaoqing have four. AttackFSM1 uses QianxuelianAtk1,
    /// TudouxiaAtk01, YanshisanAtk01, JuhuaxiaAtk01 and XiaoqingAtk01 for the first attack.
    /// </summary>
    public const string QianxuelianAtk1 = "qianxuelian_atk01_fx";
    public const string QianxuelianAtk2 = "qianxuelian_atk02_fx";
    public const string QianxuelianAtk3 = "qianxuelian_atk03_fx";
    public const string TudouxiaAtk01 = "tudouxia_atk01_fx";
    public const string TudouxiaAtk02 = "tudouxia_atk02_fx";
    public const string TudouxiaAtk03 = "tudouxia_atk03_fx";
    public const string YanshisanAtk01 = "yanshisan_atk01_fx";
    public const string YanshisanAtk02 = "yanshisan_atk02_fx";
    public const string YanshisanAtk03 = "yanshisan_atk03_fx";
    public const string YanshisanAtk04 = "yanshisan_atk04_fx";
    public const string JuhuaxiaAtk01 = "juhuaxia_atk01_fx";        //攻击特效
    public const string JuhuaxiaAtk02 = "juhuaxia_atk02_fx";
    public const string JuhuaxiaAtk03 = "juhuaxia_atk03_fx";
    public const string JuhuaxiaAtk04 = "juhuaxia_atk04_fx";
    public const string XiaoqingAtk01 = "xiaoqing_atk01_fx";
    public const string XiaoqingAtk02 = "xiaoqing_atk02_fx";
    public const string XiaoqingAtk03 = "xiaoqing_atk03_fx";
    public const string XiaoqingAtk04 = "xiaoqing_atk04_fx";
    /// <summary>
    /// Unlike the entries above, this value equals its constant name and has no _fx suffix.
    /// </summary>
    public const string JushennuAtk = "JushennuAtk";            //顶撞枸
    //胜利评分背景
    public const string VICTORY_HIGHSCORE = "10002";
    /// <summary>
    /// 主界面领取奖励
    /// </summary>
    public const string MAIN_MENU_AWARD = "UI_10011";

}
