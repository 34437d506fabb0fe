using UnityEngine;

/// <summary>
/// In-run skill or prop button with a cooldown overlay and a seconds countdown. The counts beside
/// the prop buttons are drawn by TDGamePanel.
/// </summary>
public class TDSkillElement : UIButton
{
    public delegate void SkillDelegate(GameObject go);
    public SkillDelegate OnSkillClick;

    /// <summary>
    /// The skill or prop id given to SkillProp_Init.
    /// </summary>
    [HideInInspector]
    public int PropID;

    [HideInInspector]
    public SkillElementState PropState = SkillElementState.WhatIsThis;

    private Transform CDImg;
    private UIText CDTxt;
    private float CD_StartTime;
    private float CD_ResetTime;

    protected override void OnCreate()
    {
        base.OnCreate();
        CDImg = transform.Find("CD_Img");
        CDTxt = GetElement<UIText>("CD_Img/CD_Txt");
        this.OnBindEventClick(ButtonClick);
    }

    /// <summary>
    /// Sets the cooldown length and the id, and hides the cooldown overlay.
    /// </summary>
    public void SkillProp_Init(float fCDTime, int id)
    {
        CD_ResetTime = fCDTime;
        PropID = id;
        CDImg.gameObject.SetActive(false);
    }

    void ButtonClick(GameObject go)
    {
        if (OnSkillClick != null)
        {
            OnSkillClick(go);
        }
    }

    /// <summary>
    /// Starts the cooldown; the button counts as InUse until it ends.
    /// </summary>
    public void CDInit()
    {
        CDImg.gameObject.SetActive(true);
        CD_StartTime = Time.time;
        CDTxt.SetText(((int)CD_ResetTime + 1).ToString());
        PropState = SkillElementState.InUse;
    }

    void LateUpdate()
    {
        if (PropState == SkillElementState.InUse)
        {
            float CurTime = Time.time - CD_StartTime;
            CDTxt.SetText(((int)(CD_ResetTime - CurTime) + 1).ToString());
            if (CurTime > CD_ResetTime)
            {
                PropState = SkillElementState.DisUse;
                CDImg.gameObject.SetActive(false);
            }
        }
    }
}
