/*
 * Keeps one SectionDetail per section ID string, created on first request and reused until
 * ClearCache empties the dictionary. GetDetails never returns null, and a null ID makes the
 * Dictionary lookup throw ArgumentNullException.
 */
using System.Collections.Generic;

public class SectionDetailsCache
{
    private static object mLock = new object();
    private static SectionDetailsCache mInstance = null;
    private Dictionary<string, SectionDetail> mDictCacheGroup = new Dictionary<string, SectionDetail>();

    public SectionDetailsCache()
	{
	}

	public static SectionDetailsCache Instance
	{
		get
		{
			if (SectionDetailsCache.mInstance == null)
			{
				lock (SectionDetailsCache.mLock)
				{
					if (SectionDetailsCache.mInstance == null)
					{
						SectionDetailsCache.mInstance = new SectionDetailsCache();
					}
				}
			}
			return SectionDetailsCache.mInstance;
		}
	}

    /// <summary>
    /// 清除Cache
    /// </summary>
    public void ClearCache()
    {
        mDictCacheGroup.Clear();
    }

    /// <summary>
    /// A repeated ID returns the same instance, so changes made through one caller are seen by the
    /// next.
    /// </summary>
    public SectionDetail GetDetails(string sectionID)
    {
       if (mDictCacheGroup.ContainsKey(sectionID))
       {
           return mDictCacheGroup[sectionID];
       }
       SectionDetail sd = new SectionDetail();
       sd.pSectionID = sectionID;
       mDictCacheGroup.Add(sectionID, sd);
       return sd;
    }
}
