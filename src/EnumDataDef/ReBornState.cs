/*
 * Two-state revive flag; NoFree is zero, so it is the default.
 */
namespace EnumDataDef
{
    public enum ReBornState
    {
        NoFree,
        Free
    }
}
