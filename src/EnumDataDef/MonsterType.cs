namespace EnumDataDef
{
    /// <summary>
    /// 怪物类型
    /// </summary>
    public enum MonsterType
    {
        /// <summary>
        /// 猛鼓
        /// </summary>
        MoGu=101,

        /// <summary>
        /// 藏宝
        /// </summary>
        CangBao = 105,

        /// <summary>
        /// 茄子
        /// </summary>
        QieZi = 103,

        /// <summary>
        /// 红辣椒
        /// </summary>
        RedLaJiao = 104,

        /// <summary>
        /// 绿辣椒
        /// </summary>
        GreenLaJiao = 107,

        /// <summary>
        /// 核桃
        /// </summary>
        HeTao = 106,
    }
}
