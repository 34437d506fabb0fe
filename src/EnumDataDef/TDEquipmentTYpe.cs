/*
 * Equipment categories with explicit codes; zero has no named member.
 */
namespace EnumDataDef
{
    public enum TDEquipmentTYpe
    {
        weapon = 1,//武器
        other = 2,//属性装备
    }
}
