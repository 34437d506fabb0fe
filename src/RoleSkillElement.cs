/*
 * Role skill button whose ButtonClick uses the skill only when ShowInfo has marked it shown and
 * unlocked and no cooldown is running. A use starts the cooldown from the RoleSkill config entry
 * for RoleSkillID, and LateUpdate drains the overlay until m_bEnable turns true again.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleSkillElement : UIButton
{
    private int RoleSkillID;
    private int index;
    private bool IsShown;

    private Transform CDImg;
    private Text CD_Txt;
    private float m_fCDStartTime;
    private float m_fCDTime;
    private UIImage InfoImg;
    private UIImage Unlock;
    private bool IsUnlocked;

    protected override void OnCreate()
    {
        base.OnCreate();
        CDImg = transform.Find("CD_Img");
        CD_Txt = transform.Find("CD_Img/CD_Txt").GetComponent<Text>();
        CDImg.gameObject.SetActive(false);
        InfoImg = GetElement<UIImage>("InfoImg");
        Unlock = GetElement<UIImage>("Unlock");
    }

    /// <summary>
    /// _unlocked is the unlock flag: true hides the lock image and lets ButtonClick go ahead.
    /// </summary>
    public void ShowInfo(int _index = 0, int _roleSkillID = 0, bool _unlocked = false)
    {
        IsShown = true;
        RoleSkillID = _roleSkillID;
        index = _index;
        IsUnlocked = _unlocked;
        if (_unlocked)
        {
            Unlock.gameObject.SetActive(false);
        }
        else
        {
            Unlock.gameObject.SetActive(true);
        }
        // The icon path is the skill id appended to Image/BattleSpacePanel/.
        InfoImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/BattleSpacePanel/" + _roleSkillID.ToString()));
    }

    //////////////////////////////////////////////////
    /// <summary>
    /// 按键调用方法，返回真正用技能，假没用
    /// </summary>
    /// <returns></returns>
    public bool ButtonClick()
    {
        if (!IsUnlocked)
        {
            return false;
        }
        if (!IsShown)
            return false;

        // InitBeUse is true while a cooldown runs, which blocks the use.
        if (InitBeUse())
            return false;

        if (EnableUse())
        {
            UseIt();
            return true;
        }
        return false;
    }
    /// <summary>
    /// InitBeUse初始化检查 true不能用 false 能用
    /// </summary>
    public  bool InitBeUse()
    {
        return !m_bEnable;
    }

    /// <summary>
    /// EnableUse检测技能是否可用 true 能用，false 不能用
    /// </summary>
    public bool EnableUse()
    {
        return true;
    }

    /// <summary>
    /// UseIt真正使用
    /// </summary>
    /// <returns></returns>
    public void UseIt()
    {
        SetCD(ConfigDataT<RoleSkill>.dataMap[RoleSkillID].cd);
    }

    //////////////////////////////////////////////////
    public void SetCD(float fCDTime)
    {
        // A cooldown of zero or less starts nothing, so the skill can be used again on the next
        // click.
        if (fCDTime > 0)
        {
            m_fCDStartTime = Time.time;
            m_bEnable = false;
            m_fCDTime = fCDTime;
            CDImg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starts true, so a freshly created element can be used before any cooldown.
    /// </summary>
    private bool m_bEnable = true;

    // Update is called once per frame
    void LateUpdate()
    {
        if (m_bEnable == false)
        {
            float fPassTime = Time.time - m_fCDStartTime;
            // Remaining seconds are rounded up and the fill shrinks from 1: with a 10 second
            // cooldown 2.5 seconds in, the text is (int)7.5+1 = 8 and fillAmount is 0.75.
            CD_Txt.text = ((int)(m_fCDTime - fPassTime) + 1).ToString();

            // The skill is ready again only once passed time strictly exceeds the cooldown.
            if (fPassTime > m_fCDTime)
            {
                m_bEnable = true;
                CDImg.gameObject.SetActive(false);
            }
            CDImg.GetComponent<Image>().fillAmount = 1 - fPassTime / m_fCDTime;
        }
    }
}
