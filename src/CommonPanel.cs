/*
 * Top currency bar with gold, diamond and energy buttons, each opening ShopPanel on its matching
 * page. While the bar is shown, changes to PlayeData reach GameInfoParam through BindingWatcher,
 * which calls InfoRefresh and swallows any exception so it does not propagate back into the
 * watcher.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UGUI;

public class CommonPanel : UIBoxBase
{
    Text GoldNum, DiamondNum, EnergyNum;                        //不动货币值
    int temp;
    int MaxDigit = 5;
    int MiddleDigit = 3;
    protected override void OnCreate()
    {
        GetElement<UIButton>("BarInfo/GoldBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("BarInfo/DiamondBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("BarInfo/EnergyBtn").OnBindEventClick(ButtonClick);

        GoldNum = transform.Find("BarInfo/GoldBtn/Num").GetComponent<Text>();
        DiamondNum = transform.Find("BarInfo/DiamondBtn/Num").GetComponent<Text>();
        EnergyNum = transform.Find("BarInfo/EnergyBtn/Num").GetComponent<Text>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        InfoRefresh();
        // Registered on show and removed in OnHide, so the callback runs only while the bar is
        // visible.
        SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.PlayeData, GameInfoParam);
    }

    protected override void OnHide()
    {

        base.OnHide();
        SingletonNoMono<BindingWatcher>.Instance.UnWatch(BindingDataBase.ClassType.PlayeData, GameInfoParam);
    }

    public void InfoRefresh()
    {
    }
    /// <summary>
    /// Dispatches on the clicked object's name, which must match the button children bound in
    /// OnCreate; any other name does nothing.
    /// </summary>
    void ButtonClick(GameObject go)
    {
        if (go.name.Equals("GoldBtn"))
        {
            ShopPanel Shop = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<ShopPanel>(EnumDataDef.ShopPage.Gold);
            if (null != Shop)
            {
                Shop.Show();
            }
           
        }
        else if (go.name.Equals("DiamondBtn"))
        {
            ShopPanel Shop = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<ShopPanel>(EnumDataDef.ShopPage.Diamond);
            if (null != Shop)
            {
                Shop.Show();
            }
        }
        else if (go.name.Equals("EnergyBtn"))
        {
            ShopPanel Shop = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<ShopPanel>(EnumDataDef.ShopPage.Physic);
            if (null != Shop)
            {
                Shop.Show();
            }
        }
    }
    public void GameInfoParam(object param)
    {
        // Any exception from the refresh is caught and ignored.
        try
        {
            InfoRefresh();
        }
        catch { }
    }


}
