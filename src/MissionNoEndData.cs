/// <summary>
/// Holds one row of a mission table for the generic ConfigDataT base, with fileName publishing its
/// resource path and properties carrying type, order, icon, text, reward and parameter values.
/// </summary>
public class MissionNoEndData : ConfigDataT<MissionNoEndData>
{
	private const string CONFIG_PATH = "Data/XML/MissionNoEndData";

	public static readonly string fileName = CONFIG_PATH;

	public int id { get; set; }

	public int missionTypeId { get; set; }

	public int order { get; set; }

	public int missionIcon { get; set; }

	public string missionContent { get; set; }

	public int rewardType { get; set; }

	public int rewardValue { get; set; }

	public int parameter { get; set; }
}
