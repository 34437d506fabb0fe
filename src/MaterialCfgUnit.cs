/// <summary>
/// One row of MaterialConfig.csv: a material id and its resource path.
/// </summary>
public class MaterialCfgUnit
{
    public int pId { get; set; }

    public string pResPath { get; set; }
}
