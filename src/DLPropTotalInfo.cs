using UnityEngine;

/// <summary>
/// One event sent through PropManager to its IProp listeners: its scope, its kind, a count (an
/// amount, a boss id or HP) and a world position.
/// </summary>
public class DLPropTotalInfo
{
    public UseInScope UseScope;
    public DLGameInfo EventType;
    public int count;
    public Vector3 pos;

    public DLPropTotalInfo(UseInScope scope, DLGameInfo eventType, int count, float x, float y, float z)
    {
        this.UseScope = scope;
        this.EventType = eventType;
        this.count = count;
        this.pos = new Vector3(x, y, z);
    }
}
