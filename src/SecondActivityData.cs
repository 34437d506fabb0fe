/*
 * One row of the SecondActivityData XML table, read through ConfigDataT: an id and a Reward map of
 * integer pairs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecondActivityData : ConfigDataT<SecondActivityData>
{
    const string CONFIG_PATH = "Data/XML/SecondActivityData";
    public static readonly string fileName = CONFIG_PATH;
    public int id { get; set; }
    public Dictionary<int, int> Reward { get; set; }

}
