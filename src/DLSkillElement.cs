/*
 * Skill button that shows either how many of its prop the player owns or, when none are owned, a
 * gold or diamond price, and runs a cooldown overlay. SkillProp_Init stores the cooldown length
 * and price and draws the state. UseThisSkill spends one prop or the price from
 * PlayerData.TDPropDataInfo. CDInit starts the overlay and redraws, and LateUpdate counts it down
 * until PropState becomes DisUse. Clicks are only forwarded to OnSkillClick, so that listener
 * decides when to spend and when to start the cooldown.
 */
using UnityEngine;
using UnityEngine.UI;

public class DLSkillElement : UIButton
{
    public delegate void SkillDelegate(GameObject go);
    public SkillDelegate OnSkillClick;

    /// <summary>
    /// Index into PlayerData.TDPropDataInfo for this button's prop; Consume is also cast to int and
    /// used as an index into the same array for the currency balance.
    /// </summary>
    public EnumDataDef.TDPropDataName PropID;
    [HideInInspector]
    public int ConsumeCount;

    Transform ConsumeImg;
    Text NumConsumeCount;

    Transform PropCountImg;
    Text PropCount;

    Transform CDImg;
    Text CDTxt;

    [HideInInspector]
    public SkillElementState PropState = SkillElementState.WhatIsThis;
    [HideInInspector]
    public SkillElementConsume Consume = SkillElementConsume.WhatIsThis;
    private float CD_StartTime;
    private float CD_ResetTime;

    private UIText PropNum;
    protected override void OnCreate()
    {
        base.OnCreate();

        CDImg = transform.Find("CD_Img");
        CDTxt = CDImg.Find("CD_Txt").GetComponent<Text>();

        ConsumeImg = transform.Find("ConsumeImg");
        NumConsumeCount = ConsumeImg.Find("NumConsumeCount").GetComponent<Text>();

        PropCountImg = transform.Find("PropCountImg");
        PropCount = PropCountImg.Find("PropCount").GetComponent<Text>();

        PropNum = GetElement<UIText>("PropNum");
        this.OnBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    public void SkillProp_Init(float fCDTime, SkillElementConsume _Consume, int _ConsumeCount)
    {
        CDImg.gameObject.SetActive(false);
        CD_ResetTime = fCDTime;
        Consume = _Consume;
        ConsumeCount = _ConsumeCount;

        UI_OnShow();
    }

    public void UI_OnShow()
    {
        PlayerData CachePlayerData = DataCenter.Instance.PlayerData;
        // An owned prop wins over the price. With a count above zero the count is shown:
        // gameSkillStyle 0 uses the PropCountImg badge, and any other value uses the PropNum text
        // prefixed by skillPropAddString.
        if (CachePlayerData.TDPropDataInfo[(int)PropID] > 0)
        {
            if(SingletonNoMono<DLGameGlobalData>.Instance.gameSkillStyle == 0)
            {
                PropCountImg.gameObject.SetActive(true);
                PropNum.gameObject.SetActive(false);
            }
            else
            {
                PropCountImg.gameObject.SetActive(false);
                PropNum.gameObject.SetActive(true);
            }
            
            ConsumeImg.gameObject.SetActive(false);
            PropCount.text = CachePlayerData.TDPropDataInfo[(int)PropID].ToString();
            
            PropNum.SetText(SingletonNoMono<DLGameGlobalData>.Instance.skillPropAddString + CachePlayerData.TDPropDataInfo[(int)PropID].ToString());
        }
        else
        {
            PropNum.gameObject.SetActive(false);
            PropCountImg.gameObject.SetActive(false);

            ConsumeImg.gameObject.SetActive(true);
            // With none owned, a price label is drawn only for gold or diamond consumption; its
            // sprite path is the currency enum's integer value appended to Image/DLCommon/.
            if (Consume == SkillElementConsume.ConsumeGold || Consume == SkillElementConsume.ConsumeDiamond)
            {
                NumConsumeCount.text =SingletonNoMono<DLGameGlobalData>.Instance.skillPropAddString +  ConsumeCount.ToString();
                ConsumeImg.GetComponent<Image>().overrideSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/DLCommon/" + ((int)Consume).ToString());
            }
            else
            {
                // Any other consume mode has nothing to buy, so it shows the zero count in the
                // gameSkillStyle layout and hides the price.
                if (SingletonNoMono<DLGameGlobalData>.Instance.gameSkillStyle == 0)
                {
                    PropNum.gameObject.SetActive(false);
                }
                else
                {
                    PropNum.gameObject.SetActive(true);
                }

                PropNum.SetText(SingletonNoMono<DLGameGlobalData>.Instance.skillPropAddString + CachePlayerData.TDPropDataInfo[(int)PropID].ToString());
                ConsumeImg.gameObject.SetActive(false);
            }
        }
    }

    void ButtonClick(GameObject go)
    {
        if (this.OnSkillClick != null)
        {
            OnSkillClick(go);
        }
    }

    //这个是使用道具，无论是从背包还是金币钻石
    public bool UseThisSkill()
    {
        PlayerData CachePlayerData = DataCenter.Instance.PlayerData;
        // Spends an owned prop first and charges ConsumeCount of the currency only when the count
        // is zero. For example, 0 props, 150 gold and ConsumeCount 100 calls MinusProp on gold for
        // 100. Returns false when neither can be paid, otherwise MinusProp's result; it does not
        // redraw the button.
        if (Consume == SkillElementConsume.ConsumeGold || Consume == SkillElementConsume.ConsumeDiamond)
        {
            if (CachePlayerData.TDPropDataInfo[(int)PropID] > 0)
            {
                return CachePlayerData.MinusProp((int)PropID, 1);
            }
            else
            {
                if (CachePlayerData.TDPropDataInfo[(int)Consume] >= ConsumeCount)
                {
                    return CachePlayerData.MinusProp((int)Consume, ConsumeCount);
                }
            }
        }
        else
        {
            if (CachePlayerData.TDPropDataInfo[(int)PropID] > 0)
            {
                return CachePlayerData.MinusProp((int)PropID, 1);
            }
        }

        return false;
    }

    #region CD时间
    //按了按钮调用这个CD时间
    public void CDInit()
    {
        // Redraws the counts so that any prop or currency just spent is shown.
        CDImg.gameObject.SetActive(true);
        CD_StartTime = Time.time;
        UI_OnShow();
        PropState = SkillElementState.InUse;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (PropState == SkillElementState.InUse)
        {
            float elapsed = Time.time - CD_StartTime;

            // Remaining seconds are rounded up by truncating and adding one: a 5 second cooldown
            // 1.3 seconds in shows (int)3.7+1 = 4.
            CDTxt.text = ((int)(CD_ResetTime - elapsed) + 1).ToString();

            // The overlay stays until elapsed time strictly exceeds the cooldown length; PropState
            // then becomes DisUse, not WhatIsThis.
            if (elapsed > CD_ResetTime)
            {
                PropState = SkillElementState.DisUse;
                CDImg.gameObject.SetActive(false);
            }
        }
    }
    #endregion
}
