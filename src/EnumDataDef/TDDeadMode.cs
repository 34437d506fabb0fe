/*
 * Death cause codes; normal is value zero, the enum default.
 */
namespace EnumDataDef
{
    public enum TDDeadMode
    {
        normal,
        monsterKill,
        pitKill,
        stoneKill,
        dartsKill,
        fireKill,
        hetaoKill,//核桃
    }
}
