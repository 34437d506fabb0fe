/*
 * One row of the 7DaysData XML table: an id, a reward map of integer pairs and tip text.
 */
using UnityEngine;
using System.Collections.Generic;

public class SDaysData : ConfigDataT<SDaysData>
{
    const string CONFIG_PATH = "Data/XML/7DaysData";
    public static readonly string fileName = CONFIG_PATH;
    public int id { get; set; }
    public Dictionary<int, int> reward { get; set; }
    public string tips { get; set; }
}
