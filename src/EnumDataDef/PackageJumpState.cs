namespace EnumDataDef
{
    /// <summary>
    /// 礼包跳转状态
    /// </summary>
    public enum PackageJumpState
    {
        /// <summary>
        /// Normal is 0 and is the value an unset field holds.
        /// </summary>
        Normal,//普通
        GameOver,//游戏结束
    }
}
