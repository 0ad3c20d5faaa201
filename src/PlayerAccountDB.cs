using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved data in PlayerPrefs: launches, ads, settings, coins, stars, level, theme and
/// roles. StarCount and CurrentMaxLevel are written by the play scene, which is not in this code.
/// </summary>
public static class PlayerAccountDB
{
    /// 0 until the first launch is recorded
    public static int OpenApp { get { return PlayerPrefs.GetInt("OpenApp", 0); } }

    public static void SetOpenApp(int value)
    {
        PlayerPrefs.SetInt("OpenApp", value);
    }

    /// 0 shows ads, 1 once ads were bought off
    public static int HaveAds { get { return PlayerPrefs.GetInt("HaveAds", 0); } }

    public static void SetHaveAds(int value)
    {
        PlayerPrefs.SetInt("HaveAds", value);
    }

    /// 0 off, 1 on
    public static int SettingMusic { get { return PlayerPrefs.GetInt("SettingMusic", 1); } }

    public static void SetSettingMusic(int value)
    {
        PlayerPrefs.SetInt("SettingMusic", value);
    }

    /// 0 off, 1 on
    public static int SettingSound { get { return PlayerPrefs.GetInt("SettingSound", 1); } }

    public static void SetSettingSound(int value)
    {
        PlayerPrefs.SetInt("SettingSound", value);
    }

    /// 0 English, 1 Chinese
    public static int SettingLaunguage { get { return PlayerPrefs.GetInt("SettingLaunguage", 0); } }

    public static void SetSettingLaunguage(int value)
    {
        PlayerPrefs.SetInt("SettingLaunguage", value);
    }

    public static int CoinCount { get { return PlayerPrefs.GetInt("CoinCount", 0); } }

    public static void AddCoin(int count)
    {
        PlayerPrefs.SetInt("CoinCount", CoinCount + count);
    }

    public static int StarCount { get { return PlayerPrefs.GetInt("StarCount", 0); } }

    public static int CurrentMaxLevel { get { return PlayerPrefs.GetInt("CurrentMaxLevel", 0); } }

    /// The level that the play scene is to load.
    public static void SetCurrentLevel(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
    }

    public static int CurrentTheme { get { return PlayerPrefs.GetInt("CurrentTheme", 1); } }

    public static void SetCurrentTheme(int id)
    {
        PlayerPrefs.SetInt("CurrentTheme", id);
    }

    public static ThemeInfo GetThemeInfo()
    {
        return GetThemeInfoByID(CurrentTheme);
    }

    public static ThemeInfo GetThemeInfoByID(int id)
    {
        return LoadGameConfigDB.Instance.GetThemeInfo(id);
    }

    /// <summary>
    /// The themes whose UnlockLevel is at most the highest level finished.
    /// </summary>
    public static List<int> GetShopThemeUnlockList()
    {
        List<int> list = new List<int>();
        foreach (ThemeInfo info in LoadGameConfigDB.Instance.m_GameUIDataTable.ThemeList)
        {
            if (info.UnlockLevel <= CurrentMaxLevel)
            {
                list.Add(info.ID);
            }
        }
        return list;
    }

    /// <summary>
    /// The owned roles; role 1, the one in use from the start, is owned from the start.
    /// </summary>
    public static List<int> GetShopRoleUnlockList()
    {
        List<int> list = new List<int>();
        list.Add(1);
        foreach (string s in PlayerPrefs.GetString("ShopRoleUnlock").Split(','))
        {
            int id;
            if (int.TryParse(s, out id) && !list.Contains(id))
            {
                list.Add(id);
            }
        }
        return list;
    }

    public static bool IsEverBought(int id)
    {
        return GetShopRoleUnlockList().Contains(id);
    }

    /// <summary>
    /// Takes the role's price from the coins and adds it to the owned roles.
    /// </summary>
    public static void BuyShopRole(int id)
    {
        AddCoin(-GetRoleInfo(id).Price);
        List<int> list = GetShopRoleUnlockList();
        list.Add(id);
        PlayerPrefs.SetString("ShopRoleUnlock", string.Join(",", list));
    }

    public static int CurrentUseRoleID { get { return PlayerPrefs.GetInt("CurrentUseRoleID", 1); } }

    public static void SaveCurrentUseRoleID(int id)
    {
        PlayerPrefs.SetInt("CurrentUseRoleID", id);
    }

    public static ShopBuyRoleInfo GetRoleInfo(int id)
    {
        return LoadGameConfigDB.Instance.GetShopBuyRoleInfo(id);
    }

    public static Color GetShopLockMaskColor()
    {
        return LoadGameConfigDB.Instance.m_GameUIDataTable.ShopLockMaskColor;
    }

    public static Color GetButtonOnDownColor()
    {
        return LoadGameConfigDB.Instance.m_GameUIDataTable.ButtonOnDown;
    }
}
