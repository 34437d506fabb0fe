namespace EnumDataDef
{
    public enum GoodItemType
    {
        /// <summary>
        /// NULL is 0, the default of an uninitialized field, so an unset item reads as NULL.
        /// </summary>
        NULL,       //NULL
        Prop,       //道具
        Role,       //角色
        Gold,       //金币
        Diamond,    //钻石
        Key,        //钥匙
        Material,   //材料
    }
}
