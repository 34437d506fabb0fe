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


    public bool Penetration
	{
		get
		{
			if(null==canvasGroup)
			{
				// The getter adds the CanvasGroup to rootObj, while the setter first looks on this
				// object; the two differ when rootObj is another object.
				canvasGroup = Tools.AddMissingComponent<CanvasGroup>(rootObj);
			}
			
			// True means the element blocks raycasts and receives touches; false lets touches pass
			// through.
			return canvasGroup.blocksRaycasts;
		}
		set
		{
			// Looks up the component each time rather than using the cached canvasGroup.
			CanvasGroup o = GetComponent<CanvasGroup>()as CanvasGroup;
			if(null == o)
			{
				o = rootObj.AddComponent<CanvasGroup>() as CanvasGroup;
			}
			o.blocksRaycasts = value;
		}
	}

    public virtual void SetPosition(Vector3 pos)
    {
        rectTransform.anchoredPosition = pos;
    }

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
