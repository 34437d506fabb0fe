using UnityEngine;

/// <summary>
/// 数据
/// </summary>
public class GoPathData {
	/// <summary>
	/// Points the path follows, with time as the total duration.
	/// </summary>
	public Vector3[] pathPoints;
	public float time;
}
