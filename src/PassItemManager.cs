/// <summary>
/// Level tiles of the pass-select screen: a tile is accepted only when its pass is unlocked.
/// </summary>
public class PassItemManager : MonoSingleton<PassItemManager>
{
    /// <summary>
    /// The pass id when it is unlocked (its PassInfo state is 0 or more), else -1. It changes
    /// nothing, so a second call gives the same answer.
    /// </summary>
    public int SelectPassItem(int passId)
    {
        int state;
        if (!DataCenter.Instance.PassData.PassInfo.TryGetValue(passId, out state) || state <= -1)
        {
            return -1;
        }
        return passId;
    }
}
