/*
 * Loads comma-separated tables from Unity Resources into a flat lookup keyed by column header and
 * row label. It also builds the default local save record for a player and splits monster material
 * strings into indexed paths. IData.InitData creates DataTable and IDList, so it must run before
 * GetProperty or pIDList are used; a subclass calls it with a resource path and can extend it
 * through OnInitData, which runs last. LocalSetting's constructor calls Init, which reads several
 * ConfigDataT tables and SystemCaller.Instance.BTOffice() to fill each setting, passing every
 * dictionary and list to Misc helpers with '|', ':' and '*' as separators. MonsterMaterial stands
 * alone and only parses its constructor text.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 数据基类
/// </summary>
public class IData
{
    /// <summary>
    /// 存放DataTable的内容，key=每个表格的标题，value=除去标题后的值
    /// </summary>
    protected Hashtable DataTable;
    /// <summary>
    /// ID列表
    /// </summary>
    protected List<int> IDList;
    /// <summary>
    /// Count of data rows, set by InitData: it starts at the number of lines after the first and
    /// drops by one for each blank line and for the header row labelled Id.
    /// </summary>
    private int DataRow;

    public IData()
    {
    }

    /// <summary>
    /// ID列表属性
    /// </summary>
    public List<int> pIDList
    {
        get
        {
            // Null until InitData has run, because the constructor leaves IDList unassigned.
            return IDList;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="fileName">文件路径+文件名</param>
    protected void InitData(string fileName)
    {
        // Both collections are replaced rather than cleared, so a second InitData call discards
        // everything the first one loaded.
        DataTable = new Hashtable();
        IDList = new List<int>();

        //加载csv文件
        TextAsset text = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        // Rows are split on '\r' alone, so in a file with CRLF endings every line after the first
        // still starts with '\n'; the Trim below and the "\n" test in the loop rely on that.
        var lineArray = text.text.Split('\r');
        var Line = new string[lineArray.Length][];
        for (int i = 0; i < lineArray.Length; i++)
        {
            // Cells are split on every comma, with no handling of quoted fields, so a value
            // containing a comma is spread over two cells.
            Line[i] = lineArray[i].Split(',');
        }

        int nLine = Line.Length;
        // The column count comes from the first line only; a later row with fewer cells throws
        // inside the try below, and the rest of that row is dropped.
        int nColum = Line[0].Length;
        int IDRow = 0;
        // Worked case: six lines (a first line, the Id header row, three data rows and a trailing
        // "\n") start DataRow at 5; the blank line and the Id row each subtract one, leaving 3.
        DataRow = nLine - 1;

        for (int rr = 1; rr < nLine; rr++)
        {
            // A trailing line break leaves a last line that is either empty or just "\n"; skipping
            // it keeps that line from adding an entry or a zero ID.
            if (Line[rr][0] == "\n" || Line[rr][0] == string.Empty)
            {
                //最后有回车的情况下，会多一行nLine越界
                DataRow--;
                continue;
            }
            //获取每行的第一个单元格内容（标签）
            string firstCell = Line[rr][0].Trim();
            // The header row is not skipped: after IDRow is set it is stored like any other row,
            // under keys such as "Name_Id", and its label also reaches the ID conversion below.
            if (firstCell == "Id")
            {
                //此行为第二行，值为所有标签
                DataRow--;
                IDRow = rr;
            }

            // Hashtable.Add throws on a duplicate key and the cell index throws on a short row;
            // either way the empty catch abandons only the remaining columns of this row, and the
            // columns already added stay.
            try
            {
                //从字典里读取数据方法：例如：DataTable["Id_103"]  取得ID=103行的Id这个标签内容

                for (int cc = 1; cc < nColum; cc++)
                {
                    // Key is header plus "_" plus the row label: with headers "Id,Name" and the
                    // row "103,Sword", cc=1 stores "Sword" under "Name_103". Column 0 is never
                    // stored, because it is the label itself.
                    DataTable.Add(Line[IDRow][cc] + "_" + firstCell, Line[rr][cc]);
                }
            }
            catch { }

            int id = 0;
            try
            {
                // A label that is not an integer, such as the Id header row, fails conversion and
                // is recorded as 0 below.
                id = Convert.ToInt32(firstCell);
            }
            catch
            {
                id = 0;
            }
            // Keeps each ID once in first-seen order; 0 appears at most once however many rows
            // have non-numeric labels.
            if (!IDList.Contains(id))
            {
                IDList.Add(id);
            }
        }
        // Runs after DataTable, IDList and DataRow are all filled, so an override can read any
        // property.
        OnInitData();
    }

    /// <summary>
    /// 获取数据行数
    /// </summary>
    /// <returns></returns>
    public int GetDataRow()
    {
        // Holds its last value until InitData runs again, and is zero before the first call.
        return DataRow;
    }

    /// <summary>
    /// 初始化调用，可重写此方法做一些初始化工作
    /// </summary>
    protected virtual void OnInitData()
    {

    }

    protected virtual string GetProperty(string name, int id)
    {
        // Forwards to the string overload, so both lookups build the same "name_id" key.
        return GetProperty(name, id.ToString());
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="name">内容标签</param>
    /// <param name="id">内容ID</param>
    /// <returns></returns>
    protected virtual string GetProperty(string name, string id)
    {
        // Builds the same key InitData stored: GetProperty("Name", "103") reads the cell in column
        // Name of the row labelled 103.
        string key = name + "_" + id;
        if (DataTable.ContainsKey(key))
        {
            return DataTable[key].ToString();
        }
        // A missing header, a missing row or a cell dropped during loading all come back as an
        // empty string, not as null or an exception.
        return string.Empty;
    }

    public void JustInit()
    {

    }
}

/// <summary>
/// Player save fields stored mostly as serialized strings, plus the defaults Init writes into them.
/// </summary>
public class LocalSetting
{
    /// <summary>
    /// Caps how many roles whose key leaves 101 after % 1000 go into each role dictionary Init
    /// builds.
    /// </summary>
    int MaxRoleNum = 5;//读取本地配置的最大角色的数量

    /// <summary>
    /// Every property is null or zero here, so each IsNullOrEmpty guard in Init passes on
    /// construction and all defaults are written.
    /// </summary>
    public LocalSetting()
    {
        Init();
    }

    //角色id set get
    public int id { get; set; }

    //下线时间set get
    public string lastOfflineTime { get; set; }

    //关卡通关状态set get
    public string PassInfo { get; set; }                                //key=关卡ID, value 0-未通关 1-已通关 -1-关卡未开启  2-完美通关   3-解锁
    /// <summary>
    /// Init writes the same serialized string it builds for PassInfo into this field, so its first
    /// values are pass states rather than star counts.
    /// </summary>
    public string PassStar { get; set; }                                //key= 关卡ID, value 过关星数  0,1,2,3  数字表示星数
    /// <summary>
    /// Given the same initial string as PassInfo and PassStar by Init.
    /// </summary>
    public string VictoryGiftPack { get; set; }                                //key= 关卡ID, value 是否领取过胜利大礼包   -1:礼包为空   0：未领取  1：没领取

    /// <summary>
    /// 上次游戏的关卡，当主动退出关卡后，要记录一个ID，永远返回到默认关卡
    /// </summary>
    public int LastLevelGamePass { get; set; }    

    public int curUnlockPass { get; set; }                              //最近解锁关卡ID

    public int curGamePass { get; set; }                                //当前游戏关卡ID

    /// <summary>
    /// Init sets this to the number of PassData entries minus one, or to -1 when that table is
    /// empty.
    /// </summary>
    public int MaxPassCount { get; set; }                               //最大通关关卡数目


    #region 竞技场高分情况
    /// <summary>
    /// 竞技场角色高分 key为角色ID value 为分数
    /// </summary>
    public string HighScores { get; set; }
    /// <summary>
    /// Init fills this with one 1000 per PassData entry, joined with '*', in step with HighScores.
    /// </summary>
    public string Rank { get; set; }
    #endregion

    //新手引导标记set get
    public string GuideGroup { get; set; }                             //key=引导组ID, value 引导组解锁状态  0-已解锁，1-未解锁
    public string FinishedGuides { get; set; }                        //key=引导ID, 引导依次编号从0起

    #region 角色
    //当前角色id
    public int curRoleID { get; set; }                                //当前角色ID

    //角色解锁状态 
    public string RoleStateDic { get; set; }                            //key=角色ID, value 角色解锁状态  1-待购买，2-已解锁，3-未解锁， 自动战斗模式的时候，只选择主角色

    public string RoleWeaponStateDic { get; set; }

    public string RoleLevelDic { get; set; }                           //角色的等级

    public string RoleTitlelDic { get; set; }                           //角色的当前称号

    public string RoleEquipmentDic { get; set; }                           //角色的装备状态
    #endregion

    //会员Flag
    public int Vip { get; set; }

    //会员福利领取标识  0未领取   1已领取    
    public int VipReward { get; set; }

    //游戏难度set get
    public int GameMode { get; set; }

    //游戏音效set get
    public int GameSoundCol { get; set; }

    //游戏音效set get
    public int GameAudio { get; set; }                                  //游戏音频

    //每日登陆set get
    public int DailyRegistration { get; set; }                          //每日登陆天数  

    //每日游戏 第几天
    public int LandGameDay { get; set; }                                //游戏登陆月份

    //每日游戏 第几月
    public int LandGameYear { get; set; }                               //游戏登陆年份  

    //体力恢复用的时间
    public string EngeryTime { get; set; }

    //抽奖次数恢复用的时间
    public string LotteryTime { get; set; }                             //奖金倒计时

    //领奖倒计时
    public string DailyNum { get; set; }

    #region 任务
    /// <summary>
    /// Init always rebuilds this from the three mission tables, even when it already holds a value.
    /// </summary>
    public string TaskState { get; set; }                              //key=任务ID, value 任务完成度  0-未完成，1-已完成，2 -可领取奖励，3-领取奖励  
    public string TaskCount { get; set; }                              //任务完成进度

    #region 无尽模式
    /// <summary>
    /// 无尽模式任务的完成状态,每个任务前面3次领取需要弹出结算界面，第四次之后领取不需要弹出结算界面
    /// </summary>
    public string EndlessState { get; set; }              //key=任务ID, value 任务完成度 

    /// <summary>
    /// 无尽模式当前任务编号
    /// </summary>
    public int curEndlessTaskID { get; set; }         

    public int CurEndlessTaskCnt { get; set; }        //任务进度

    /// <summary>
    /// 无尽模式角色历史第一名击杀量
    /// </summary>
    public int HistoryHighScore { get; set; }        

    /// <summary>
    /// 无尽模式每日角色第一名击杀量
    /// </summary>
    public int WeeklyHighScore { get; set; }                            

    /// <summary>
    /// 无尽模式刷新时间
    /// </summary>
    public string EndlessRefreshTime { get; set; }                      
    #endregion

    public string PigAwardsTime { get; set; }                           //领奖时间

    #endregion

    public int QualityLevel { get; set; }                               //游戏中的画面质量等级  

    #region 天守保卫战
    public string TDPropDataInfo { get; set; }                         // 天守保卫战道具数据  TDPropData
    public string TDShopIDDict { get; set; }                           //key=商店物品ID,value=被选择状态 0 未选择 1 已选择       

    //自动选择角色开关
    public int AutomaticChooseRole { get; set; }                       //0--关闭自动选择游戏角色   1--开放自动选择游戏角色                             
    #endregion

    #region 天守保卫战新手任务
    /// <summary>
    /// 任务状态 key=任务ID value 任务完成度  HasExeCount = -1, NoFinish = 0,  CanClaim = 1, FinishClaim = 2
    /// </summary>
    public string TDTaskState { get; set; }

    /// <summary>
    /// 任务进度 key= 任务ID, value 任务进度
    /// </summary>
    public string TDTaskCount { get; set; }

    /// <summary>
    /// 刷新显示任务ID 每次刷新新手任务面板会刷新显示任务ID
    /// </summary>
    public string TDShowTaskID { get; set; }

    /// <summary>
    /// 刷新任务次数
    /// </summary>
    public int RefreshTaskCount { get; set; }

    /// <summary>
    /// 当日完成任务数目
    /// </summary>
    public int CompletedTaskCount { get; set; }                         
    #endregion

    #region 关卡任务
    public string TDPassTaskState { get; set; }                   //关卡任务完成情况   1-等待完成 2-可以领取 3-已经领取

    public int TDMainPanelEventBtnClickCount { get; set; }        //天守主界面紧急命令按钮 点击次数 进行一次累加

    public int TDMainPanelGralicClickCount { get; set; }          //点击道具空格子 类型为150的物品空间格子次数

    public int TDShopPanelGiftBtnClickCount { get; set; }         //曲线图按钮点击了几次
    #endregion

    #region 抽奖
    //已抽奖顺位
    public int LotteryCount { get; set; }

    //是否抽过奖 0 第一天没抽 1 第一天抽过奖 
    public int Lottery { get; set; }

    //点击签到的次数
    public int SignDay { get; set; }
    #endregion

    #region 任务攻略
    /// <summary>
    /// 任务攻略引导是否完成标记
    /// </summary>

    public int ShieldGuideFinished { get; set; }                        //盾牌问号引导是否完成

    public int ShengjiangGuideFinished { get; set; }                    //升将引导是否完成

    public int WeaponSkillGuideFinished { get; set; }                   //开启武器技能引导是否完成
    #endregion

    #region 天守引导
    /// <summary>
    /// 天守引导的具体步骤
    /// </summary>
    public int TDGuideStep { get; set; }
    #endregion

    #region 累计充值
    /// <summary>
    /// 累计充值的数值
    /// </summary>
    public int TDAmount { get; set; }

    /// <summary>
    /// 累计充值领取情况
    /// </summary>
    public string TDAmountData { get; set; }                
    #endregion

    #region 装备商店
    /// <summary>
    /// 0 显示装备商店弹框 1 不显示弹框 没有点击过
    /// </summary>
    public int EquipmentGuide { get; set; }                             
    #endregion

    /// <summary>
    /// 抢天守排行榜数据序列化
    /// </summary>
    public string PaiHang { get; set; }                                  

    #region 用户信息
    /// <summary>
    /// 用户名
    /// </summary>
    public string UserName { get; set; }                              
    #endregion

    /// <summary>
    /// 本地配置表getset值初始化
    /// </summary>
    public void Init()
    {
        #region 一次性更改本地存储数值
        // One scratch dictionary shared by most sections below; each section clears it before
        // filling it, so leftovers from the previous section never leak into the next string.
        Dictionary<int, int> tLocalInfo = new Dictionary<int, int>();

        List<int> highScores = new List<int>();
        #endregion

        //1.抽奖post status set
        {
            // Assigned without a guard, so every Init call resets it, together with Vip,
            // LotteryCount, curRoleID, the game settings, the daily counters and both timers.
            Lottery = 1;
        }

        //2.对游戏进行会员标识
        {
            //文件之中存进去的数值类型还是string
            if (SystemCaller.Instance.BTOffice() == (int)ValueType.isAd)
            {
                // Only the isAd result from BTOffice marks the player as VIP; any other value
                // gives 0.
                Vip = (int)ValueType.isAd;
            }
            else
            {
                Vip = 0;
            }
        }

        //3.游戏抽奖状态set
        {
            // A positive Vip gives 10 lottery draws and anything else gives 5.
            if (Vip > 0)
            {
                LotteryCount = 10;
            }
            else
            {
                LotteryCount = 5;
            }
        }

        //4.当前角色
        {
            // Fixed starting role; 2101 % 1000 is 101, so it passes the same role filter used
            // below.
            curRoleID = 2101;
        }

        #region 以前的内容
        //5.角色的解锁状态
        if (string.IsNullOrEmpty(RoleStateDic))
        {
            int index = 0;
            tLocalInfo.Clear();
            foreach (var item in ConfigDataT<TDRoleData>.dataMap)
            {
                if (SystemCaller.Instance.BTOffice() == (int)ValueType.NoAd)
                {
                    // 0101 is an ordinary decimal literal in C# and equals 101, so keys such as
                    // 2101 and 3101 match while 2102 does not. At most MaxRoleNum matches are
                    // taken, in the order dataMap enumerates them.
                    if (item.Key % 1000 == 0101 && index < MaxRoleNum)
                    {
                        // With the NoAd result each role keeps its configured unLock flag, 2 when
                        // set and 3 when not; every other result marks all chosen roles 3.
                        tLocalInfo.Add(item.Key, item.Value.unLock == true ? 2 : 3);
                        index += 1;
                    }
                }
                else
                {
                    if (item.Key % 1000 == 0101 && index < MaxRoleNum)
                    {
                        tLocalInfo.Add(item.Key, 3);
                        index += 1;
                    }
                }
            }
            // Passes '|' and ':' as the separators; every role dictionary below uses the same
            // pair.
            RoleStateDic = Misc.DictToString(tLocalInfo, '|', ':');
        }
        //6.角色的弓箭
        if (string.IsNullOrEmpty(RoleWeaponStateDic))
        {
            int index = 0;
            tLocalInfo.Clear();
            foreach (var item in ConfigDataT<TDRoleData>.dataMap)
            {
                if (item.Key % 1000 == 0101 && index < MaxRoleNum)
                {
                    // Only the isAd result pre-assigns each role's configured weaponId; otherwise
                    // the weapon slot is 0.
                    if (SystemCaller.Instance.BTOffice() == (int)ValueType.isAd)
                    {
                        tLocalInfo.Add(item.Key, item.Value.weaponId);
                    }
                    else
                    {
                        tLocalInfo.Add(item.Key, 0);
                    }
                    index += 1;
                }
            }
            RoleWeaponStateDic = Misc.DictToString(tLocalInfo, '|', ':');
        }

        //7.角色的等级
        if (string.IsNullOrEmpty(RoleLevelDic))
        {
            int index = 0;
            tLocalInfo.Clear();
            foreach (var item in ConfigDataT<TDRoleData>.dataMap)
            {
                if (item.Key % 1000 == 0101 && index < MaxRoleNum)
                {
                    // Every chosen role starts at level 0.
                    tLocalInfo.Add(item.Key, 0);
                    index += 1;
                }
            }
            RoleLevelDic = Misc.DictToString(tLocalInfo, '|', ':');
        }

        //8.角色的解锁称号
        if (string.IsNullOrEmpty(RoleTitlelDic))
        {
            int index = 0;
            tLocalInfo.Clear();
            foreach (var item in ConfigDataT<TDRoleData>.dataMap)
            {
                if (item.Key % 1000 == 0101 && index < MaxRoleNum)
                {
                    // Every chosen role starts with title 1.
                    tLocalInfo.Add(item.Key, 1);
                    index += 1;
                }
            }
            RoleTitlelDic = Misc.DictToString(tLocalInfo, '|', ':');
        }
        #endregion



        //13.角色的装备
        {
            if (string.IsNullOrEmpty(RoleEquipmentDic))
            {
                int index = 0;
                tLocalInfo.Clear();
                foreach (var item in ConfigDataT<TDEquipmentData>.dataMap)
                {
                    // Equipment of Type 1 starts at 0 only with the NoAd result; all other
                    // entries, and every entry under any other result, start at 1.
                    if (item.Value.Type == 1 && SystemCaller.Instance.BTOffice() == (int)ValueType.NoAd)
                    {
                        tLocalInfo.Add(item.Key, 0);
                    }
                    else
                    {
                        tLocalInfo.Add(item.Key, 1);
                    }
                    index += 1;
                }
                RoleEquipmentDic = Misc.DictToString(tLocalInfo, '|', ':');
            }
        }

        #region 关卡通关情况
        //11.关卡通关情况
        if (string.IsNullOrEmpty(PassInfo))
        {
            int index = 0;

            highScores.Clear();
            List<int> ranks = new List<int>();
            //tLocalInfo--key=关卡ID, value 0-未通关 1-已通关 -1-关卡未开启 2-完美通关
            tLocalInfo.Clear();
            #region 用于关和关的passinfo
            Dictionary<int, int> curUnlockPassType = new Dictionary<int, int>();
            Dictionary<int, int> curGamePassType = new Dictionary<int, int>();
            #endregion

            // One pass over PassData fills the pass states, the high-score list and the rank list,
            // so all three hold one entry per pass in the same order.
            foreach (var item in ConfigDataT<PassData>.dataMap)
            {
                if(SystemCaller.Instance.BTOffice() == (int)ValueType.isAd)
                {
                    // The first pass enumerated starts at 3 and the rest at 0 with the isAd
                    // result; otherwise the first starts at 0 and the rest at -1.
                    tLocalInfo.Add(item.Key, (index == 0 ? 3 : 0));
                }
                else
                {
                    tLocalInfo.Add(item.Key, (index == 0 ? 0 : -1));
                }
                // Both dictionaries are filled but never serialized or stored.
                curUnlockPassType.Add(item.Key, 0);//存在未解锁
                curGamePassType.Add(item.Key, 0);//存在已解锁
                highScores.Add(0);
                ranks.Add(1000);
                index += 1;

            }
            PassInfo = Misc.DictToString(tLocalInfo, '|', ':');
            HighScores = Misc.ListToString(highScores, '*');
            Rank = Misc.ListToString(ranks, '*');
            PassStar = Misc.DictToString(tLocalInfo, '|', ':');
            VictoryGiftPack = Misc.DictToString(tLocalInfo, '|', ':');

            // Worked case: ten PassData entries leave index at 10, so MaxPassCount becomes 9.
            MaxPassCount = index - 1;
        }
        #endregion
        //0 没通关
        LastLevelGamePass = 0;

        // One entry per TDRechargeData key, each at 0.
        if (string.IsNullOrEmpty(TDAmountData))
        {
            tLocalInfo.Clear();
            foreach (var item in ConfigDataT<TDRechargeData>.dataMap)
            {
                tLocalInfo.Add(item.Key, 0);
            }
            TDAmountData = Misc.DictToString(tLocalInfo, '|', ':');
        }
        #region 关于新手引导
        //14.是否玩过的问题
        int GuideGroupSize = 6;
        if (string.IsNullOrEmpty(GuideGroup))
        {
            tLocalInfo.Clear();
            // The bound is inclusive, so seven groups, 0 through 6, are written.
            for (int i = 0; i <= GuideGroupSize; ++i)
            {
                //只有首次进入游戏的时候才都是解锁状态 其余为 没解锁状态
                tLocalInfo.Add(i, i > -1 ? 1 : 0);

            }

            GuideGroup = Misc.DictToString(tLocalInfo, '|', ':');
        }
        #endregion
        #region 已经完成新手引导的id列表
        // Replaces a null value with an empty string and leaves a non-empty value as it is.
        if (string.IsNullOrEmpty(FinishedGuides))
        {
            FinishedGuides = string.Empty;
        }
        #endregion
        #region set 游戏设置属性
        //15.游戏设置属性
        GameMode = 1;
        GameSoundCol = 1;
        GameAudio = 1;
        #endregion



        #region 每日登陆奖励接口
        //16.每日登陆奖励接口
        DailyRegistration = 0;
        LandGameDay = 0;
        LandGameYear = 0;
        #endregion

        #region 体力倒计时
        //17.体力倒计时
        EngeryTime = System.DateTime.Now.ToString();
        #endregion

        #region 抽奖倒计时
        //18.抽奖倒计时
        LotteryTime = System.DateTime.Now.ToString();
        #endregion

        #region 领取奖励倒计时
        //19.领取奖励倒计时
        DailyNum = string.Empty;
        #endregion

        #region 任务

        #region 天守保卫战商店
        //天守保卫战的商店是否选择不同的道具
        if (string.IsNullOrEmpty(TDShopIDDict))
        {
            // One entry per TDShopData key, each starting unselected at 0.
            tLocalInfo.Clear();
            //初始化商店ID
            foreach (var item in ConfigDataT<TDShopData>.dataMap)
            {
                tLocalInfo.Add(item.Key, 0);
            }
            TDShopIDDict = Misc.DictToString(tLocalInfo, '|', ':');
        }
        #endregion 

        #region 天守领取赏金的时间纪录本地存储
        // Used only when PigAwardsTime is empty.
        List<string> awardTimeList = new List<string>();
        if (string.IsNullOrEmpty(PigAwardsTime))
        {
            awardTimeList.Clear();
            // One fixed default time, copied into three slots and joined with '*'; ToString uses
            // the current culture's date format.
            DateTime defaultAwardTime = new DateTime(1970, 1, 1, 06, 00, 00);
            for (int i = 0; i < 3; ++i)
            {
                awardTimeList.Add(defaultAwardTime.ToString());
            }
            PigAwardsTime = Misc.ListToString(awardTimeList, '*');
        }
        #endregion

        #region 无尽模式数值重置
        // The endless section resets the scores and the refresh time only when no endless state
        // has been saved yet.
        if (string.IsNullOrEmpty(EndlessState))
        {
            int index = 0;
            HistoryHighScore = 0;
            WeeklyHighScore = 0;
            EndlessRefreshTime = System.DateTime.Now.ToString();
            tLocalInfo.Clear();
            foreach (var item in ConfigDataT<MissionNoEndData>.dataMap)
            {
                // The first mission enumerated becomes the current endless task with progress 0
                // and state 1; all others start at 0.
                if (index == 0)
                {
                    curEndlessTaskID = item.Key;
                    CurEndlessTaskCnt = 0;
                    tLocalInfo.Add(item.Key, 1);
                }
                else
                {
                    tLocalInfo.Add(item.Key, 0);
                }
                ++index;
            }
            EndlessState = Misc.DictToString(tLocalInfo, '|', ':');
        }
        #endregion

        #region 日常任务
        TaskState = string.Empty;
        tLocalInfo.Clear();
        // The three mission tables go into one dictionary, so an ID that appears in more than one
        // of them makes Add throw.
        foreach (var item in ConfigDataT<DayMissionData>.dataMap)
        {
            tLocalInfo.Add(item.Key, 0);
        }
        foreach (var item in ConfigDataT<GrowMissionData>.dataMap)
        {
            tLocalInfo.Add(item.Key, 0);
        }
        foreach (var item in ConfigDataT<RecordMissionData>.dataMap)
        {
            tLocalInfo.Add(item.Key, 0);
        }

        TaskState = Misc.DictToString(tLocalInfo, '|', ':');

        TaskCount = string.Empty;
        tLocalInfo.Clear();
        foreach (var item in ConfigDataT<DayMissionData>.dataMap)
        {
            tLocalInfo.Add(item.Key, 0);
        }
        foreach (var item in ConfigDataT<GrowMissionData>.dataMap)
        {
            tLocalInfo.Add(item.Key, 0);
        }
        foreach (var item in ConfigDataT<RecordMissionData>.dataMap)
        {
            tLocalInfo.Add(item.Key, 0);
        }
        TaskCount = Misc.DictToString(tLocalInfo, '|', ':');
        #endregion

        #region 天守保卫战任务
        // Rebuilt on every Init call, as are TDTaskCount, TDPassTaskState, TDShowTaskID,
        // RefreshTaskCount and CompletedTaskCount.
        TDTaskState = string.Empty;
        tLocalInfo.Clear();
        foreach (var item in ConfigDataT<TDMissionData>.dataMap)
        {
            tLocalInfo.Add(item.Key, 0);
        }
        TDTaskState = Misc.DictToString(tLocalInfo, '|', ':');
        TDPassTaskState = string.Empty;
        tLocalInfo.Clear();
        Dictionary<int, List<Dictionary<int, int>>> tLocalList = new Dictionary<int, List<Dictionary<int, int>>>();
        List<Dictionary<int, int>> dictList = new List<Dictionary<int, int>>();
        foreach (var item in ConfigDataT<PassData>.dataMap)
        {
            dictList.Clear();
            // Builds three single-entry dictionaries per pass, for task ids 1 to 3, each with
            // state 0.
            for (int q = 1; q < 4; ++q)
            {
                // A new dictionary for each task, so the three entries in the list do not share
                // one instance.
                tLocalInfo = new Dictionary<int, int>();       //<任务id,任务状态> 状态：1-等待完成 2-可以领取 3-已经领取
                tLocalInfo.Add(q, 0);
                dictList.Add(tLocalInfo);
            }
            tLocalList.Add(item.Key, dictList);

        }
        // Passes four separators, '|', ':', '*' and '/', for the nested pass-to-task-list map.
        TDPassTaskState = Misc.DictListToString(tLocalList, '|', ':', '*', '/');          //<关卡ID,<任务id,任务状态>>
        TDTaskCount = string.Empty;
        tLocalInfo.Clear();
        foreach (var item in ConfigDataT<TDMissionData>.dataMap)
        {
            tLocalInfo.Add(item.Key, 0);
        }
        TDTaskCount = Misc.DictToString(tLocalInfo, '|', ':');
        TDShowTaskID = string.Empty;
        // Starts with three refreshes available.
        RefreshTaskCount = 3;
        CompletedTaskCount = 0;
        #endregion
        #endregion

        //初始化游戏中画质等级
        QualityLevel = -1;

        #region 天守保卫战道具设置（用来记录之前未解锁道具功能的数值）
        // Only TDPropData entries whose type string equals "1" are stored; every other entry is
        // left out of the string.
        if (string.IsNullOrEmpty(TDPropDataInfo))
        {
            TDPropDataInfo = string.Empty;
            tLocalInfo.Clear();
            foreach (var keyItem in ConfigDataT<TDPropData>.dataMap)
            {
                if (ConfigDataT<TDPropData>.dataMap[keyItem.Key].type.Equals("1"))
                {
                    //只读取天守道具 天守道具类型为1 除开开关
                    tLocalInfo.Add(keyItem.Key, 0);
                    // With the isAd result the gold, diamond, energy and shield props copy values
                    // from TDGameGlobalData, the listed material props get 99, and the rest stay
                    // 0.
                    if (SystemCaller.Instance.BTOffice() == (int)ValueType.isAd)
                    {
                        if (keyItem.Key == (int)EnumDataDef.TDPropDataName.owngold)
                        {
                            tLocalInfo[keyItem.Key] = TDGameGlobalData.Instance.BTowngold;
                        }
                        else if (keyItem.Key == (int)EnumDataDef.TDPropDataName.owndiamond)
                        {
                            tLocalInfo[keyItem.Key] = TDGameGlobalData.Instance.BTowndiamond;
                        }
                        else if (keyItem.Key == (int)EnumDataDef.TDPropDataName.ownenergy)
                        {
                            tLocalInfo[keyItem.Key] = TDGameGlobalData.Instance.BTownenergy;
                        }
                        else if (keyItem.Key == (int)EnumDataDef.TDPropDataName.ownshield)
                        {
                            tLocalInfo[keyItem.Key] = TDGameGlobalData.Instance.BTownshield;
                        }
                        else if (keyItem.Key == 60010 || keyItem.Key == (int)EnumDataDef.TDPropDataName.owncao
                                || keyItem.Key == (int)EnumDataDef.TDPropDataName.ownmu 
                                || keyItem.Key == (int)EnumDataDef.TDPropDataName.ownsha || keyItem.Key == (int)EnumDataDef.TDPropDataName.ownshi
                                || keyItem.Key == (int)EnumDataDef.TDPropDataName.ownye || keyItem.Key == (int)EnumDataDef.TDPropDataName.ownyu)
                        {
                            tLocalInfo[keyItem.Key] = 99;
                        }
                    }
                    else if(keyItem.Key == (int)EnumDataDef.TDPropDataName.ownenergy)
                    {
                        tLocalInfo[keyItem.Key] = EnergyManager.Instance.EneryInit();
                    }
                }

            }
            TDPropDataInfo = Misc.DictToString(tLocalInfo, '|', ':');
        }

        #endregion

        #region 自动选择角色
        //1--自动选择角色   0--不自动
        AutomaticChooseRole = (int)ValueType.isAd;
        #endregion

        #region 排行榜数据
        //排行榜一定要判定null
        if (string.IsNullOrEmpty(PaiHang))
        {
            PaiHang = string.Empty;
            Dictionary<string, int> saveDic = new Dictionary<string, int>();
            // A name already used moves i back and retries, so the loop ends only after 100
            // distinct names are stored.
            for (int i = 0; i < 100; ++i)
            {
                string ChineseName = new RandomChinese().GetRandomChinese();
                if (saveDic.ContainsKey(ChineseName))
                {
                    //有开始相同的则重新弄一个
                    --i;
                    continue;
                }
                // Unity's integer Random.Range excludes its upper bound, so scores fall between
                // 10000 and 499999.
                saveDic.Add(ChineseName, UnityEngine.Random.Range(10000, 500000));
            }
            PaiHang = Misc.DictToString(saveDic, '|', ':');
        }
        #endregion

        #region 用户名
        if (string.IsNullOrEmpty(UserName))
        {
            // Produces a name with a four-digit suffix from 1000 to 9999, since the upper bound is
            // excluded.
            UserName = string.Format("游客{0}", UnityEngine.Random.Range(1000, 10000));
        }
        #endregion
    }
}

//怪物的素材结构  记录了正常的路径 受伤的路径 和行走的路径
public class MonsterMaterial
{
    #region  interlayer
    //怪物的素材
    List<string> details;
    #endregion

    #region template method
    /// <summary>
    /// Parses text made of '|'-separated segments in key:value form and keeps only the value of
    /// each: "a:x|b:y" gives x then y. A segment without ':' throws an index error.
    /// </summary>
    public MonsterMaterial(string text)
    {
        details = new List<string>();
        string[] BigMaterials = text.Split("|".ToCharArray());
        for (int s = 0; s < BigMaterials.Length; s++)
        {
            string[] SmallMaterial = BigMaterials[s].Split(":".ToCharArray());
            details.Add(SmallMaterial[1]);
        }
    }
    /// <summary>
    /// 获取怪物的正常路径  未发现受伤  索引0
    /// </summary>
    public string NormalPath
    {
        get
        {
            // Index 0 is the first segment; empty text still yields one segment, so that string
            // has no ':' and the constructor throws before this is read.
            return details.Count > 0 ? details[0] : string.Empty;
        }
    }

    /// <summary>
    /// 获取怪物的受伤路径  索引 1
    /// </summary>
    public string InjuryPath
    {
        get
        {
            // Returns an empty string when the text had fewer than two segments.
            return details.Count > 1 ? details[1] : string.Empty;
        }
    }

    /// <summary>
    /// 获取怪物的行走路径  索引2  异常的状态
    /// </summary>
    public string WalkPath
    {
        get
        {
            // Returns an empty string when the text had fewer than three segments.
            return details.Count > 2 ? details[2] : string.Empty;
        }
    }
    #endregion
}
