namespace EnumDataDef
{
    /// <summary>
    /// 礼包类型
    /// </summary>
    public enum GiftState
    {
        /// <summary>
        /// Members carry implicit values counted from 0 in declaration order, so new gifts go at
        /// the end or every stored or serialized value after the insertion point shifts.
        /// </summary>
        Nagative,
        /// <summary>
        /// 领取初始化界面BUFF道具 PassSelectUIGfit
        /// </summary>
        PassSelectUIGfit1,
        /// <summary>
        /// 领取初始化界面BUFF道具 PassSelectUIGfit
        /// </summary>
        PassSelectUIGfit2,

        /// <summary>
        /// 过关界面--挑战赛铜领取礼包
        /// </summary>
        PassWinBronzeGift,
        /// <summary>
        /// 过关界面--挑战赛银领取礼包
        /// </summary>
        PassWinSilverGift,
        /// <summary>
        /// 过关界面--挑战赛金领取礼包
        /// </summary>
        PassWinGoldGift,
        /// <summary>
        /// 过关界面--开启其他关卡财产领取礼包
        /// </summary>
        PassWinUnFreeGift,

        /// <summary>
        /// 签到界面领取礼包
        /// </summary>
        DailySignGift,
        /// <summary>
        /// Ordering matters here: each following first-open and daily gift takes the next implicit
        /// value after this one.
        /// </summary>
        CharacterUIFirstOpenGfit,
        /// <summary>
        /// 宠物界面开始的时候
        /// </summary>
        PetUIFirstOpenGift,
        /// <summary>
        /// 挑战赛第一天的那两个道具的那两个礼包
        /// </summary>
        FirstPassPropGift,
        FirstPassPropSecondGift,

        /// <summary>
        /// 挑战赛第二天的那两个道具的那两个礼包
        /// </summary>
        SecondPassPropGift,
        SecondPassPropSecondGift,

        /// <summary>
        /// 挑战赛第三天的那两个道具的那两个礼包
        /// </summary>
        ThirdPassPropGift,
        ThirdPassSecondPropGift,

        /// <summary>
        /// 挑战赛第四天的那两个道具的那两个礼包
        /// </summary>
        FourthPassPropGift,
        FourthPassPropSecondGift,

        /// <summary>
        /// These later entries depend on everything above keeping its position, since none has an
        /// explicit value.
        /// </summary>
        DiamondAndGiftUnEnough, //礼包不足
        ThirdPassFirstWinGift, //进入第三关第一次赢的时候的那个奖励
        EnterSecondPassGift, //挑战赛第一次进入第二关的那个礼包
        MaxLevelUpGift, //最高关卡升级领取的礼包
        CharaterFeiFei,  //菲菲升级礼包
        CharaterChaorenqiang, //超人抢购礼包
        CharacterBobi,//博比抢购礼包
        CharacterXiaodaidai,//消代代抢购礼包
    }
}
