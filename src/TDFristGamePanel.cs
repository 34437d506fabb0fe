/*
 * Shows the first-game intro. BtnPass starts the game at once. Each tap on Image reveals the next
 * entry of imageList, hiding normalObj on the first tap and the previous image after that. A tap
 * after the last image starts the game.
 */
using System;
using UGUI;
using UnityEngine;
using UnityEngine.UI;


using Object = UnityEngine.Object;
public class TDFristGamePanel : UIBoxBase{

    UIImage m_BG;
    UIImage m_Mask;

    UIText m_Des;

    UIButton m_BtnPass;

    UIButton m_BtnClick;
	
    protected override void OnCreate()
    {
	    base.OnCreate();
        
        GetElement<UIButton>("BtnPass").OnBindEventClick(GameStart);
        GetElement<UIButton>("Image").OnBindEventClick(OnBtnClick);
    }

    protected override void OnShow()
    {
	    base.OnShow();

    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    public void GameStart(GameObject go= null)
    {
        GameStateManager.Instance.ChangeGS<GSGame>();
    }

    public void GameStart(UITweenerBase tb)
    {
        GameStateManager.Instance.ChangeGS<GSGame>();
    }
    /// <summary>
    /// Tap progress is never reset on show. With three images, taps 1–3 show images 0–2, and tap 4
    /// and any later tap call GameStart.
    /// </summary>
    int inputCount = 0;
    [SerializeField]
    GameObject[] imageList;
    [SerializeField]
    GameObject normalObj;
    void OnBtnClick(GameObject go)
    {
        if (inputCount < imageList.Length)
        {
            imageList[inputCount].SetActive(true);
            if (inputCount == 0)
            {
                normalObj.SetActive(false);
            }
            else
            {
                imageList[inputCount - 1].SetActive(false);
            }
        }
        else
        {
            GameStart();
        }
        inputCount++;
    }

    public void SetColor(Image image)
    {
        image.color = Color.white;
    }
}
