/// <summary>
/// Called by Timer at each interval, with the timer's parameters.
/// </summary>
public delegate void OnTimeIntervalCallBack(ParamTable table);
