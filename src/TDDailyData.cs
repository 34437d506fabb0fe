/*
 * A daily task config row loaded from the TDDailyData XML, holding a rewardItem map of integer
 * pairs.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 日常任务数据配表。
/// </summary>
[Serializable]

public class TDDailyData : ConfigDataT<TDDailyData>
{

    public static readonly string fileName = "Data/XML/TDXML/TDDailyData";

    public Dictionary<int, int> rewardItem { get; set; } 
}
