/*
 * Holds the inputs for a get-prop display: two int-to-int dictionaries, an optional confirm
 * callback, a show-role flag and a title path, filled in by the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class TDGetPropContextInfo : AbstractStruct{
    public Dictionary<int, int> dictionary;
    public string Path;
    public System.Action mAction;
    public bool showRole;
    public Dictionary<int, int> rewardDic;
    public string TitleName;//礼包标题
    /// <summary>
    /// The title falls back to an image path string when no title is passed.
    /// </summary>
    public TDGetPropContextInfo(Dictionary<int, int> _dictionary, Dictionary<int, int> _rewardDic, System.Action confirmAction = null, bool _showRole = false, string _title = "Image/TDIcons/GetPanelTitle")
    {
        this.dictionary = _dictionary;
        this.mAction = confirmAction;
        this.showRole = _showRole;
        this.rewardDic = _rewardDic;
        this.TitleName = _title;
    }
}
