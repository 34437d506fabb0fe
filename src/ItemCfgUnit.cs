/// <summary>
/// One row of ItemConfig.csv: an item id and its prefab.
/// </summary>
public class ItemCfgUnit
{
    public int pId { get; set; }

    public string pResPath { get; set; }
}
