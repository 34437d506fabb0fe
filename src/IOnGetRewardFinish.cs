/// <summary>
/// Told when a reward has been handed out and its panel closed.
/// </summary>
public interface IOnGetRewardFinish
{
    void onFinish();
}
