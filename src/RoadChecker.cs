using UnityEngine;

/// <summary>
/// The role's road: the centre of the three lanes (x of the middle lane) and the lane positions
/// around it.
/// </summary>
public class RoadChecker
{
    public const float LANE_WIDTH = 2.5f;
    public const int MIN_LANE = -1;
    public const int MAX_LANE = 1;

    private Vector3 mRoadPos = Vector3.zero;

    public Vector3 pRoadPos
    {
        get { return mRoadPos; }
    }

    /// <summary>
    /// Takes pos as the middle lane of the road.
    /// </summary>
    public void ResetRoadPos(Vector3 pos)
    {
        mRoadPos = pos;
    }

    public float GetLaneX(int lane)
    {
        return mRoadPos.x + Mathf.Clamp(lane, MIN_LANE, MAX_LANE) * LANE_WIDTH;
    }
}
