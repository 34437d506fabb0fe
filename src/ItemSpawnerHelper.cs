using UnityEngine;

/// <summary>
/// Layouts of the item groups that a SpawnerBase drops.
/// </summary>
public static class ItemSpawnerHelper
{
    public enum AlignMode
    {
        Linear,
        HalfCircle,
        LeftFirst,
        RightFirst,
        Spiral,
    }

    private const float ITEM_SPACING = 2f;
    private const float ARC_HEIGHT = 2.5f;

    /// <summary>
    /// Offset of item index of count from the spawner. Linear keeps the group's own layout
    /// (groupPos); the others lay the items out along +z: an arc over the lane, left lane then
    /// middle then right (or the reverse), or a weave across the lanes.
    /// </summary>
    public static Vector3 GetOffset(AlignMode mode, int index, int count, Vector3 groupPos)
    {
        float z = index * ITEM_SPACING;
        switch (mode)
        {
            case AlignMode.HalfCircle:
                {
                    float t = count > 1 ? (float)index / (count - 1) : 0.5f;
                    return new Vector3(0f, Mathf.Sin(t * Mathf.PI) * ARC_HEIGHT, z);
                }
            case AlignMode.LeftFirst:
                return new Vector3(LaneByThird(index, count) * RoadChecker.LANE_WIDTH, 0f, z);
            case AlignMode.RightFirst:
                return new Vector3(-LaneByThird(index, count) * RoadChecker.LANE_WIDTH, 0f, z);
            case AlignMode.Spiral:
                return new Vector3(Mathf.Sin(index * Mathf.PI / 4f) * RoadChecker.LANE_WIDTH, 0f, z);
            default:
                return groupPos;
        }
    }

    /// <summary>
    /// -1 for the first third of the items, 0 for the second, 1 for the last.
    /// </summary>
    private static int LaneByThird(int index, int count)
    {
        if (count <= 0)
        {
            return 0;
        }
        return Mathf.Clamp(index * 3 / count, 0, 2) - 1;
    }
}
