namespace EnumDataDef
{
    public enum TDShopPage
    {
        /// <summary>
        /// Pages are numbered from 1, so 0 is not a valid page.
        /// </summary>
        MoneyPage = 1,//金币页面
        PropPage = 2,//道具页面
        EnergyPage = 3,//体力页面
        OtherPay = 4,//其它付费
    }
}
