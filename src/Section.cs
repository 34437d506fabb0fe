using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A pooled track section. Its roads are built at once from section data. Its items are kept as
/// spawn records and are only instantiated once the running role comes within range.
/// </summary>
public class Section : MonoBehaviour
{
    string mOriginalName = string.Empty;

    string mSectionName = string.Empty;
    public string pSectionName
    {
        get { return mSectionName; }
    }

    List<RoadBase> mRoadList = new List<RoadBase>();
    public List<RoadBase> pRoadList
    {
        get { return mRoadList; }
    }

    /// <summary>
    /// mItemContentList holds item records that are not yet due. SectionLateUpdate moves records
    /// within 120 units ahead of the role into mPendingCreateItemList, and the CreateItem coroutine
    /// drains that list one record per frame.
    /// </summary>
    List<ItemContentStru> mItemContentList = new List<ItemContentStru>();
    List<ItemContentStru> mPendingCreateItemList = new List<ItemContentStru>();
    List<ItemBase> mItemList = new List<ItemBase>();
    public List<ItemBase> pItemList
    {
        get { return mItemList; }
    }

    /// <summary>
    /// While this is set, RemoveItem queues into mDelItemList instead of changing mItemList. Items
    /// removed during the update loop therefore do not shift the indices being walked.
    /// </summary>
    bool mLockUpdateItemList = false;
    List<ItemBase> mDelItemList = new List<ItemBase>();
    private void OnEnable()
    {
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// Show restarts the spawn coroutine because Hide stops all coroutines. Each call starts
    /// another CreateItem loop, so Show should follow a Hide.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        for (int i = 0; i < mItemList.Count; ++i)
        {
            mItemList[i].Show();
        }
        CreateSectionItem();
    }
    public void Hide()
    {
        StopAllCoroutines();
        this.gameObject.SetActive(false);
        for (int i = 0; i < mItemList.Count; ++i)
        {
            mItemList[i].Hide();
        }
    }
    /// <summary>
    /// Null items and items not in the list are ignored. An item already queued for deferred
    /// removal is not queued twice.
    /// </summary>
    public void RemoveItem(ItemBase item)
    {
        if (null == item)
        {
            return;
        }
        if (mItemList.Contains(item))
        {
            if (mLockUpdateItemList)
            {
                if (!mDelItemList.Contains(item))
                {
                    mDelItemList.Add(item);
                }
            }
            else
            {
                mItemList.Remove(item);
            }
        }
    }
    public void AddItem(ItemBase item)
    {
        if (null == item)
        {
            return;
        }
        if (!mItemList.Contains(item))
        {
            mItemList.Add(item);
        }
    }
    /// <summary>
    /// Only items, roads and reborn points are cleared here. Pending item records are cleared by
    /// Recycle, so a pooled section should be recycled before it is initialised again.
    /// </summary>
    public bool InitByID(string sectionType, string ID, int index)
    {
        mOriginalName = transform.name;
        mItemList.Clear();
        mRoadList.Clear();
        mRoadSafeRebornPointList.Clear();
        mSectionName = sectionType;

        GenerateSectionByID(ID, index);
        DealStartEnd();
        return true;
    }
    public Transform mStartPosition;
    public Transform mEndPosition;
    public Transform mDeadPosition;
    /// <summary>
    /// This needs at least one road. With an empty mRoadList, startList[0] throws before the Count
    /// check further down is reached.
    /// </summary>
    private void DealStartEnd()
    {
        List<Transform> startList = new List<Transform>();
        List<Transform> endList = new List<Transform>();
        for (int i = 0; i < mRoadList.Count; ++i)
        {
            RoadBase road = mRoadList[i];
            startList.Add(road.startPointTransform);
            endList.Add(road.endPointTransform);
        }
        float minStart = startList[0].position.z;
        int minStartIndex = 0;
        for (int i = 1; i < startList.Count; ++i)
        {
            if (startList[i].position.z < minStart)
            {
                minStart = startList[i].position.z;
                minStartIndex = i;
            }
        }
        mStartPosition = startList[minStartIndex];

        float maxEnd = endList[0].position.z;
        int maxEndIndex = 0;
        for (int i = 0; i < endList.Count; ++i)
        {
            if (endList[i].transform.position.z > maxEnd)
            {
                maxEnd = endList[i].transform.position.z;
                maxEndIndex = i;
            }
        }
        mEndPosition = endList[maxEndIndex];
        if (mRoadList.Count > 0)
        {
            mDeadPosition = mRoadList[0].deadPointTransform;
        }
    }

