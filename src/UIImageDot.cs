/*
 * Image that finds a child named "Img" and shows or hides it on request.
 */
using UnityEngine;
using UnityEngine.UI;
using UGUI;

public class UIImageDot : UIImage
{
	private const string ImgName = "Img";
	public Transform ChildImg = null;
	protected override void OnCreate()
	{
		base.OnCreate();
		this.gameObject.SetActive(true);
		ChildImg = this.transform.Find(ImgName);
		if(ChildImg == null)
		{
			Debug.LogError("UIImageDot Havn't Img Name");
		}
	}


	/// <summary>
	/// Does nothing if the "Img" child was not found.
	/// </summary>
	public void ShowAndHide(bool flag)
	{
		if(ChildImg != null)
		{
			ChildImg.gameObject.SetActive(flag);
		}
	}

	public void BeginAnimation(float time,Vector3 fromPos,Vector3 toPos)
	{

	}



}
