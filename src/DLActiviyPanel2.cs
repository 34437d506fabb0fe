/*
 * Lists four entries from DLActivityData, keys 1 to 4, by cloning a template row each time the
 * panel is shown, and opens DLActiviyExplicationPanel for whichever entry the player clicks. Each
 * row reports its id back through OnItemClickGoods, and the panel hides itself before creating the
 * detail page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

/*出来商品列表后 商品点击还有一个详情界面*/
public class DLActiviyPanel2 : UIBoxBase
{
    UIButton CloseBtn;
    GameObject GoodsSample;


    protected override void OnCreate()
    {
        base.OnCreate();

        CloseBtn = this.GetElement<UIButton>("CloseBtn");
        CloseBtn.OnBindEventClick(BtnClick);
        GoodsSample = transform.Find("PropList/MiddleScroll/Content/GoodsItem").gameObject;
    }


    protected override void OnShow()
    {
        base.OnShow();
        InitGoodsItem();
    }
    private void InitGoodsItem()
    {
        // Ids are the fixed range 1..4, so DLActivityData needs those keys; the clones are named
        // GoodsItem1..GoodsItem4.
        for (int i = 1; i <= 4; i++)
        {
            GoodsItem Goods = AddElement<GoodsItem>(GoodsSample, string.Format("GoodsItem{0}", i));
            Goods.SetUI(i);
            Goods.OnItemClickGoods = OnItemClickGoods;/*这里是由于爆炸蛋列表内每一个爆炸蛋都有自己的详情界面 所以说需要在当前自己的位置弹出对应的 目标界面*/
            Goods.Show();
        }
    }

    protected override void OnHide()
    {

    }

    private void BtnClick(GameObject go)
    {
        // Matches by GameObject name, so the close node must keep the name CloseBtn.
        if (go.name.Equals("CloseBtn"))
        {
            Hide();
            return;
        }
    }

    private void OnItemClickGoods(int ItemID)
    {/*创建目标详情界面 */
        Hide();
        DLActiviyExplicationPanel conPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLActiviyExplicationPanel>(null);
        conPanel.setparam(ItemID);
        if (conPanel != null)
        {
            conPanel.Show();
        }
    }

    /*商品列表内具体的商品 以及方法*/
    class GoodsItem : UIElement
    {
        private const string CommonImagesPath = "Image/DLActiviyPanel/{0}";

        public delegate void GoodsDelegate(int GooodsId);
        int id;
        public GoodsDelegate OnItemClickGoods;


        UIButton CostBtnSpace;
        UIImage Content;
        UIImage HeadImg;

        protected override void OnCreate()
        {
            base.OnCreate();
            CostBtnSpace = GetElement<UIButton>("CostBtnSpace"); /*点击按钮*/
            CostBtnSpace.OnBindEventClick(OnBuyGoodsClick);
            Content = this.GetElement<UIImage>("Content");/*提示文本*/
            HeadImg = this.GetElement<UIImage>("HeadImg"); /*中间的图*/
        }


        /// <summary>
        /// Forwards this row's id only when the panel has assigned a handler.
        /// </summary>
        void OnBuyGoodsClick(GameObject go)
        {
            if (OnItemClickGoods != null)
            {
                OnItemClickGoods(id);
            }
        }

        public void SetUI(int goodsId)
        {
            id = goodsId;
            // Both sprites load from Image/DLActiviyPanel/, named by the entry's content and
            // headImg fields.
            Content.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(String.Format(CommonImagesPath, ConfigDataT<DLActivityData>.dataMap[id].content)));
            HeadImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(String.Format(CommonImagesPath, ConfigDataT<DLActivityData>.dataMap[id].headImg)));
        }

    }

}
