/*
 * Image box that finds an "Img" image child and a "Count" text child on creation. Its two InitInfo
 * overloads either store count, collected state and index, or fill the visible count and icon.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UGUI;

public class UIImageBoxDot : UIImage
{
	private const string ImgName = "Img";
	private const string CountName = "Count";
	protected UIImage ContentsImg;
	protected UIText Count;
	public int SpecID = 0;
	protected int index;
	public int Index
	{
		get
		{
			return index;
		}

		set
		{
			index = value;
		}
	}
	protected bool alreadyGetFlag;
	public bool AlreadyGetFlag
	{
		get
		{
			return alreadyGetFlag;
		}
		set
		{
			alreadyGetFlag = value;
		}
	}
	protected int Contentcount;
	protected override void OnCreate()
	{
		base.OnCreate();
        // The box is made active on creation.
        gameObject.SetActive(true);
		ContentsImg = this.GetElement<UIImage>(ImgName);
		Count = this.GetElement<UIText>(CountName);

		if(ContentsImg == null)
		{
			Debug.LogError("UIImageDot Havn't ContentsImg,Count,BackImg Name");
		}

		if(Count == null)
		{
			Debug.LogError("2UIImageDot Havn't ContentsImg,Count,BackImg Name");
		}
	}
	/// <summary>
	/// Virtual, so a subclass can react when the collected state changes. The base only records it.
	/// </summary>
	public virtual void AlreadyGet(bool flag)
	{
		AlreadyGetFlag = flag;
	}

	public void BeginAnimation(float time,Vector3 fromPos,Vector3 toPos)
	{

	}

    /// <summary>
    /// Stores values only. Nothing visible changes, and contextImg and the tip arguments are not
    /// read here.
    /// </summary>
    public virtual void InitInfo(int count, string contextImg, bool flag, int _index, string TipText = "", bool btnTipUse = true)
	{
		Contentcount = count;
		AlreadyGet(flag);
		Index = _index;
	}

    /// <summary>
    /// A count of exactly "0" hides the count label; any other string, even "00", is shown as
    /// given.
    /// </summary>
    public void InitInfo(string _count, string _contextImg, int _specID)
    {
        if(_count.Equals("0"))
        {
            Count.gameObject.SetActive(false);
        }
        else
        {
            Count.SetText(_count);
            Count.gameObject.SetActive(true);
        }
        
        // The icon name is resolved under the Image/DLCommon folder, e.g. "coin" loads
        // "Image/DLCommon/coin".
        ContentsImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder( string.Format("Image/DLCommon/{0}",_contextImg)));
    }
}
