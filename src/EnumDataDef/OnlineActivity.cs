namespace EnumDataDef
{
    public enum OnlineActivity
    {
        /// <summary>
        /// Starts at 1, so a default value of 0 matches no member.
        /// </summary>
        OnlineDay=1,    //连续登陆天数
        RoundZhuanPan,  //圆盘转盘
        CubeZhuanPan,   //立方体转盘
        Exchange,       //兑换
        OnlineTime,     //在线有奖
        GoldenEggs,     //砸金蛋
        SummerActivity,
    }
}
