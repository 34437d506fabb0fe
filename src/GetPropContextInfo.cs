/*
 * Holds the data passed to reward code: an int-to-int map, a path, an image name, and an optional
 * listener and close callback.
 */
using System.Collections.Generic;
using DG.Tweening;

public class GetPropContextInfo : AbstractStruct
{
    public Dictionary<int, int> dictionary;
    public string ImgName;
    public string Path;
    public IOnGetRewardFinish mListener;
    public System.Action<bool> action;

    /// <summary>
    /// Only the map is required; the other arguments default to empty strings or null.
    /// </summary>
    public GetPropContextInfo(Dictionary<int, int> _dictionary, string path = "", string imgName = "", IOnGetRewardFinish listener = null, System.Action<bool> onClose = null)
    {
        dictionary = _dictionary;
        Path = path;
        ImgName = imgName;
        mListener = listener;
        action = onClose;
    }
}
