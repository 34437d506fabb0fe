/*
 * Builds scene placement data per section id: each row's Content string is parsed into a list of
 * ItemContentStru records (type, prefab name, position, rotation, optional offsets and skin id)
 * kept in mDictContent. The singleton passes the CSV path to InitData when first created.
 * OnInitData, overriding the IData hook, does the parsing, RefreshData clears and parses again,
 * and GetContentList returns the lists.
 */
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

public class SectionData : IData {
    //存储所有场景物件的坐标信息
    private const string CONFIG_PATH = "Data/Config/Level/SectionConfig/SectionConfig.csv";
    private static SectionData instance = null;

    private Dictionary<int, List<ItemContentStru>> mDictContent = new Dictionary<int, List<ItemContentStru>>();
    private SectionData() {
        InitData(CONFIG_PATH);
    }

    /// <summary>
    /// The instance is created on first access, which is also when the CSV is first read.
    /// </summary>
    public static SectionData Instance {
        get {
            if (instance == null) {
                instance = new SectionData();
            }
            return SectionData.instance;
        }
    }

    //重新加载场景数据
    public void RefreshData() {
        // mDictContent is emptied first so every list is parsed again from the current file.
        mDictContent.Clear();
        InitData(CONFIG_PATH);
    }

    //格式如[290001]{ItemGruopGO:EG_Waterfall_06^98.42*111.93*23.12^0*0.68*0*0.73|ItemGruopGO:EG_Waterfall_05^83.8*111.93*14.1^0*0.68*0*0.73|ItemGruopGO:EG_Grass_Flower_04^89.5*127*19.1^0*-64.7*0*76.2}
    public string GetContent(int Id) {
        return GetProperty("Content", Id);
    }

    /// <summary>
    /// base.OnInitData runs first; IDList and GetProperty come from the IData base. A row with
    /// empty Content logs an error and gets no entry.
    /// </summary>
    protected override void OnInitData() {
        base.OnInitData();
        int id = 0;

        for (int i = 0; i < IDList.Count; i++) {
            id = IDList[i];
            string cont = GetContent(id);
            if (string.IsNullOrEmpty(cont)) {
                Logger.Error("string null ID-" + id);
            } else {
                List<ItemContentStru> list = new List<ItemContentStru>();
                // Items are split on '|' and fields on '^'. Field 0 is type:prefab, 1 is x*y*z, 2
                // is the rotation as x*y*z*w, 3 holds optional offsets and 4 an optional skin id.
                // From the sample, EG_Waterfall_06 gets position (98.42, 111.93, 23.12) and
                // rotation (0, 0.68, 0, 0.73).
                string[] arrItemCont = cont.Split('|');
                for (int j = 0; j < arrItemCont.Length; j++) {
                    string[] arr = arrItemCont[j].Split('^');
                    ItemContentStru item = new ItemContentStru();
                    string[] typeAndName = arr[0].Split(':');
                    // A type matching none of the three strings leaves mType at its default value.
                    if (typeAndName[0] == "ItemGruopGO") {
                        item.mType = ESECTION_DATA_TYPE.ItemGroup;
                    } else if (typeAndName[0] == "RoadGroup") {
                        item.mType = ESECTION_DATA_TYPE.RoadGroup;
                    } else if (typeAndName[0] == "SceneryGruopGO") {
                        item.mType = ESECTION_DATA_TYPE.SceneryGroup;
                    }
                    item.prefabName = typeAndName[1];
                    string[] strPos = arr[1].Split('*');
                    // InvariantCulture keeps '.' as the decimal mark whatever the device locale.
                    item.pos = new Vector3(float.Parse(strPos[0], CultureInfo.InvariantCulture), float.Parse(strPos[1], CultureInfo.InvariantCulture), float.Parse(strPos[2], CultureInfo.InvariantCulture));
                    string[] strRotation = arr[2].Split('*');

                    item.rotate = new Quaternion(float.Parse(strRotation[0], CultureInfo.InvariantCulture), float.Parse(strRotation[1], CultureInfo.InvariantCulture),
                        float.Parse(strRotation[2], CultureInfo.InvariantCulture), float.Parse(strRotation[3], CultureInfo.InvariantCulture));
                    // An offset field such as [i*x*y*z/i*x*y*z] has its brackets stripped and is
                    // split on '/'; blank units and units without '*' are skipped. An empty field
                    // 3 still gives an empty list, while an item with only three fields leaves
                    // offsetInfo unset.
                    if(arr.Length>3){
                        List<OffsetUnit> lstOffset = new List<OffsetUnit>();
                        string strOffsetInfo=arr[3];
                        if(!string.IsNullOrEmpty(arr[3])){
                            strOffsetInfo = strOffsetInfo.Replace("[", string.Empty);
                            strOffsetInfo = strOffsetInfo.Replace("]", string.Empty);
                            string[] offsetunit = strOffsetInfo.Split("/"[0]);
                            for(int k = 0; k < offsetunit.Length; k++){
                                if(string.IsNullOrEmpty(offsetunit[k])){
                                    continue;
                                }
                                OffsetUnit unit=new OffsetUnit();
                                string[] unitInfo = offsetunit[k].Split('*');
                                if(unitInfo.Length==1){
                                    continue;
                                }   
                                unit.index = int.Parse(unitInfo[0]);
                                unit.offset = new Vector3(float.Parse(unitInfo[1], CultureInfo.InvariantCulture), float.Parse(unitInfo[2], CultureInfo.InvariantCulture), float.Parse(unitInfo[3], CultureInfo.InvariantCulture));
                                lstOffset.Add(unit);
                            }
                        }
                        item.offsetInfo = lstOffset;
                    }
                    if (arr.Length > 4) 
                        item.skinId = arr[4];
                    
                    list.Add(item);
                    // The list is stored when the first item is added and keeps filling through
                    // the same reference, so the stored list ends up with every item. The guard
                    // keeps later items from calling Add with an existing key, which would throw.
                    if (!mDictContent.ContainsKey(id)) {
                        mDictContent.Add(id, list);
                    }
                }

            }
        }
    }

    /// <summary>
    /// Returns null for unknown ids and for ids whose Content was empty.
    /// </summary>
    public List<ItemContentStru> GetContentList(int Id) {
        if (mDictContent.ContainsKey(Id))
            return mDictContent[Id];
        return null;
    }

}
