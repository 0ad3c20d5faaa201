/*
 * Checks the config tables loaded into the Config object, the account values kept in PlayerPrefs,
 * the head-icon drag log, the swipe direction flag and the UI event hub. Each test loads a scene
 * first so that its objects wake. It then reads results through static accessors, component fields
 * or the printed log.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// The config tables, the saved account, and the smaller parts: head icons, swipe area, event hub.
public class ConfigAndPartsTests : GameTest
{
    [Fact]
    public void ConfigTablesLoadAtAwakeAndLookUpRowsOrDefaults()
    {
        Load("Level_01");
        LoadGameConfigDB db = Commands.Find("Config").GetComponent<LoadGameConfigDB>();
        // Loading the scene alone sets the static Instance to this component, so lookups need no
        // separate setup call.
        Assert.Same(db, LoadGameConfigDB.Instance);
        Assert.Equal("In use", db.GetLanguageInfo(14).LaunguageEN);
        // Lookups that miss return a default row rather than null: language 999 gives GameTextGUID
        // 0, theme 99 a row named 春天, and role 99 the AppConfig.BuyRolePrice.
        Assert.Equal(0, db.GetLanguageInfo(999).GameTextGUID);
        Assert.Equal("bg_autumn", db.GetThemeInfo(3).BgImage.name);
        Assert.Equal("春天", db.GetThemeInfo(99).Name);
        Assert.Equal(300, db.GetShopBuyRoleInfo(4).Price);
        Assert.Equal(AppConfig.BuyRolePrice, db.GetShopBuyRoleInfo(99).Price);
        Assert.Equal(6, db.GetShopRoleAll().Count);
        Assert.Equal("Undo", db.GetGameElement(2).ElementNameEn);
        // A game element miss still returns an object, only with a null name, whereas LoadLevel
        // past 25 returns null itself.
        Assert.Null(db.GetGameElement(99).ElementNameEn);
        Assert.Equal(48, db.LoadLevel(19).UnlockLevelNeedStar);
        Assert.Null(db.LoadLevel(26));
    }

    [Fact]
    public void TheAccountStartsWithDefaultsBuysRolesAndUnlocksThemesByLevel()
    {
        Load("Level_01");
        Assert.Equal(1, PlayerAccountDB.SettingSound);
        Assert.Equal(1, PlayerAccountDB.SettingMusic);
        Assert.Equal(0, PlayerAccountDB.SettingLaunguage);
        Assert.Equal(1, PlayerAccountDB.CurrentTheme);
        Assert.Equal(1, PlayerAccountDB.CurrentUseRoleID);
        Assert.Equal(new[] { 1 }, PlayerAccountDB.GetShopRoleUnlockList());
        Assert.Equal(new[] { 1 }, PlayerAccountDB.GetShopThemeUnlockList());
        // Adding 250 and then having 50 left means role 3 costs 200, and the purchase appends 3 to
        // the unlock list.
        PlayerAccountDB.AddCoin(250);
        PlayerAccountDB.BuyShopRole(3);
        Assert.Equal(50, PlayerAccountDB.CoinCount);
        Assert.Equal(new[] { 1, 3 }, PlayerAccountDB.GetShopRoleUnlockList());
        // The theme unlock list follows CurrentMaxLevel each time it is read: raising it to 10
        // opens themes 2 and 3 with no purchase.
        PlayerPrefs.SetInt("CurrentMaxLevel", 10);
        Assert.Equal(new[] { 1, 2, 3 }, PlayerAccountDB.GetShopThemeUnlockList());
    }

    [Fact]
    public void HeadIconScrollLogsItsVelocityAndTheSwipeAreaTracksDirection()
    {
        Load("Level_Shop");
        // A drag of 20 on HeadIcons logs a velocity of (200, 0).
        Assert.Contains("> (200.00, 0.00)", Run("drag HeadIcons 20"));
        UIButton_OnEndDrag swipe = Commands.Find("SelectLevel").GetComponent<UIButton_OnEndDrag>();
        // A negative drag sets m_IsRightToLeft and a positive drag clears it.
        Run("drag SelectLevel -100");
        Assert.True(swipe.m_IsRightToLeft);
        Run("drag SelectLevel 100");
        Assert.False(swipe.m_IsRightToLeft);
    }

    [Fact]
    public void TheEventHubDeliversEachEventToEveryListener()
    {
        Load("Level_01");
        List<int> commands = new List<int>();
        UnityAction<UIParameterInfo> record = info => commands.Add(info.ButtonCMD);
        // The hub is static, so the listener is removed straight after the click to keep it out of
        // later tests.
        SystemCommonEvent.Instance.GameUIEvent.AddListener(record);
        string output = Run("click WatchAd");
        SystemCommonEvent.Instance.GameUIEvent.RemoveListener(record);
        Assert.Equal(new[] { AppConfig.Button_101_OpenADforShop }, commands);
        Assert.Contains("ButtonCMD=101", output);
        Assert.Contains("open ad", output);
    }
}
