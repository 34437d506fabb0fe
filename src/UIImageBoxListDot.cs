/*
 * A reward slot that shows up to three icon and count pairs from the reward dictionary of
 * SDaysData entry 7, plus an "Img" overlay toggled by AlreadyGet. OnCreate collects three fixed
 * child pairs into parallel lists indexed by slot, and InitInfo fills those slots in order.
 */
using System;
using UnityEngine;
using UGUI;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIImageBoxListDot : UIImageBoxDot
{
    const string ContentsName = "Contents";
    const string CountName = "Count";
    Image ContentsImage;
    Text count;

    const string ContentsName2 = "Contents2";
    const string CountName2 = "Count2";
    Image ContentsImg2;
    Text Count2;

    const string ContentsName3 = "Contents3";
    const string CountName3 = "Count3";
    Image ContentsImg3;
    Text Count3;

    List<Image> ContextImg = new List<Image>();
    List<Text> ContextCount = new List<Text>();


    const string BackImgName = "Img";
    Transform BackImg;

    protected override void OnCreate()
    {
        base.OnCreate();
        // Every Contents and Count child must exist, because a null from Find fails at
        // GetComponent. Only the "Img" child is optional.
        ContentsImage = this.transform.Find(ContentsName).GetComponent<Image>();
        count = this.transform.Find(CountName).GetComponent<Text>();
        ContextImg.Add(ContentsImage);
        ContextCount.Add(count);

        ContentsImg2 = this.transform.Find(ContentsName2).GetComponent<Image>();
        Count2 = this.transform.Find(CountName2).GetComponent<Text>();
        ContextImg.Add(ContentsImg2);
        ContextCount.Add(Count2);

        ContentsImg3 = this.transform.Find(ContentsName3).GetComponent<Image>();
        Count3 = this.transform.Find(CountName3).GetComponent<Text>();
        ContextImg.Add(ContentsImg3);
        ContextCount.Add(Count3);


        BackImg = transform.Find(BackImgName);
    }

    public override void AlreadyGet(bool flag)
    {
        AlreadyGetFlag = flag;
        if (BackImg != null)
        {
            BackImg.gameObject.SetActive(flag);
        }
    }

    public override void InitInfo(int count, string pathImg, bool flag, int _index, string tip = "", bool btnTip = true)
    {
        // Slots are filled from config entry 7 in the dictionary's enumeration order. Each icon
        // path is pathImg plus the reward key, so "Icon/" with key 101 gives "Icon/101".
        Dictionary<int, int> reward = ConfigDataT<SDaysData>.dataMap[7].reward;
        int slot = 0;
        foreach (var item in reward)
        {
            ContextImg[slot].overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(pathImg + item.Key.ToString());
            // Integer division truncates, so 2500 shows "x2k" and 999 shows "x999".
            if (item.Value >= 1000)
            {
                ContextCount[slot].text = "x" + item.Value / 1000 + "k";
            }
            else
            {
                ContextCount[slot].text = "x" + item.Value.ToString();
            }
            slot += 1;
            // Stops after three entries because there are only three slots. With fewer entries,
            // the remaining slots keep their old content.
            if (slot == 3)
            {
                break;
            }
        }

        AlreadyGet(flag);
        Index = _index;
    }
}
