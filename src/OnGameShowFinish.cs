/// <summary>
/// Called by GameShowUnit when its show has finished.
/// </summary>
public delegate void OnGameShowFinish();
