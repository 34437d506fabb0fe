/*
 * Wraps one spawned Section prefab: places it so its start marker sits at a given point, records
 * the enter and leave points, and tells registered listeners when the running role crosses them.
 * CreateSectionObject spawns and initialises the Section, and SetPosition must run before
 * pLeavePosition is meaningful, since it captures the markers only after the move. Each late
 * update compares the role's z with both points and fires each event at most once, while the
 * section's own update runs only after entry.
 */
using UnityEngine;

public class SectionObject : ObjectBase
{
    private const string SECTION_OBJECT_PATH = "Prefabs/Section";

    /// Section的ID
    private uint mSectionId = 0;

    /// 进入状态
    private bool mIsEnter = false;

    /// 离开状态
    private bool mIsLeave = false;

    /// 进入Section的标志位置
    private Vector3 mEnterPosition = Vector3.zero;

    /// 离开Section的标志位置
    private Vector3 mLeavePosition = Vector3.zero;

    /// Section对象(管理一个section)
    private Section mSection = null;

    /// <summary>
    /// Holds the managers that created this section, added through RegisterNotify.
    /// </summary>
    private NotifyList<ISectionNotify> mNotifyList = new NotifyList<ISectionNotify>();


    public SectionObject()
    {

    }

    public uint pSectionId
    {
        get {return mSectionId;}
    }

    public Vector3 pEnterPosition
    {
        get{ return mEnterPosition;}
    }

    public Vector3 pLeavePosition
    {
        get{ return mLeavePosition;}
    }

    /// <summary>
    /// Section的对象
    /// </summary>
    public Section pSection
    {
        get { return mSection; }
    }

    /// <summary>
    /// 创建Section对象
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public static SectionObject CreateSectionObject(string ID,string sectionStartName,int sectionIndex)
    {
        // The spawned transform is detached to the scene root; null is returned when spawning
        // fails, the Section component is missing or InitByID fails.
        Transform trans = SpawnManager.Instance.SpawnItemByPath(SECTION_OBJECT_PATH, 5);
        if (null == trans)
            return null;

        trans.parent = null;
        Section section = trans.GetComponent<Section>();
        if (null == section)
            return null;
        if (false == section.InitByID(sectionStartName, ID,sectionIndex))
            return null;

        SectionObject so = new SectionObject();
        // The section index becomes the id reported in enter and leave events.
        so.SetSection(section, (uint)sectionIndex);
        return so;
    }

    public void Show()
    {
        if (null != mSection)
            this.mSection.Show();
    }

    public void Hide()
    {
        if (null != mSection)
            this.mSection.Hide();
    }

    /// <summary>
    /// 设置Section其实位置到给定坐标
    /// </summary>
    /// <param name="pos"></param>
    public void SetPosition(Vector3 pos)
    {
        // Moves the whole section so its start marker lands on pos. For example, a root at (0,0,0)
        // and a marker at (0,0,-5) give offset (0,0,5); for pos (0,0,100) the root goes to
        // (0,0,105) and the marker ends at (0,0,100). Assigning the marker again after moving the
        // root pins it to pos even if it moved with the root.
        if (null != mSection)
        {
            Transform sectionTrans = mSection.transform;
            Transform startPosition = mSection.mStartPosition;
            Vector3 offset = sectionTrans.position - startPosition.position;            // 计算偏移值

            startPosition.position = pos;

            sectionTrans.position = startPosition.position + offset;                    // 位置加上偏移值
            startPosition.position = pos;

            // Enter and leave points are read after the move, and section items are created only
            // once the section is in place.
            SetEnterPosition(mSection.mStartPosition.position);                         // 设置进入点
            SetLeavePosition(mSection.mEndPosition.position);                           // 设置离开点

            mSection.CreateSectionItem();
        }
    }

    public void SetSection(Section section,uint sectionIndex)
    {
        mSectionId = sectionIndex;
        mSection = section;
    }

    public void SetEnterPosition(Vector3 enterPosition)
    {
        mEnterPosition = enterPosition;
    }

    public void SetLeavePosition(Vector3 leavePosition)
    {
        mLeavePosition = leavePosition;
    }

    public void RegisterNotify(ISectionNotify listener)
    {
        mNotifyList.AddListener(listener);
    }

    public void UnregisterNotify(ISectionNotify listener)
    {
        mNotifyList.RemoveListener(listener);
    }

    /// <summary>
    /// The section's own logic runs only after the role has entered.
    /// </summary>
    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (mIsEnter && null != this.mSection)
        {
            this.mSection.SectionUpdate(deltaTime);
        }
    }

    protected override void OnLateUpdate(float deltaTime)
    {
        base.OnLateUpdate(deltaTime);

        // Enter and leave state is checked every frame before the section's late update, whether
        // or not the role has entered.
        CalculateSectionState();

        if (null != this.mSection)
        {
            this.mSection.SectionLateUpdate(deltaTime);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (null != this.mSection)
        {
            this.mSection.Recycle();
        }
    }

    /// <summary>
    /// 计算进入离开Section的事件,触发相应的Observer
    /// </summary>
    private void CalculateSectionState()
    {
        // Both flags are one-shot, so each event fires at most once per SectionObject. Enter fires
        // when the role's z reaches the enter z; leave waits until it is 20 past the leave z, so a
        // leave z of 100 fires at z 120. Both can fire in one frame if the role moves far enough.
        if (null == RoleService.Instance.GetRunningRole())
            return;

        Vector3 pos = RoleService.Instance.GetRunningRole().GetPos();
        if (pos.z >= mEnterPosition.z && false == mIsEnter)     // 已经进入
        {
            mIsEnter = true;
            NotifyEnterSection();
        }
        if ((pos.z >= mLeavePosition.z + 20) && false == mIsLeave)     // 已经离开
        {
            mIsLeave = true;
            NotifyLeaveSection();
        }
    }

    private void NotifyEnterSection()
    {
        // Each listener receives this section's id, with the calls bracketed by BeginNotify and
        // EndNotify; a manager reacts by appending its next section.
        mNotifyList.BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
        {
            mNotifyList[i].onEnterSection(this.mSectionId);
        }
        mNotifyList.EndNotify();
    }

    private void NotifyLeaveSection()
    {
        // A manager listener reacts by recycling its oldest section.
        mNotifyList.BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
        {
            mNotifyList[i].onLeaveSection(this.mSectionId);
        }
        mNotifyList.EndNotify();
    }
}
