namespace EnumDataDef
{
    public enum TaskStateType
    {
        /// <summary>
        /// Values follow task progress order, so comparing numbers compares stages, e.g. finished
        /// (2) comes before gained (3).
        /// </summary>
        locking = 0,//锁定
        runing = 1,//进行中
        finished = 2,//完成
        gained = 3,//已领取
    }
}
