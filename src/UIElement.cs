/*
 * UI element whose raycast blocking is switched through a CanvasGroup on its root object, with
 * position set through the RectTransform.
 */
using UnityEngine.UI;
using UnityEngine;
using UGUI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;

[RequireComponent(typeof(RectTransform))]
public class UIElement : UIBase
{
	private CanvasGroup canvasGroup = null;
    protected GameObject rootObj;
    protected string sPath;
    protected UIBoxBase tranParent;
    private bool exists;

    /// <summary>
    /// The getter needs rootObj assigned first; the setter stores the given transform's GameObject.
    /// </summary>
    public Transform Root
    {
        get
        {
            return rootObj.transform;
        }
        set 
        { 
            rootObj = value.gameObject; 
        }
    }

    protected override void OnCreate()
    {
        base.OnCreate();
    }


    /// <summary>
    /// Root must be set before use, since the CanvasGroup is put on rootObj and not on this object.
    /// </summary>
    public bool Penetration
	{
		get
		{
			if(null==canvasGroup)
			{
				// The getter and the setter both add the CanvasGroup to rootObj and cache it.
				canvasGroup = Tools.AddMissingComponent<CanvasGroup>(rootObj);
			}
			
			return canvasGroup.blocksRaycasts;
		}
		set
		{
			// Uses the cached canvasGroup on rootObj, adding it only when missing.
			if(null == canvasGroup)
			{
				canvasGroup = Tools.AddMissingComponent<CanvasGroup>(rootObj);
			}
			canvasGroup.blocksRaycasts = value;
		}
	}

    public virtual void SetPosition(Vector3 pos)
    {
        // The Vector3 becomes a Vector2 here, so z is dropped.
        rectTransform.anchoredPosition = pos;
    }

	/// <summary>
	/// Makes the element block raycasts again, so it can receive pointer input.
	/// </summary>
	public void Enable()
	{
		this.Penetration = true;
	}

	public void Disable()
	{
		this.Penetration = false;
	}

	private void attachParent(UIBoxBase a)
	{
	}

	public override void Back ()
	{
	}
}
