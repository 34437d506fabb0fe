/*
 * Holds one boss attack step: id, positions and timing values.
 */
using UnityEngine;

public class AttackActionData
{
    public int atkId;

    public Vector3 localPos;

    public Vector3 bossLocalPos;//boss相对于地图的坐标

    public float timeKey;

    public float waitForNext;
}
