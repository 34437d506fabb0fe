namespace EnumDataDef
{
    /// <summary>
    /// The pages of the activity panel; the value is the page number.
    /// </summary>
    public enum DLActivityPage
    {
        Activity01 = 1,
        Activity02 = 2,
        Activity03 = 3,
        Activity04 = 4,
        Activity05 = 5,
    }
}
