/*
 * Gathers shared game constants: object-pool keys, the 720x1280 design resolution and its float
 * and ratio forms, camera distance, gift and pet-skill IDs, and weapon keys. ItemContentStru is
 * the record for one placed item, and OffsetUnit is the entry type of its offset list.
 * ItemContentStru.Clone copies another record's fields into an existing instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = System.Random;


public class GameParam
{
    /// <summary>
    /// 道具对象池
    /// </summary>
    public const string ITEM_POOL = "ItemPool";
    /// <summary>
    /// 路对象池
    /// </summary>
    public const string ROAD_POOL = "RoadPool";
    /// <summary>
    /// 风景对象池
    /// </summary>
    public const string SCENERY_POOL = "SceneryPool";

    public const string EFFECT_POOL = "EffectPool";

    public const string CharaterPool = "CharaterPool";


    /// <summary>
    /// 设计分辨率
    /// </summary>
    public const int DEFAULT_SCREEN_WIDTH = 720;
    public const int DEFAULT_SCREEN_HEIGHT = 1280;

    /// <summary>
    /// 设计分辨率
    /// </summary>
    public const float DEFAULT_SCREEN_WIDTH_F = 720.0f;
    /// <summary>
    /// Float twins avoid integer division: 720 / 1280 as ints gives 0, while 720f / 1280f = 0.5625,
    /// which matches DEFAULT_ASPECT_RATIO (width over height).
    /// </summary>
    public const float DEFAULT_SCREEN_HEIGHT_F = 1280.0f;

    /// <summary>
    /// 设计分辨率长宽比
    /// </summary>
    public const float DEFAULT_ASPECT_RATIO = 0.5625f;


    /// <summary>
    /// 默认主摄像头距离
    /// </summary>
    public const float CAMERA_DISTANCE = 15.4f;

    public const int GIFT_PINK_DOG = 50001;
    public const int GIFT_MONKEY = 50003;

    /// <summary>
    /// This is static rather than const because persistentDataPath is only known at runtime. It is
    /// read when GameParam's static fields are first initialized.
    /// </summary>
    public static string DEFAULT_SAVE_PATH = Application.persistentDataPath;
}

/// <summary>
/// 物品类数据结构
/// </summary>
public class ItemContentStru
{
    /// <summary>
    /// 物品id，1.存档道具表里的id 2.每关阻挡文件里的阻挡物id
    /// </summary>
    public int id;
    /// <summary>
    /// 预制体名字 1.静态道具是对应的预制名 2.动态阻档是对应的prefab文件夹名
    /// </summary>
    public string prefabName;
    /// <summary>
    /// 该物件实例化时的坐标，有些道具在该基础上还有偏移
    /// 目前只有动态关卡有该概念
    /// </summary>
    public Vector3 pos;
    /// <summary>
    /// 该物件实例化时的旋转，有些道具在该基础上还有偏移
    /// 目前只有动态关卡有该概念
    /// </summary>
    public Quaternion rotate;
    /// <summary>
    /// 该物件实例化时的缩放，有些道具在该基础上还有偏移
    /// 目前只有动态关卡有该概念
    /// </summary>
    public Vector3 scale;
    /// <summary>
    /// 动态阻挡的关卡偏移量，有阻挡列表存储
    /// </summary>
    public List<OffsetUnit> offsetInfo;
    /// <summary>
    /// 道具的其他信息，是一个索引
    /// </summary>
    public string otherInfo;    //自定以关卡是模型的皮肤
    /// <summary>
    /// 物体的皮肤id，可以为空
    /// </summary>
    public string skinId;        //自定义关卡是道具的种类，0是道具，1是小怪 2是大怪 3是boss
    /// <summary>
    /// 存档类型
    /// </summary>
    public ESECTION_DATA_TYPE mType;

    /// <summary>
    /// Copies every field from ics into this instance; a null ics throws on the first line.
    /// offsetInfo is appended to, not replaced. If this has 1 offset and ics has 2, this has 3
    /// afterward.
    /// </summary>
    public void Clone(ItemContentStru ics)
    {
        id = ics.id;
        prefabName = ics.prefabName;
        pos = ics.pos;
        rotate = ics.rotate;
        scale = ics.scale;
        // When ics has no offset list, this instance's own list, null or not, is left unchanged.
        if (ics.offsetInfo != null)
        {
            if (offsetInfo == null)
            {
                offsetInfo = new List<OffsetUnit>();
            }
            // ToArray snapshots ics's list before the add, but the OffsetUnit objects are shared
            // between both records, not copied.
            offsetInfo.AddRange(ics.offsetInfo.ToArray());
        }
        otherInfo = ics.otherInfo;
        skinId = ics.skinId;
        mType = ics.mType;
    }
}

/// <summary>
/// One entry of ItemContentStru.offsetInfo: an index paired with a Vector3 offset.
/// </summary>
public class OffsetUnit
{
    public int index;
    public Vector3 offset;
}

/// <summary>
/// Each SKILL_n constant equals 52000 + n, for example SKILL_12 = 52012. Numbers 3 and 8 have no
/// constant.
/// </summary>
public class PetSkillNameDef
{
    public const int SKILL_1 = 52001;
    public const int SKILL_2 = 52002;
    public const int SKILL_4 = 52004;
    public const int SKILL_5 = 52005;
    public const int SKILL_6 = 52006;
    public const int SKILL_7 = 52007;
    public const int SKILL_9 = 52009;
    public const int SKILL_10 = 52010;
    public const int SKILL_11 = 52011;
    public const int SKILL_12 = 52012;
}

public class WeaponNameDef
{
    public const string TT = "TT";
    public const string FMTG = "FMTG";
    public const string GMZ = "GMZ";
    public const string QiLinGun = "QiLinGun";
    public const string SSXG = "SSXG";
    public const string YXMKZ = "YXMKZ";
    public const string HTJ = "HTJ";
    public const string JTJ = "JTJ";
    public const string LQBJ = "LQBJ";
    public const string THMJ = "THMJ";
    public const string ZQLYJ = "ZQLYJ";
    //武将武器
    public const string MuDao = "MuDao";
    /// <summary>
    /// These four aliases reuse earlier values (QKD is "JTJ", TieDao "LQBJ", WuRen "THMJ", YMPD
    /// "ZQLYJ"), so a comparison can't tell an alias from its source.
    /// </summary>
    public const string QKD = JTJ;
    public const string TieDao = LQBJ;
    public const string WuRen = THMJ;
    public const string YMPD = ZQLYJ;
    public const string BLBL = "BLBL";

}
