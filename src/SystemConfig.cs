/*
 * Keeps the user's local settings as a lazily created static LocalSetting and persists them to
 * config.xml under a per-platform data directory. Init and InitConfig delete any existing file and
 * write the current Instance back. LoadConfig reads the file through XMLUtil and falls back to
 * InitConfig when the result is empty or null, or when reading throws. Platform paths follow
 * Application.platform: the editors and the Windows player use the project folder, while iOS and
 * Android use a GameRes folder under persistentDataPath.
 */
using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 系统默认设置配置类，主要存储上次用户的一些设置，用于游戏初始化的时候直接使用
/// </summary>
public class SystemConfig
{
    private static LocalSetting m_instance = null;

    public const string PLATFORM_SSJJ = "4399";

    public static LocalSetting Instance
    {
        get
        {
            if (m_instance == null)
            {
                // Created on first read and recreated if null was assigned, so the getter never
                // returns null.
                m_instance = new LocalSetting();
            }
            return m_instance;
        }
        set
        {
            m_instance = value;
        }
    }
    /// <summary>
    /// 配置路径
    /// </summary>
    public static readonly string ConfigPath = PlatFormPersistentDataPath + "/config.xml";

    public static readonly string AttackVerifyXMlPath = Application.dataPath + "/Resources/Data/XML/AttackVerifyData.xml";

    /// <summary>
    /// 初始化配置文件
    /// </summary>
    public static void Init()
    {
        InitConfig();
    }

    /// <summary>
    /// 初始化配置
    /// </summary>
    public static void InitConfig()
    {
        if (File.Exists(ConfigPath))
        {
            // Deleting first means InitConfig overwrites any stored settings with the in-memory
            // Instance, which is a fresh LocalSetting if nothing was loaded.
            File.Delete(ConfigPath);
        }

        SaveConfig();
    }

    /// <summary>
    /// 保存
    /// </summary>
    public static void SaveConfig()
    {
        List<LocalSetting> settingList = new List<LocalSetting>();
        settingList.Add(Instance);

        XMLUtil.SaveXMLList<LocalSetting>(ConfigPath, settingList, "record");
    }

    /// <summary>
    /// 加载系统配置文件
    /// </summary>
    public static void LoadConfig()
    {
        try
        {
            Dictionary<int, LocalSetting> XMLconfigMap = XMLUtil.LoadXML<LocalSetting>(ConfigPath, true);

            if (XMLconfigMap != null && XMLconfigMap.Count > 0)
            {
                // Only key 0 is read; if it is absent the lookup throws KeyNotFoundException,
                // which the catch turns into InitConfig.
                Instance = XMLconfigMap[0];
            }
            else
            {
                InitConfig();
            }
        }
        catch
        {
            InitConfig();
        }
    }

    /// <summary>
    /// PC 数据目录
    /// </summary>
    public static string PCPath
    {
        get
        {
            // Replace removes every occurrence of Assets, so a project at /Game/Assets yields
            // /Game/.
            return Application.dataPath.Replace("Assets", string.Empty);
        }
    }

    /// <summary>
    /// Android资源目录
    /// </summary>
    public static string AndroidPath
    {
        get
        {
            return Application.persistentDataPath + "/GameRes";
        }
    }

    /// <summary>
    /// IOS资源目录
    /// </summary>
    public static string IOSPath
    {
        get
        {
            return Application.persistentDataPath + "/GameRes";
        }
    }

    /// <summary>
    /// 用户下载资源、资讯目录
    /// </summary>
    public static string ResOutterPath
    {
        get
        {
            return PlatFormPersistentDataPath;
        }
    }

    /// <summary>
    /// 平台资源目录
    /// </summary>
    public static string PlatFormPersistentDataPath
    {
        get
        {
            string path = string.Empty;
            switch (Application.platform)
            {

                case RuntimePlatform.OSXEditor:
					path = PCPath;
					break;
                case RuntimePlatform.WindowsPlayer:
					path = PCPath;
					break;
                case RuntimePlatform.WindowsEditor:
					path = PCPath;
					break;

                case RuntimePlatform.IPhonePlayer:
                    path = IOSPath;
                    break;

                case RuntimePlatform.Android:
                    path = AndroidPath;
                    break;

                default:
                    // Other platforms, including the macOS player, get an empty string, so
                    // ConfigPath becomes /config.xml.
                    path = string.Empty;
                    break;
            }
            return path;
        }
    }
}
