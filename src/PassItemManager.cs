/// <summary>
/// Level tiles of the pass-select screen: a tile is accepted only when its pass is unlocked.
/// </summary>
public class PassItemManager : MonoSingleton<PassItemManager>
{
    private int mSelectedPass = -1;

    public int pSelectedPass { get { return mSelectedPass; } }

    /// <summary>
    /// The pass id when it is unlocked (its PassInfo state is 0 or more), else -1. Selecting the
    /// same pass again gives the same answer.
    /// </summary>
    public int SelectPassItem(int passId)
    {
        int state;
        if (!DataCenter.Instance.PassData.PassInfo.TryGetValue(passId, out state) || state <= -1)
        {
            return -1;
        }
        mSelectedPass = passId;
        return passId;
    }
}
