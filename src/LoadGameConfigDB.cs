/*
 * Loads four data tables from Resources in Awake and exposes them through the static Instance.
 * Callers then look entries up by a linear scan over each table's list. The shop, theme, text and
 * element lookups return a new empty object when nothing matches, while LoadLevel returns null, so
 * callers must handle the two kinds differently. Loading in Awake means the tables are ready when
 * other scripts query them in their Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadGameConfigDB : MonoBehaviour
{

    public static LoadGameConfigDB Instance = null;

    [Tooltip("程序自动加载，运行起来可以看到赋值")]
    public GameTextDataTable m_ChangeLanguage;
    public GameLevelDataTable m_GameLevelDataTable; //关卡的数据
    public GameUIDataTable m_GameUIDataTable;
    public GameElementTable m_GameElementTable;



    /// <summary>
    /// Panel_Level01.Start copies this flag, which then picks both the ranking button and the store
    /// each external link opens.
    /// </summary>
    public bool isGooglePlay = true;

    private void Awake()
    {
        Instance = this;
        // Resources.Load returns null when no asset of that type exists at the path, and the
        // lookups below would then throw on the null table.
        m_ChangeLanguage = Resources.Load<GameTextDataTable>("GameTextDataTable");
        m_GameLevelDataTable = Resources.Load<GameLevelDataTable>("GameLevelDataTable");
        m_GameUIDataTable = Resources.Load<GameUIDataTable>("GameUIDataTable");
        m_GameElementTable = Resources.Load<GameElementTable>("GameElementDataTable");
    }

    private void Start()
    {
        // Awake has already set Instance, so this only reassigns this same object and never fills
        // a null Instance.
        if (Instance != null)
        {
            Instance = this;
        }
    }

    public List<ShopBuyRoleInfo> GetShopRoleAll()
    {
        return m_GameUIDataTable.ShopRoleList;
    }

    /// <summary>
    /// Returns the first entry with a matching ID and skips null entries. With no match it returns
    /// a new default ShopBuyRoleInfo, so a missing ID gives an empty info rather than null.
    /// </summary>
    public ShopBuyRoleInfo GetShopBuyRoleInfo(int id)
    {
        ShopBuyRoleInfo t = new ShopBuyRoleInfo();
        List<ShopBuyRoleInfo> list_ShopBuyInfo = m_GameUIDataTable.ShopRoleList;

        for (int i = 0; i < list_ShopBuyInfo.Count; i++)
        {
            ShopBuyRoleInfo info = list_ShopBuyInfo[i];
            if (info != null && info.ID == id)
            {
                return info;
            }

        }

        return t;
    }

    /// <summary>
    /// Same scan as the shop lookup: the first theme with a matching ID, or a new empty ThemeInfo
    /// on a miss.
    /// </summary>
    public ThemeInfo GetThemeInfo(int id)
    {
        ThemeInfo info = new ThemeInfo();
        for (int i = 0; i < m_GameUIDataTable.ThemeList.Count; i++)
        {
            ThemeInfo themeInfo = m_GameUIDataTable.ThemeList[i];
            if (themeInfo != null && themeInfo.ID == id)
            {
                return themeInfo;
            }
        }


        return info;
    }

    /// <summary>
    /// Matches on GameTextGUID and the first match wins, so a duplicate GUID resolves to the
    /// earlier entry. A miss gives a new empty info.
    /// </summary>
    public GameTextDataTableInfo GetLanguageInfo(int id)
    {
        GameTextDataTableInfo info = new GameTextDataTableInfo();
        for (int i = 0; i < m_ChangeLanguage.TextDataTable.Count; i++)
        {
            GameTextDataTableInfo textInfo = m_ChangeLanguage.TextDataTable[i];
            if (textInfo.GameTextGUID == id)
            {
                return textInfo;
            }
        }
        return info;
    }

    /// <summary>
    /// Matches on GameElementId. A miss gives a new empty info, not null.
    /// </summary>
    public GameElementDataTableInfo GetGameElement(int id)
    {
        GameElementDataTableInfo info = new GameElementDataTableInfo();
        for (int i = 0; i < m_GameElementTable.ElementDataTable.Count; i++)
        {
            GameElementDataTableInfo elementInfo = m_GameElementTable.ElementDataTable[i];
            if (elementInfo.GameElementId == id)
            {
                return elementInfo;
            }
        }
        return info;
    }

    /// <summary>
    /// Returns null both when the level table failed to load and when no row has this GameLevel.
    /// Panel_SelectLevel.FillLevel uses the result directly, so every level from its levelStart to
    /// levelEnd needs a row.
    /// </summary>
    public GameLevelDataTableInfo LoadLevel(int level)
    {
        if (m_GameLevelDataTable != null)
        {
            List<GameLevelDataTableInfo> l = m_GameLevelDataTable.LevelDataTable;

            for (int i = 0; i < l.Count; i++)
            {
                if (l[i].GameLevel == level)
                {
                    return l[i];
                }
            }
        }
        return null;
    }





}
