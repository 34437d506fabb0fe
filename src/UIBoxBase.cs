/*
 * A panel type built on UIBase that gets its Canvas and GraphicRaycaster on first access. Sorting
 * layer and order changes are pushed to child Renderers as well as the canvas. Show moves the
 * panel to the end of its siblings, registers it with UIManager and, outside the "GameScreen"
 * scene, pushes it onto the normal or modal box stack depending on its UIInterface type. Inside
 * that scene, both stacks are cleared on every show and hide. SetStateData passes a caller's panel
 * in as PrePanel, and LocalNum formats counts with a cap or a "k" suffix.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UGUI;

public class UIBoxBase : UIBase
{
    protected UIInterface mInterface;

    bool needBlackBG = true;

    public bool NeedBlackBG
    {
        get { return needBlackBG; ; }
        set { needBlackBG = value; }
    }


    /// <summary>
    /// OnInit fills this once with the Renderers found in children at that moment.
    /// GetComponentsInChildren without includeInactive skips inactive objects, and Renderers added
    /// later are not included.
    /// </summary>
    protected List<Renderer> mUIRendererList = new List<Renderer>();

    public UIInterface pInterface { get { return mInterface; } }


    bool isGiftFinished = false;
    public bool IsGiftFinished
    {
        set { isGiftFinished = value; }
        get { return isGiftFinished; }
    }

    protected UIBoxBase prePanel = null; //打开这个界面的前置界面
    protected UIBoxBase PrePanel
    {
        set { prePanel = value; }
        get { return prePanel; }
    }


    /// <summary>
    /// The setter applies the value to the canvas and to every cached Renderer, but the getter
    /// reads only the canvas.
    /// </summary>
    public string pSortingLayerName
    {
        set
        {
            pCanvas.sortingLayerName = value;
            for (int i = 0; i < mUIRendererList.Count; i++)
            {
                mUIRendererList[i].sortingLayerName = value;
            }
        }
        get
        {
            return pCanvas.sortingLayerName;
        }
    }

    public int pSortingOrder
    {
        set
        {
            pCanvas.sortingOrder = value;
            for (int i = 0; i < mUIRendererList.Count; i++)
            {
                mUIRendererList[i].sortingOrder = value;
            }
        }
        get
        {
            return pCanvas.sortingOrder;
        }
    }
    protected Canvas mCanvas;
    public Canvas pCanvas
    {
        get
        {
            // On first access, Tools.AddMissingComponent is called and the result is cached, so
            // later reads do not search again.
            if (null == mCanvas)
            {
                mCanvas = Tools.AddMissingComponent<Canvas>(gameObject);
            }
            return mCanvas;
        }
    }

    protected UnityEngine.UI.GraphicRaycaster mGraphicRaycaster;

    public UnityEngine.UI.GraphicRaycaster pGraphicRaycaster
    {
        get
        {
            if (null == mGraphicRaycaster)
            {
                mGraphicRaycaster = Tools.AddMissingComponent<UnityEngine.UI.GraphicRaycaster>(gameObject);
            }
            return mGraphicRaycaster;
        }
    }

    protected override bool OnInit()
    {
        // Show and Hide read mInterface.mUIType, so Init must run before the first Show.
        mInterface = Tools.AddMissingComponent<UIInterface>(gameObject);
        mUIRendererList.AddRange(gameObject.GetComponentsInChildren<Renderer>());
        return true;
    }


    protected override void OnCreate()
    {
        base.OnCreate();
    }
    #region base overrite

    public override void Show()
    {
        // Unlike UIBase.Show, this checks only mIsShow. If the object is inactive while the flag
        // is still true, this Show does nothing.
        if (mIsShow)
        {
            return;
        }
        // Putting the panel last among its siblings moves it to the end of the hierarchy order
        // under its parent.
        transform.SetAsLastSibling();
        mIsShow = true;
        gameObject.SetActive(mIsShow);
        UIManager.Instance.RegisterPage(this);
        if (Application.loadedLevelName != "GameScreen")
        {
            if (mInterface.mUIType == EnumDataDef.EUI_TYPE.Normal)
            {
                // Normal panels of exact type TDCommonPanel are never pushed onto the normal
                // stack.
                if (GetType() != typeof(TDCommonPanel))
                {
                    UIManager.Instance.pNormalBoxStack.Push(this);
                }
            }
            else if (mInterface.mUIType == EnumDataDef.EUI_TYPE.Modal)
            {
                UIManager.Instance.pModaBoxStack.Push(this);
            }

        }
        else
        {
            UIManager.Instance.pNormalBoxStack.Clear();
            UIManager.Instance.pModaBoxStack.Clear();
        }
        
        OnShow();
    }

    public override void Hide()
    {
        if (!mIsShow)
        {
            return;
        }
        mIsShow = false;
        gameObject.SetActive(mIsShow);
        UIManager.Instance.UnregisterPage(this);

        if (Application.loadedLevelName != "GameScreen")
        {
            // Only modal panels are popped here, and only while this panel is somewhere in the
            // modal stack, so an empty stack is never popped.
            if (mInterface.mUIType == EnumDataDef.EUI_TYPE.Modal && UIManager.Instance.pModaBoxStack.Contains(this))
            {
                UIManager.Instance.pModaBoxStack.Pop();
            }
        }
        else
        {
            UIManager.Instance.pNormalBoxStack.Clear();
            UIManager.Instance.pModaBoxStack.Clear();
        }
        OnHide();
    }

    protected override void OnShow()
    {

        base.OnShow();
        

		for (int i = 0; i < mElementList.Count; i++)
		{
            // GetType is compared exactly, so subclasses such as UIButtonDot2 do not match. Only
            // plain UIButton elements replay their show animation.
            if (mElementList[i].GetType() == typeof(UIButton))
			{
                mElementList[i].PlayShowAnimation();
			}
		}
    }

    protected virtual void ShowAnimation()
    {

    }

    protected virtual void HideAnimation()
    {

    }

    protected virtual void HideSelf()
    {
        // This only deactivates the object. mIsShow and UIManager's registration stay as they are,
        // so a later Show may return early.
        if (gameObject.activeSelf)
            gameObject.SetActive(false);
    }

    protected override void OnHide()
    {
        base.OnHide();
      
    }

    public override void Back()
    {
       
    }
    #endregion

    // 响应点击事件
    protected virtual void OnButtonClick(GameObject go)
    {

    }

    protected virtual void OnButtonDown(GameObject go)
    {

    }

  
    public virtual void SetStateData(object data, UIBoxBase prePanel = null)
    {
        // A null prePanel keeps any PrePanel set before. The base ignores data.
        if (null != prePanel)
        {
            PrePanel = prePanel;
        }
    }

    /// <summary>
    /// kDigit is the exponent for thousands: LocalNum divides by 10^3 when adding the "k" suffix.
    /// </summary>
    const int kDigit = 3; //比如4 则代表4位数

    /// <summary>
    /// 转换整数
    /// </summary>
    /// <param name="num"></param>
    /// <param name="Digit"></param>
    /// <param name="ThousandFlag"></param>
    /// <returns></returns>
    public string LocalNum(int num, int Digit, bool ThousandFlag)
    {
        // Negative values fall below every threshold and are printed unchanged.
        string CurNum = string.Empty;
        // With ThousandFlag, 12345 gives "12k" and values from 10^(Digit+3) show a cap of 10^Digit-1 plus "k",
        // so Digit 2 turns 150000 into "99k". Without it, Digit 0 means no cap. Otherwise
        // values at or above 10^Digit show as 10^Digit-1, so with Digit 2, 150 gives "99".
        if (ThousandFlag == true)
        {
            if (num >= Mathf.Pow(10f, Digit + kDigit))
            {
                CurNum = (Mathf.Pow(10f, Digit) - 1f).ToString() + "k";
            }
            else if (num >= Mathf.Pow(10f, kDigit))
            {
                // The int cast truncates instead of rounding, so 12999 gives "12k".
                CurNum = ((int)(num / Mathf.Pow(10f, kDigit))).ToString() + "k";
            }
            else
            {
                CurNum = num.ToString();
            }
        }
        else
        {
            if (Digit == 0)
            {
                CurNum = num.ToString();
            }
            else
            {
                if (num >= Mathf.Pow(10f, Digit))
                {
                    CurNum = (Mathf.Pow(10f, Digit) - 1f).ToString();
                }
                else
                {
                    CurNum = num.ToString();
                }
            }
        }
        return CurNum;

    }

    public virtual void OnGiftFinished()
    {
        // Subclasses that override this must set IsGiftFinished themselves or call the base.
        IsGiftFinished = true;
    }

    public override void StartNumFlash()
    {
        base.StartNumFlash();
    }
}
