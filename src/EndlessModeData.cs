/*
 * Describes one endless-mode record (skybox, background, road section, group name lists, run
 * rates) and picks a random record from the inherited dataMap. RandomData draws an index from the
 * key count and walks the keys in enumeration order to that position.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessModeData : ConfigDataT<EndlessModeData>
{
    public static readonly string fileName;
    private const string CONFIG_PATH = "Data/XML/EndlessModeData";
    static EndlessModeData()
    {
        fileName = CONFIG_PATH;
    }

    public int           id          { get; set; }
    public string        skyBox      { get; set; }
    public string        backGround  { get; set; }
    public int           roadSection { get; set; }
    public List<string>  count       { get; set; }
    public List<string>  startGroup  { get; set; }
    public List<string>  bossGroup   { get; set; }
    public int           randomnumber{get;set;}
    public float         runRate     { get; set; }
    public float         runRateMax  { get; set; }

    
    //获取随机地图数据
    public static EndlessModeData RandomData()
    {
        int dataMapCount = ConfigDataT<EndlessModeData>.dataMap.Keys.Count;
        // If dataMap is empty the loop below never runs and null is returned.
        int index = RandomHelper.GetRandom(dataMapCount);
        EndlessModeData randomData = null; 
        int count = 0; 
        foreach (int id in ConfigDataT<EndlessModeData>.dataMap.Keys) 
        {
            randomData = ConfigDataT<EndlessModeData>.dataMap[id];
            // Each record is assigned before the check, so with 3 keys and index 2 the third
            // record is returned; if index is never reached, the last record visited is returned.
            if (count == index)
                break;
            count++;
        }
        return randomData;
    }
}