    private Transform GetChildByName(Transform trans, string name)
    {
        for (int i = 0; i < trans.childCount; ++i)
        {
            if (trans.GetChild(i).name == name)
            {
                return trans.GetChild(i);
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the section to its pooled state. Every item is recycled with Recycle(false) and
    /// every road is recycled, all item records are dropped, and the name that InitByID overwrote
    /// is restored.
    /// </summary>
    public void Recycle()
    {
        StopAllCoroutines();
        for (int i = 0; i < mItemList.Count; ++i)
        {
            mItemList[i].Recycle(false);
        }
        mItemList.Clear();
        mMonsterList.Clear();

        mDelItemList.Clear();
        mLockUpdateItemList = false;

        for (int i = 0; i < mRoadList.Count; ++i)
        {
            mRoadList[i].Recycle();
        }
        mRoadList.Clear();

        mItemContentList.Clear();
        mPendingCreateItemList.Clear();

        this.transform.name = mOriginalName;
    }
    /// <summary>
    /// Only acts on items within 30 units along z. The current role's skill must be 9501 and its
    /// level must have reached that role's skillLockGrade. Any item id other than 70004 is left
    /// alone.
    /// </summary>
    void ConversionCheckItem(float dis, ItemBase item, Transform roleHost)
    {
        if (Mathf.Abs(dis) > 30 
            || ConfigDataT<TDRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].skillID != 9501
            || DataCenter.Instance.RoleDataHandle.RoleLevelDic[DataCenter.Instance.RoleDataHandle.curRoleID] < ConfigDataT<TDRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].skillLockGrade)
        {
            return;
        }
        if (item.mId == (int)EnumDataDef.TDPropDataName.SpecStar_Jinxing)
        {
            // The new item takes over section membership before the old transform goes back to the
            // item pool. RemoveItem runs inside the locked update loop, so the old item stays in
            // mItemList until EndUpdateItem.
            Transform add = SpawnManager.Instance.SpawnItem(SpawnManager.EPATH.Conversion.ToString(), "70003", 5);
            if (add != null)
            {
                ItemBase addItem = add.GetComponent<ItemBase>();
                if (null != addItem)
                {
                    addItem.Init();
                    if (item.pParentSection != null)
                    {
                        item.pParentSection.AddItem(addItem);
                        addItem.SetParentSection(item.pParentSection);
                        item.pParentSection.RemoveItem(item);
                    }
                }
                add.parent = item.transform.parent;
                add.position = item.transform.position;
                add.Rotate(new Vector3(0, 0, 0));
                add.localScale = Vector3.one;
                PoolsManager.Instance.ReturnPrfabToPool(PoolType.ItemPool.ToString(), item.transform);
            }
        }
    }
    /// <summary>
    /// The thresholds are squared distances: 6.25 is 2.5 units, 100 is 10 units and 400 is 20
    /// units. Magnet or dash widens the default pull range from 2.5 to 20 units, but collection
    /// still needs 2.5.
    /// </summary>
    void EatItem(Vector3 dis, ItemBase ib, Transform roleHost)
    {
        float sqrPullRange = RoadDefine.ITEM_COLLECTION_DISTANCE;
        if (GameData.Instance.magnetTime > 0)
        {
            sqrPullRange = RoadDefine.MAGENT_COLLECTION_DISTANCE;
        }
        if (GameData.Instance.DashTime > 0)
        {
            sqrPullRange = RoadDefine.MAGENT_COLLECTION_DISTANCE;
        }
        float sqrLen = dis.sqrMagnitude;
        switch (ib.pItemType)
        {
            // BattleSpace items trigger on z distance alone, within 2.5 units either side.
            case EItemType.BattleSpace:
                if (Mathf.Abs(dis.z) < 2.5f)
                {
                    ib.GetItem(sqrLen);
                }
                break;
            case EItemType.Monster:
                break;
            case EItemType.Obstacle:
                ib.GetItem(dis);
                break;
            // Gifts are pulled from 10 units whether or not magnet or dash is active.
            case EItemType.Gift:
                if (sqrLen <= RoadDefine.GIFT_COLLECTION_DISTANCE)
                {
                    ib.UseAbsorbAnim(roleHost, 0f, 0.6f);
                    if (sqrLen <= RoadDefine.ITEM_COLLECTION_DISTANCE)
                    {
                        ib.GetItem(sqrLen);
                    }
                }
                break;
            default:
                if (sqrLen <= sqrPullRange)
                {
                    ib.UseAbsorbAnim(roleHost, 0f, 0.6f);
                    if (sqrLen <= RoadDefine.ITEM_COLLECTION_DISTANCE)
                    {
                        ib.GetItem(sqrLen);
                    }
                }
                break;
        }
    }
    void BeginUpdateItem()
    {
        mLockUpdateItemList = true;
    }
    /// <summary>
    /// Applies the removals deferred during the locked loop. It must run after every
    /// BeginUpdateItem, or those items stay in mItemList.
    /// </summary>
    void EndUpdateItem()
    {
        mLockUpdateItemList = false;
        if (mDelItemList.Count > 0)
        {
            for (int i = 0; i < mDelItemList.Count; ++i)
            {
                if (mItemList.Contains(mDelItemList[i]))
                {
                    mItemList.Remove(mDelItemList[i]);
                }
            }
            mDelItemList.Clear();
        }
    }
    public List<Transform> mRoadSafeRebornPointList = new List<Transform>();
    void GenerateRoadGroupObjectByID(string ID, List<OffsetUnit> offsetInfo,string skinId,GameObject parent)
    {
        List<ItemContentStru> itemInfoList = RoadGroupData.Instance.GetContentList(int.Parse(ID));
        for (int i = 0; i < itemInfoList.Count; ++i)
        {
            ItemContentStru info = itemInfoList[i];
            for (int j = 0; j < offsetInfo.Count; ++j)
            {
                if (i == offsetInfo[j].index)
                {
                    info.pos += offsetInfo[j].offset;
                    break;
                }
            }
        }
        // Roads are placed under the group object in group-local space. Their safe reborn points
        // are collected for GetNearestRebornPosition.
        for (int i = 0; i < itemInfoList.Count; ++i)
        {
            ItemContentStru info = itemInfoList[i];
            Transform roadTransform = SpawnManager.Instance.SpawnRoad(mSectionName, info.id, 5);
            RoadBase road = roadTransform.GetComponent<RoadBase>();
            roadTransform.parent = parent.transform;
            roadTransform.localPosition = info.pos;
            roadTransform.localRotation = info.rotate;

            mRoadList.Add(road);
            road.Init();
            if (road.roadSafeRebornPoint != null)
            {
                mRoadSafeRebornPointList.AddRange(road.roadSafeRebornPoint);
            }
        }
    }
    /// <summary>
    /// Item groups are not instantiated here. Their members are flattened into mItemContentList
    /// with positions relative to this section, while roads are spawned immediately.
    /// </summary>
    void GenerateSectionByID(string ID, int index)
    {
        List<ItemContentStru> info = SectionData.Instance.GetContentList(int.Parse(ID));
        GameObject parent = this.gameObject;
        // The name becomes "<type>_Section:<ID>_<index>". CreateEndlessSectionManager keys its
        // recorded positions by this name.
        parent.name = mSectionName = mSectionName + "_Section:" + ID + "_" + index;
        for (int i = 0; i < info.Count; ++i)
        {
            ItemContentStru item = info[i];
            
            GameObject group = new GameObject();
            group.name = item.mType + ":" + i;
            switch (item.mType)
            {
                case ESECTION_DATA_TYPE.ItemGroup:
                    {
                        List<ItemContentStru> itemGroupInfo = ItemGroupData.Instance.GetContentList(int.Parse(item.prefabName));
                        if (itemGroupInfo != null)
                        {
                            for (int l = 0; l < itemGroupInfo.Count; ++l)
                            {
                                ItemContentStru groupItemData = new ItemContentStru();
                                groupItemData.Clone(itemGroupInfo[l]);
                                // Example: a member at (0,0,5), in a group placed at (1,0,20),
                                // with offset (0,1,0) for its index, ends up at (1,1,25).
                                groupItemData.pos += item.pos + (l < item.offsetInfo.Count ? item.offsetInfo[l].offset : Vector3.zero);
                                groupItemData.rotate = groupItemData.rotate * item.rotate;
                                mItemContentList.Add(groupItemData);
                            }
                        }
                    }
                    break;
                case ESECTION_DATA_TYPE.RoadGroup:
                    {
                        GenerateRoadGroupObjectByID(item.prefabName, item.offsetInfo,item.skinId,group);
                    }
                    break;
                default:
                    Logger.Error("error Data");
                    continue;
            }
            group.transform.parent = parent.transform;
            group.transform.localPosition = item.pos;
            group.transform.localRotation = item.rotate;
        }
    }
    /// <summary>
    /// Returned when there is no running role or no reborn point.
    /// </summary>
    public static Vector3 MAX_REBORN_POSITION = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
    public Vector3 GetNearestRebornPosition()
    {
        if (mRoadSafeRebornPointList == null)
        {
            return MAX_REBORN_POSITION;
        }
        Role role = RoleService.Instance.GetRunningRole();
        if (null == role)
        {
            return MAX_REBORN_POSITION;
        }
        // Distance to the sentinel squares to infinity, so any real point is closer. With no
        // points, the sentinel itself is returned.
        float minLen = (role.GetPos() - MAX_REBORN_POSITION).sqrMagnitude;
        Vector3 pos = MAX_REBORN_POSITION;
        for (int i = 0; i < mRoadSafeRebornPointList.Count; ++i)
        {
            float len = (role.GetPos() - mRoadSafeRebornPointList[i].position).sqrMagnitude;
            if (minLen > len)
            {
                minLen = len;
                pos = mRoadSafeRebornPointList[i].position;
            }
        }
        return pos;
    }
    public void CreateSectionItem()
    {
        StartCoroutine(CreateItem());
    }
    public void SectionUpdate(float deltaTime)
    {

    }
    /// <summary>
    /// Order matters here. Items are updated and checked inside the lock, deferred removals are
    /// then applied, and only after that are records up to 120 units ahead on z queued. Example:
    /// with the role at z 50 and the section at z 0, records with pos.z between 50 and 170 are
    /// queued.
    /// </summary>
    public void SectionLateUpdate(float deltaTime)
    {
        Role role = RoleService.Instance.GetRunningRole();
        if (null == role)
        {
            return;
        }
        Transform roleTransform = role.transform;
        BeginUpdateItem();
        {
            for (int i = 0; i < mItemList.Count; ++i)
            {
                mItemList[i].ItemUpdate(deltaTime);
                Vector3 dis = roleTransform.position - mItemList[i].transform.position;
                EatItem(dis, mItemList[i], roleTransform);
                ConversionCheckItem(dis.z,mItemList[i], roleTransform);
            }
        }
        EndUpdateItem();
        for (int i = 0; i < mItemContentList.Count; ++i)
        {
            if ((roleTransform.position.z + 120) > (mItemContentList[i].pos.z + this.transform.position.z))
            {
                if (roleTransform.position.z < (mItemContentList[i].pos.z + this.transform.position.z))
                {
                    mPendingCreateItemList.Add(mItemContentList[i]);
                }
            }
        }
        // Queued records are taken out of mItemContentList so each one is queued only once.
        for (int i = 0; i < mPendingCreateItemList.Count;++i)
        {
            if (mItemContentList.Contains(mPendingCreateItemList[i]))
            {
                mItemContentList.Remove(mPendingCreateItemList[i]);
            }
        }
    }
    /// <summary>
    /// At most one pending item is spawned per frame. Records that fail to spawn or lack an
    /// ItemBase are dropped, not retried.
    /// </summary>
    IEnumerator CreateItem()
    {
        while (true)
        {
            if (mPendingCreateItemList.Count > 0)
            {
                ItemContentStru itemData = mPendingCreateItemList[0];
                Transform newT = SpawnManager.Instance.SpawnItem(mSectionName, itemData.id, 5);
                if (null == newT)
                {
                    mPendingCreateItemList.RemoveAt(0);
                    yield return new WaitForEndOfFrame();
                    continue;
                }
                // Items are unparented and placed in world space from section-local records.
                // Moving the section later does not move items already spawned.
                newT.parent = null;
                newT.hideFlags = HideFlags.HideInHierarchy;
                ItemBase ib = newT.GetComponent<ItemBase>();
                if (null == ib)
                {
                    mPendingCreateItemList.RemoveAt(0);
                    yield return new WaitForEndOfFrame();
                    continue;
                }
                ib.SetParentSection(this);
                ib.Init();
                newT.position = itemData.pos + this.transform.position;
                newT.rotation = itemData.rotate;
                newT.localScale = itemData.scale;
                // Monsters go to mMonsterList and MonsterManager rather than mItemList, so
                // SectionLateUpdate never eats or converts them.
                if (ib.pItemType == EItemType.Monster)
                {
                    MonsterManager.Instance.RegisterMonster(ib as MonsterBase);
                    mMonsterList.Add(ib as MonsterBase);
                }
                else
                {
                    mItemList.Add(ib);
                }
                mPendingCreateItemList.RemoveAt(0);
            }
            yield return new WaitForEndOfFrame();
        }
    }

    List<MonsterBase> mMonsterList = new List<MonsterBase>();
    public List<MonsterBase> pMonsterList
    {
        get { return mMonsterList; }
    }
}
