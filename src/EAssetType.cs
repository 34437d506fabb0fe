/// <summary>
/// The kind of a pooled asset; its value is also the pool size SpawnItemByPath is given.
/// </summary>
public enum EAssetType
{
    EAT_Item = 1,
}
