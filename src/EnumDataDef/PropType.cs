namespace EnumDataDef
{
    public enum PropType
    {
        /// <summary>
        /// Values are explicit ids rather than positions, so members can be reordered without
        /// changing them.
        /// </summary>
        Gold = 8,
        Key = 10,
        Blood=2005,//血条
        MpProp=2006,//元宝
        Sprint1K = 2007,//1K跑
        Magnet = 2008,//磁铁
        Sprint = 2009,//加速
    }
}
