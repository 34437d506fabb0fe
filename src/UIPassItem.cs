/*
 * Level-select button showing a pass number, up to three stars and a lock, all driven by state. It
 * replays its BgEffect position tween when it is the current pass or when PassItemManager accepts
 * a click. passId and state must be set before SetPassUI, and OnCreate's child lookups must
 * already have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPassItem : UIButton
{
    private Text PassNum;
    private Transform StarBg;
    private GameObject Star1;
    private GameObject Star2;
    private GameObject Star3;
    private GameObject LockImg;
    private GameObject BGEffect;
    
    public UIImage m_BG;
    public Transform BGEffect_tf;
    public UGUI.UITweenPosition m_Tween;

    public int passId { get; set; }
    public int state { get; set; }
    public delegate void PassDelegate(GameObject go);
    public PassDelegate OnPassItemClick;

    public UIImage BossIcon;

    protected override void OnCreate()
    {
        base.OnCreate();
        PassNum = (Text)transform.Find("BgEffect/PassNum").GetComponent(typeof(Text));
        StarBg = transform.Find("BgEffect/StarBg");
        Star1 = transform.Find("BgEffect/Star1").gameObject;
        Star2 = transform.Find("BgEffect/Star2").gameObject;
        Star3 = transform.Find("BgEffect/Star3").gameObject;
        LockImg = transform.Find("LockImg").gameObject;
        BGEffect = transform.Find("BgEffect").gameObject;

        m_BG = GetElement<UIImage>("Bg");
        BGEffect_tf = BGEffect.transform;

        OnBindEventClick(OnPassClick);

        m_Tween = BGEffect.GetComponent<UGUI.UITweenPosition>();

        BossIcon = GetElement<UIImage>("BgEffect/BossIconBg/bossIcon");
    }

    void OnPassClick(GameObject go)
    {
        if(OnPassItemClick != null)
        {
            OnPassItemClick(go);
        }

        // The click is forwarded to OnPassItemClick first; the tween replays only when
        // SelectPassItem(passId) returns something other than -1.
        if (MonoSingleton<PassItemManager>.Instance.SelectPassItem(passId) != -1)
        {
            m_Tween.ResetToBeginning();
            m_Tween.PlayForward();
        }
    }
    //passId :1,2,3,  代表第1关，第2关，第3关
    public void SetPassUI()
    {
        PassNum.text = passId.ToString();
        // These six pass numbers never show stars, whatever their state.
        if (passId == 3 || passId == 7 || passId == 10 || passId == 14 || passId == 17 || passId == 21)
        {
            StarBg.gameObject.SetActive(false);
            Star1.SetActive(false);
            Star2.SetActive(false);
            Star3.SetActive(false);
        }
        else
        {
            // The stars follow state: -1 or lower shows no stars and the lock, 0 shows only the
            // empty background, and 2 shows the background with Star1 and Star2.
            StarBg.gameObject.SetActive(state > -1);
            Star1.SetActive(state > 0);
            Star2.SetActive(state > 1);
            Star3.SetActive(state > 2);
        }

        LockImg.gameObject.SetActive(state <= -1);

        if (DataCenter.Instance.PassData.curGamePass == passId)
        {
            m_Tween.ResetToBeginning();
            m_Tween.PlayForward();
        }
    }
}
