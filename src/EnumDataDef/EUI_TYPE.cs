namespace EnumDataDef
{
    /// <summary>
    /// How a UI page is shown: a normal page, a modal one over the others, or a tip.
    /// </summary>
    public enum EUI_TYPE
    {
        Normal = 0,
        Modal,
        Tips,
    }
}
