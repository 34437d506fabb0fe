using System;
using UnityEngine;
using System.Collections.Generic;
using UGUI;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Base for panels and widgets. Create runs first, then Init, and Show and Hide toggle the active
/// state and fire the On* hooks.
/// </summary>
public abstract class UIBase : MonoBehaviour
{
    protected string mPageName = string.Empty;
    protected List<UIElement> mElementList;

    protected List<UIElement> dynamicElements; 

    protected bool mInit = false;

    bool _isSample = false;
    public bool IsSample
    {
        set { _isSample = value; }
        get { return _isSample; }
    }

    public bool pInit
    {
        get { return mInit; }
    }

    protected bool mIsShow = false;
    public bool pIsShow
    {
        set
        {
            // Assigning the current value does nothing, so no Show or Hide runs twice through this
            // setter.
            if (mIsShow != value)
            {
                if (value)
                    Show();
                else
                    Hide();
            }
        }
        get { return mIsShow; }
    }


    public RectTransform rectTransform { get; set; }

    public string pPageName { set { mPageName = value; } get { return mPageName; } }

    public UIBase()
    {
        mElementList = new List<UIElement>();
    }

    public abstract void Back();

    public void Create()
    {
        OnCreate();
    }

    public void Init()
    {
        mInit = OnInit();
    }

    public virtual void Show()
    {
        // Returns only when the flag and the active state agree. An object deactivated elsewhere
        // while mIsShow stayed true is reactivated, and OnShow runs again.
        if (mIsShow && gameObject.activeSelf)
        { 
            return;
        }
        mIsShow = true;
        gameObject.SetActive(mIsShow);
        OnShow();
    }

    public virtual void Hide()
    {
        // Returns only when both say hidden, so an object left active with mIsShow false is still
        // deactivated and OnHide still runs.
        if (!mIsShow && !gameObject.activeSelf)
        {
            return;
        }
        mIsShow = false;
        gameObject.SetActive(mIsShow);
        OnHide();
    }

    public void DestroyUI()
    {
        // Hide runs first, so OnHide (hide animation, dynamic element removal) happens before
        // OnDestroyUI.
        Hide();
        OnDestroyUI();
    }

    #region virtual functions

    protected virtual void OnCreate()
    {
        rectTransform = transform as RectTransform;
    }

    protected virtual bool OnInit()
    {
        return true;
    }

    protected virtual void OnShow()
    {
		PlayShowAnimation();
    }

    protected virtual void OnHide()
    {
        PlayHideAnimation();
        // Dynamic elements are destroyed on every hide, so they must be added again after each
        // show.
        RemoveDynamicElements();
    }

    protected virtual void OnDestroyUI()
    {

    }

    public virtual void StartNumFlash()
    {
    }
    #endregion

    #region element management

    /// <summary>
    /// 获取UI组件
    /// </summary>
    /// <typeparam name="T">继承自UIElement</typeparam>
    /// <param name="childNode">如果不是直接挂载在UIBase上的路径</param>
    /// <returns></returns>
    public T GetElement<T>(string childNode) where T : UIElement
    {
       // Returns null for a path that is not found. Each call appends to mElementList and reruns
       // Create and Init, even for the same path.
       Transform child = transform.Find(childNode);
        if (null == child)
        {
            return null;
        }
        T element = child.gameObject.GetComponent(typeof(T)) as T;
        if (element == null)
        {
            element = child.gameObject.AddComponent(typeof(T)) as T;
        }
        element.Root = child;
        mElementList.Add(element);
        element.Create();
        element.Init();
        return element;
    }

    public T AddElement<T>(string childNode) where T : UIElement
    {

        // The path must exist. Reading gameObject on a null Find result throws.
        GameObject go = transform.Find(childNode).gameObject;
        T element = go.GetComponent(typeof(T)) as T;
        if (element == null)
        {
            element = go.AddComponent(typeof(T)) as T;
        }

        mElementList.Add(element);
        if (dynamicElements == null)
        {
            dynamicElements = new List<UIElement>();
        }
        element.Root = go.transform;
        element.Create();
        element.Init();
        return element;
    }

    public T AddElement<T>(GameObject childNode, string name) where T : UIElement
    {
        // If a dynamic element's object already has this name, it is returned instead of a new
        // clone. The cast yields null if it is another type.
        if (null != dynamicElements && dynamicElements.Count > 0)
        {
            foreach (UIElement uiE in dynamicElements)
            {
                if (uiE.name == name.Substring(name.LastIndexOf('/') + 1))
                {
                    return uiE as T;
                }
            }
        }
        T element = null;
        Transform upNode;
        GameObject go;
        // Without a '/', the clone becomes a sibling of the template. Otherwise the text before
        // the last '/' is the parent path under this panel and the rest is the name. For example
        // "List/Item3" goes under "List" and is named "Item3".
        int slashIndex = name.IndexOf('/');
        if (slashIndex < 0)
        {
            upNode = childNode.transform.parent;
        }

        else
        {
            upNode = transform.Find(name.Substring(0, name.LastIndexOf('/')));
        }
        go = Instantiate(childNode, Vector3.zero, Quaternion.identity);
        if (upNode != null)
        {
            // An unknown parent path leaves the clone at the scene root.
            go.transform.SetParent(upNode, false);
        }
        go.name = slashIndex < 0 ? name : name.Substring(name.LastIndexOf('/') + 1, name.Length - name.LastIndexOf('/') - 1);
        // The local transform is reset so the clone sits at its parent's origin wherever the
        // template was.
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        element = go.GetComponent(typeof(T)) as T;
        if (element == null)
        {
            element = go.AddComponent(typeof(T)) as T;
        }
        mElementList.Add(element);
        if (dynamicElements == null)
        {
            dynamicElements = new List<UIElement>();
        }
        dynamicElements.Add(element);
        element.Root = go.transform;
        element.Create();
        element.Init();
        return element;
    }

    /// <summary>
    /// 删除动态添加的element
    /// </summary>
    /// <param name="deletAll">是否删除所有的</param>
    /// <param name="style">针对两种不同创建方式采用不同删除方式。</param>
    public virtual  void RemoveDynamicElements (bool deletAll = false,int style = 0)
    {
        if (dynamicElements == null || dynamicElements.Count == 0)
        {
            return;
        }

        // Style 0 also drops the element from mElementList, style 1 keeps it there, and both
        // destroy the object. If an element is missing from mElementList, the method returns at
        // once and dynamicElements is not cleared.
        for (int i = 0; i < dynamicElements.Count; i++)
        {
            if (!mElementList.Contains(dynamicElements[i]))
            {
                return;
            }
            if (style == 0)
            {
                mElementList.Remove(dynamicElements[i]);
            }
            else if (style == 1)
            {

            }
            Destroy(dynamicElements[i].gameObject);
        }
        dynamicElements.Clear();
    }
    #endregion

    #region playAnimation

    public virtual void PlayShowAnimation()
    {

    }

    /// <summary>
    /// A null tween is ignored. Otherwise the tween restarts from the beginning rather than
    /// resuming.
    /// </summary>
    protected void PlayTweener(UITweenerBase tb)
    {
        if (null != tb)
        {
            tb.enabled = true;
            tb.ResetToBeginning();
            tb.PlayForward();
        }
    }
	public virtual void PlayHideAnimation()
	{
		
	}
    #endregion
}
