namespace EnumDataDef
{
    public enum TipType
    {
        Confirm,
        Cancle,
        ConfirmCancle,
        Quit,//退出
        /// <summary>
        /// Entries marked as placeholders keep their positions in the sequence used for the red dot
        /// checks.
        /// </summary>
        LockRole,//解锁角色 总弹框占位为了红点检测添加
        EndlessMode,//无尽 总弹框占位为了红点检测添加
        UnAwake,//武器解封 总弹框占位为了红点检测添加
        Stupid,//傻子扰机 总弹框占位为了红点检测添加
        DailyHad,//剩余对话 总弹框占位为了红点检测添加
        Congratulation,
        HadGet,   //激活全息与修复火焰新手引导时确认弹窗，弹窗说明改为装备全息恐龙已获得
        Activity,

        GameInsideBackQuit,//游戏内回退的时候弹出
        BuyCancel,//取消支付
    }
}
