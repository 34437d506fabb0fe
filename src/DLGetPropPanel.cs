/*
 * Shows a reward popup that receives a GetPropContextInfo through SetStateData before it is shown.
 * OnShow sets the title sprite, then clones the hidden item template once per dictionary entry,
 * using the key as the icon id and the value as the count, and plays a reward sound. Confirming
 * clears the stored info before hiding, then calls the info's listener and its action.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Old reward popup: one icon and count per item of the GetPropContextInfo, the title sprite
/// Path + ImgName. BtnSure closes it and reports to the listener and the action.
/// </summary>
public class DLGetPropPanel : UIBoxBase
{
    private GetPropContextInfo m_Info;
    private UIImage m_Title;
    private GameObject m_ItemTemplate;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_Title = GetElement<UIImage>("Title");
        m_ItemTemplate = transform.Find("Content/Item").gameObject;
        m_ItemTemplate.SetActive(false);
        GetElement<UIButton>("BtnSure").OnBindEventClick(OnBtnSureClick);
    }

    public override void SetStateData(object data, UIBoxBase prePanel = null)
    {
        base.SetStateData(data, prePanel);
        GetPropContextInfo info = data as GetPropContextInfo;
        if (info != null)
        {
            m_Info = info;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        if (m_Info == null)
            return;
        m_Title.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(m_Info.Path + m_Info.ImgName));
        int index = 0;
        if (m_Info.dictionary != null)
        {
            foreach (KeyValuePair<int, int> kvp in m_Info.dictionary)
            {
                // Clones are named Item0, Item1 and so on; an entry {101: 3} gives an icon from
                // Image/CommonIcon/101 with the count "x3".
                UIElement item = AddElement<UIElement>(m_ItemTemplate, "Content/Item" + index);
                item.gameObject.SetActive(true);
                item.GetElement<UIImage>("Icon").SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/CommonIcon/{0}", kvp.Key)));
                item.GetElement<UIText>("Count").SetText("x" + kvp.Value);
                ++index;
            }
        }
        AudioManager.Instance.PlayAudio("huojiang", UIManager.Instance.GetCanvasTrans(), false);
    }

    private void OnBtnSureClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button", UIManager.Instance.GetCanvasTrans(), false);
        GetPropContextInfo info = m_Info;
        // The info is cleared before Hide, so a second click finds null and returns, and the
        // callbacks run once per info.
        m_Info = null;
        Hide();
        if (info == null)
            return;
        if (info.mListener != null)
        {
            info.mListener.onFinish();
        }
        if (info.action != null)
        {
            info.action(true);
        }
    }
}
