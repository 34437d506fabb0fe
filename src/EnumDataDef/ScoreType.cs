/*
 * Keys for run statistics and score counters, numbered implicitly from SprintTime at zero.
 */
namespace EnumDataDef
{
    public enum ScoreType
    {
        /// <summary>
        /// Values are implicit and sequential, so inserting a member renumbers every later one.
        /// </summary>
        SprintTime,
        GorwTime,
        MagnetTime,
        Kills,
        Falls,
        Fired,
        HitBySmoke,
        BreakBox,
        BreakIce, 
        BreakStone,
        GainFlyPro,//获得飞行道具个数
        LevelFinish,//通关的关卡数
        TotalDistance,//累计跑动距离
        TotalScore,
        Bouns,//获得奖励数
        Jumps,//跳跃过的障碍物
        DoubleJumps,//跳跃过的双层障碍物
        BattleFieldCount,//时空穿梭个数
        BossDefeatCount,//boss击败个数
        BarriersDestroy,//攻破的障碍数
    }
        
}
