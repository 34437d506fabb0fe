namespace EnumDataDef
{
    /// <summary>
    /// 商店界面
    /// </summary>
    public enum ShopPage
    {
        /// <summary>
        /// 体力页面
        /// </summary>
        Physic=1,

        /// <summary>
        /// 金币页面
        /// </summary>
        Gold,

        /// <summary>
        /// 钻石页面
        /// </summary>
        Diamond,

        /// <summary>
        /// 礼包页面
        /// </summary>
        Gift,
    }
}
