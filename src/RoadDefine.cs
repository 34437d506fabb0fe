using UnityEngine;
/// <summary>
/// 跑道常量
/// </summary>
public class RoadDefine
{
    /// <summary>
    /// 跑道宽度
    /// </summary>
    public const float ROAD_SIDE_WIDTH = 2.5f;

    /// <summary>
    /// 跑道中心到边的距离
    /// </summary>
    public const float ROAD_SIDE_CENTER = 2.5f;

    /// <summary>
    /// This many road pieces are built ahead of the runner.
    /// </summary>
    public const int PRECREATE_ROAD_COUNT = 2;
    /// <summary>
    /// 跑道缓存池上限
    /// </summary>
    public const int ROAD_MAX_COUNT = 21;


    /// <summary>
    /// Road pool limit for lottery sections.
    /// </summary>
    public const int ROAD_MAX_COUNT_LOTTERY = 3;

    /// <summary>
    /// 跑道需要回收的距离
    /// </summary>
    public const float ROAD_RECYCLE_DISTANCE = 20f;

    /// <summary>
    /// 每次切换跑道的时间
    /// </summary>
    public const float ROAD_CHANGE_LINE_TIME = 0.30f;

    /// <summary>
    /// 道具收集距离
    /// </summary>
    public const float ITEM_COLLECTION_DISTANCE = 6.25f;

    /// <summary>
    /// 磁铁收集距离
    /// </summary>
    public const float MAGENT_COLLECTION_DISTANCE = 20f * 20f;

    /// <summary>
    /// 怪爬坡的重力参数
    /// </summary>
    public const float DEFAULT_MONSTER_GRAVITY = 10.0f;

    /// <summary>
    /// 礼包收集距离
    /// </summary>
    public const float GIFT_COLLECTION_DISTANCE = 10f * 10f;
}
