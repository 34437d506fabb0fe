/*
 * Button with two child objects, "On" and "Off". Only one of them is shown at a time, matching a
 * stored boolean that can be set directly or flipped on click.
 */
using UnityEngine;

public class UIButtonToggleDot : UIButton
{
	private const string ImgOnName = "On";
	private const string ImgOffName = "Off";
	private Transform ImgOnTf = null;
	private Transform ImgOffTf = null;
	private bool onEnableFlag = false;
	public bool OnEnableFlag
	{
		get
		{
			return onEnableFlag;
		}
		set
		{
			onEnableFlag = value;
		}
	}

	protected override void OnCreate()
	{
		base.OnCreate();
		ImgOnTf = this.transform.Find(ImgOnName);
		ImgOffTf = this.transform.Find(ImgOffName);
		if (ImgOnTf == null || ImgOffTf == null)
		{
			Debug.LogError("UIButtonToggleDot Havn't ImgOn And ImgOff Name");
		}
	}

	protected override bool OnInit()
	{
		return base.OnInit();
	}

	public bool RefreshToggle(bool flag)
	{
		// The flag is stored even if either child is missing, so the state stays right and only
		// the visuals are skipped.
		onEnableFlag = flag;
		if (ImgOnTf != null && ImgOffTf != null)
		{
			ImgOnTf.gameObject.SetActive(flag);
			ImgOffTf.gameObject.SetActive(!flag);
		}
		return onEnableFlag;

	}

	/// <summary>
	/// Flips the current state and returns the new value, e.g. false becomes true and "On" is
	/// shown.
	/// </summary>
	public bool ToggleClick()
	{
		return RefreshToggle(!onEnableFlag);
	}
}
