/*
 * Handles clicks on a scene object. Each click records an analytics event that depends on whether
 * the main panel is showing, plays a sound, bumps a persisted click counter and opens a randomly
 * chosen gift panel. The counter decides the pool: even counts below 10 draw from shop entries of
 * type 2, whose confirm action grants the gift's items, while every other count draws from a fixed
 * set of shop ids.
 */
using UnityEngine;
using System.Collections.Generic;
using UGUI;
public class suanzi : MonoBehaviour
{

    /// <summary>
    /// Unity calls this when the mouse is released over the same collider it was pressed on.
    /// </summary>
    private void OnMouseUpAsButton()
	{
        UIBoxBase ubase = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
        if (ubase!=null&&ubase.pIsShow)
        {
            Umeng.Analytics.Event("main_panel_suanz");
        }
        else
        {
            Umeng.Analytics.Event("buy_role_panel_suanzi");
        }
        AudioManager.Instance.PlayAudio("suanzi", transform);
        TDMainPanel mainPage = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDMainPanel>();
        List<int> goods = new List<int>();
        // Counts 0, 2, 4, 6 and 8 take this branch, so the first ten clicks alternate pools; from
        // 10 on, the else branch runs every time. Example: count 4 opens a type-2 gift and becomes
        // 5.
        if (DataCenter.Instance.PlayerData.TDMainPanelGralicClickCount % 2 == 0 && DataCenter.Instance.PlayerData.TDMainPanelGralicClickCount < 10)
        {
            Logger.Error("DataCenter.Instance.PlayerData.TDMainPanelGralicClickCount = " + DataCenter.Instance.PlayerData.TDMainPanelGralicClickCount);
            DataCenter.Instance.PlayerData.TDMainPanelGralicClickCount = DataCenter.Instance.PlayerData.TDMainPanelGralicClickCount + 1;
            DataCenter.Instance.PlayerData.SaveConfigData();

            foreach (var item in ConfigDataT<TDShopData>.dataMap)
            {
                if (item.Value.type == 2)
                {
                    goods.Add(item.Key);
                }
            }

            // Random.Range with int arguments excludes the upper bound, so every index of goods
            // can be drawn.
            int GiftID = goods[Random.Range(0, goods.Count)];
            // Confirming shows the gift's getItem and rewardItem in a prop panel and adds both
            // sets to the player's props.
            TDGiftPanelData giftData = new TDGiftPanelData(GiftID, _getPropConfrimAction: delegate
            {
                TDGetPropPanel page1 = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGetPropPanel>(
                    new TDGetPropContextInfo(ConfigDataT<TDShopData>.dataMap[GiftID].getItem, ConfigDataT<TDShopData>.dataMap[GiftID].rewardItem, null, false,"Image/TDIcons/GetPanelTitle"));

                if (null != page1)
                {
                    page1.Show();
                }
                foreach (var item in ConfigDataT<TDShopData>.dataMap[GiftID].getItem)
                {
                    DataCenter.Instance.PlayerData.AddProp(item.Key, item.Value);
                }
                foreach (var item in ConfigDataT<TDShopData>.dataMap[GiftID].rewardItem)
                {
                    DataCenter.Instance.PlayerData.AddProp(item.Key, item.Value);
                }
            });

            var page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData);
            if (null != page)
            {
                page.Show();
            }
        }
        else
        {     
            DataCenter.Instance.PlayerData.TDMainPanelGralicClickCount = DataCenter.Instance.PlayerData.TDMainPanelGralicClickCount + 1;
            DataCenter.Instance.PlayerData.SaveConfigData();
            foreach (var item in ConfigDataT<TDShopData>.dataMap)
            {
                // && binds tighter than ||, so this matches type 0 with id 3, or ids 10, 25, 27,
                // 28 or 29 of any type.
                if ((item.Value.type == 0) && (item.Value.id == 3) || (item.Value.id == 10 || item.Value.id == 25 || item.Value.id == 27 || item.Value.id == 28 || item.Value.id == 29))
                {
                    goods.Add(item.Key);
                }
            }

            TDGiftPanelData giftData = new TDGiftPanelData(goods[Random.Range(0, goods.Count)]);

            var page = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TDGiftPanel>(giftData);
            if (null != page)
            {
                page.Show();
            }
        }
    }
}
