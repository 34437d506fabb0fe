namespace EnumDataDef
{
    public enum TDPropDataName
    {
        /// <summary>
        /// Ids are explicit and not contiguous, e.g. ownMagnet is 70014 while its neighbours are
        /// 600xx.
        /// </summary>
        ownenergy = 60000,//体力
        owngold = 60001,//金币
        owndiamond = 60002,//钻石
        owncao = 60003,//草
        ownmu = 60004,//木
        ownsha = 60005,//沙
        ownye = 60006,//液
        ownyu = 60007,//鱼
        ownshi = 60008,//石
        ownshield = 60009,//护盾
        ownting = 60010,//停留
        ownMagnet = 70014,//磁铁
        ownSpeed = 60012,//加速
        SpecStar_Shuangjinxing = 70003,//双金星
        SpecStar_Jinxing = 70004,//金星
        SpecStar_Huluobo=70005,//胡萝卜
        SpecStar_Xiguapian = 70006,//西瓜片
        SpecStar_Putao = 70007,//葡萄
        SpecStar_Xiangjiao=70008,//香蕉
        SpecStar_Yumi=70009,//玉米
        /// <summary>
        /// These ids step by 10000 per item, from 11001 to 51001.
        /// </summary>
        XiangYangDao=11001,//向阳刀
        QiLinKuai=21001,//栖霖块
        BingJingJian=31001,//冰晶剑
        WuRen=41001,//霧刃
        LanHuaShan=51001,//蓝花杉
    }
}
