/// <summary>
/// Holds one mission-type row, an id and a missionIcon, for the ConfigDataT base.
/// </summary>
public class NoendMissionType : ConfigDataT<NoendMissionType>
{
	private const string CONFIG_PATH = "Data/XML/NoendMissionType";

	public static readonly string fileName = CONFIG_PATH;

	public int id { get; set; }

	public int missionIcon { get; set; }
}
