namespace EnumDataDef
{
    /// <summary>
    /// 兴奋点机制
    /// </summary>
    public enum ShopDetailNumType
    {
        /// <summary>
        /// The tens digit groups entries by series and the units digit numbers them, e.g. 53 is the
        /// third entry of series five.
        /// </summary>
        FiveReborn=51,//重生
        FiveShield=52,//护盾
        FiveFood=53,//装备
        FiveLevel=54,//角色

        SixSuperDiamond=61,//超级钻石
        SixGGPackage=62,//狗蛋礼包
        SixMonkeyPackage=63,//孙悟空礼包
        SixPetPackage=64,//皮儿头礼包
        SixSuperManPackage=65,//超人礼包
        SixFeiFeiPackage=66,//小妃妃
        SixStupidPackage=67,//大笨笨
        SixTeacherPackage=68,//小导师

        SevenTeacherPackage=71,//小导师按钮，光效闪动时
        SevenGGPackage=72,//狗蛋礼包，光效闪动时
        SevenSuperManPackage=73,//超人礼包，光效闪动时
        SevenMonkeyPackage=74,//孙悟空礼包，光效闪动时

        EightFire1=81,//奖励界面，进入英雄战斗奖励宝箱
        EightFire2=82,//奖励界面，进入英雄战斗奖励宝箱
        EightFire3=83,//奖励界面，进入英雄战斗奖励宝箱
        EightFire4=84,//奖励界面，进入英雄战斗奖励宝箱
        EightFire5=85,//奖励界面，进入英雄战斗奖励宝箱
        EightFire6=86,//奖励界面，进入英雄战斗奖励宝箱
        /// <summary>
        /// Despite the spelling the value is 91, matching the nine series; renaming it changes
        /// source but not the stored number.
        /// </summary>
        NnineCopperStarAward=91,//无尽模式，铜星奖励
        NineSilverStarAward=92,//无尽模式，银星奖励
        NineGoldStarAward=93,//无尽模式，金星奖励
        /// <summary>
        /// Numbers from 101 onward form the ten series, e.g. 104 is its fourth entry.
        /// </summary>
        TenFireFree=101,//免费火焰1
        FireFreeTwo=102,//免费火焰2
        FireFreeThree=103,//免费火焰3
        PinkDogFireFree=104,//礼机状态，免费火焰
    }
}
