/// <summary>
/// The groups a track section is built from.
/// </summary>
public enum ESECTION_DATA_TYPE
{
    RoadGroup = 0,
    ItemGroup,
    SceneryGroup,
}
