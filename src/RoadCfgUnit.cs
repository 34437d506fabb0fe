/// <summary>
/// One row of RoadConfig.csv.
/// </summary>
public class RoadCfgUnit
{
    public int pId { get; set; }

    public string pChangeSkin { get; set; }

    public string pName { get; set; }

    public string pResPath { get; set; }
}
