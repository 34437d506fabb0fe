/// <summary>
/// Called by Timer when its time is up, with the timer's parameters.
/// </summary>
public delegate void OnTimeFinishCallBack(ParamTable table);
