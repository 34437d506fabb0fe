/*
 * Builds a leaderboard panel. On show it merges the stored ranking entries with the current
 * player's score and sorts them by score, highest first. It then fills the "Mine" summary and
 * spawns up to 20 rows from a template under the scroll content. Each row is a nested button whose
 * rank, ownership flag and entry must be set through SetPaiMing before Show, because its OnShow
 * reads them. Hiding the panel removes the spawned rows, so each show rebuilds the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TDPaihangbang : UIBoxBase
{
    private PlayerInfo myInfo;
    private GameObject m_ItemTemplate;
    private UIText myPaiming;
    private UIImage myIcon;
    private UIText myName;
    private UIText myScore;
    private UIText noPaiming;
    private Transform View;
    private List<PlayerInfo> infoList = new List<PlayerInfo>();

    class Item : UIButton
    {
        private UIImage PaimingImage;
        private UIImage Icon;
        private UIText PaimingText;
        private UIText Name;
        private UIText Score;

        private int PaiMing;
        private bool isMine;
        private PlayerInfo info;
        /// <summary>
        /// Rows for other players pick one of these at random every time they are shown, so their
        /// icon can change between shows.
        /// </summary>
        private string[] IconName = { "1101" , "2101" , "3101" , "4101" , "5101" };
        protected override void OnCreate()
        {
            base.OnCreate();
            PaimingImage = GetElement<UIImage>("PaiMingImage");
            Icon = GetElement<UIImage>("Icon");
            PaimingText = GetElement<UIText>("PaiMingText");
            Name = GetElement<UIText>("Name");
            Score = GetElement<UIText>("Score");
        }
        protected override void OnShow()
        {
            base.OnShow();
            // Ranks come from SetPaiMing starting at 1, so ranks 1 to 3 get a sprite named after
            // the rank number and later ranks show plain text.
            if(PaiMing <= 3)
            {
                PaimingImage.Show();
                PaimingText.Hide();
                PaimingImage.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDPaihangbang/{0}", PaiMing)));
            }
            else
            {
                PaimingImage.Hide();
                PaimingText.Show();
                PaimingText.SetText(PaiMing.ToString());
            }
            // The player's own row reads the name and score from live data instead of info, and it
            // keeps whatever icon the template has.
            if (isMine)
            {
                Name.SetText(DataCenter.Instance.PlayerData.UserName);
                Score.SetText(GameData.Instance.CurScore.ToString());
            }
            else
            {
                Name.SetText(info.Name);
                Score.SetText(info.Score.ToString());
                Icon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", IconName[Random.Range(0,IconName.Length)])));
            }
        }
        protected override void OnHide()
        {
            base.OnHide();
        }

        public void SetPaiMing(int value, bool flag,PlayerInfo info)
        {
            PaiMing = value;
            isMine = flag;
            this.info = info;
        }
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        m_ItemTemplate = transform.Find("Scroll View/Viewport/Content/Item").gameObject;
        myPaiming = GetElement<UIText>("Mine/Paiming");
        myIcon = GetElement<UIImage>("Mine/Icon");
        myName = GetElement<UIText>("Mine/Name");
        myScore = GetElement<UIText>("Mine/Score");
        noPaiming = GetElement<UIText>("Mine/NoPaiming");
        View = transform.Find("Scroll View/Viewport/Content");
        GetElement<UIButton>("BtnClose").OnBindEventClick(OnClick);

    }
    protected override void OnShow()
    {
        base.OnShow();
        // Clearing the list first stops entries from piling up over repeated shows.
        infoList.Clear();
        foreach(var item in DataCenter.Instance.PlayerData.PaiHang)
        {
            PlayerInfo info = new PlayerInfo(item.Key, item.Value);
            this.infoList.Add(info);
        }
        // A fresh object is made on every show, and rows find it by reference later, so a stored
        // entry with the same name and score is never mistaken for the player.
        myInfo = new PlayerInfo(DataCenter.Instance.PlayerData.UserName, GameData.Instance.CurScore);
        infoList.Add(myInfo);
        infoList.Sort(new Reverser<PlayerInfo>(typeof(PlayerInfo), "Score", ReverserInfo.Direction.DESC));
        // A player who sorts to the last index gets the no-ranking text. With 3 stored entries
        // plus the player, index 3 is at least 3 and shows no rank, while index 1 shows "2".
        if (infoList.IndexOf(myInfo) >= infoList.Count - 1)
        {
            noPaiming.Show();
            myPaiming.Hide();
        }
        else
        {
            noPaiming.Hide();
            myPaiming.Show();
            myPaiming.SetText((infoList.IndexOf(myInfo) + 1).ToString());
        }
        myName.SetText(DataCenter.Instance.PlayerData.UserName);
        myScore.SetText(GameData.Instance.CurScore.ToString());
        // The list is capped at 20 rows, so 5 entries give 5 rows.
        int count = Mathf.Min(20, infoList.Count);
        for (int i = 0; i < count; i++)
        {
            var row = AddElement<Item>(m_ItemTemplate, string.Format("item{0}", i));
            row.transform.SetParent(View);
            row.transform.localScale = Vector3.one;
            // The cast to object forces a reference comparison with myInfo.
            row.SetPaiMing(i + 1, (object)infoList[i] == myInfo, infoList[i]);
            row.Show();
        }
    }
    protected override void OnHide()
    {
        base.OnHide();
        // Removes the rows added in OnShow, so the next show does not add duplicates.
        RemoveDynamicElements(true);
    }

    private void OnClick(GameObject go)
    {
        Hide();
    }
}
