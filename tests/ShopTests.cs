/*
 * Checks the theme shop tiles and the role window in the shop scene. Theme tiles read their unlock
 * state from CurrentMaxLevel and change CurrentTheme and the background. The role window centres a
 * role by drag and logs the timeline it plays. One Buy button moves through buy, owned and in-use
 * states against the saved coin count.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// Theme shop and role window.
public class ShopTests : GameTest
{
    [Fact]
    public void ThemeTilesShowTheirStateAndAnUnlockedTileBecomesCurrent()
    {
        // At max level 5, theme 2 is unlocked and theme 3 still shows its level 10 requirement,
        // while theme 1 is current and has no label.
        PlayerPrefs.SetInt("CurrentMaxLevel", 5);
        Load("Level_Shop");
        Assert.Equal("bg_spring", SpriteOf("ThemeBg"));
        Assert.False(Active("Theme1/State"));
        Assert.Equal("Unlocked", TextOf("Theme2/State"));
        Assert.Equal("Unlock at level 10", TextOf("Theme3/State"));
        // Choosing theme 2 hides its label and mask and labels theme 1 Unlocked, and clicking the
        // locked theme 3 leaves the theme unchanged.
        Run("click Theme2");
        Assert.Equal(2, PlayerAccountDB.CurrentTheme);
        Assert.Equal("bg_summer", SpriteOf("ThemeBg"));
        Assert.False(Active("Theme2/State"));
        Assert.False(Active("Theme2/Mask"));
        Assert.Equal("Unlocked", TextOf("Theme1/State"));
        Run("click Theme3");
        Assert.Equal(2, PlayerAccountDB.CurrentTheme);
    }

    [Fact]
    public void ChineseLockedTilesPutTheLevelFirst()
    {
        PlayerPrefs.SetInt("SettingLaunguage", 1);
        Load("Level_Shop");
        // In Chinese the level number comes before the text.
        Assert.Equal("5 关解锁", TextOf("Theme2/State"));
        Assert.Equal("主题商店", TextOf("ShopTitle"));
    }

    [Fact]
    public void PressingATileTintsItUntilReleased()
    {
        Load("Level_Shop");
        // Btn_OnDown plays the click sound and tints the tile 0.8 grey, and Btn_OnUp restores
        // white.
        Assert.Contains("Sound: click", Run("send Theme2 Btn_OnDown"));
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f), Obj("Theme2").GetComponent<Image>().color);
        Run("send Theme2 Btn_OnUp");
        Assert.Equal(Color.white, Obj("Theme2").GetComponent<Image>().color);
    }

    [Fact]
    public void SwipingToARoleThenBuyingAndUsingIt()
    {
        PlayerPrefs.SetInt("CoinCount", 150);
        Load("Level_Shop");
        Assert.Equal("In use", TextOf("BuyText"));
        Assert.False(Active("Buy/CoinIcon"));
        Assert.True(Active("Role3/lock"));
        // Dragging -200 centres role 2. The timeline name joins the old and new role numbers, and
        // the log adds the centred role, giving 12-2.
        Assert.Contains("Timeline Timeline12 plays", Run("drag RoleWindow -200"));
        Assert.Equal("12-2", TextOf("TimelineLog"));
        Assert.Equal("100", TextOf("BuyText"));
        Assert.True(Active("Buy/CoinIcon"));
        // The first Buy spends 100 of 150 and unlocks role 2, and a second Buy on the owned role
        // makes it current.
        Run("click Buy");
        Assert.Equal(50, PlayerAccountDB.CoinCount);
        Assert.Equal("50", TextOf("Coins"));
        Assert.False(Active("Role2/lock"));
        Assert.Equal(Color.white, Obj("Role2/Icon").GetComponent<Image>().color);
        Assert.Equal("Owned", TextOf("BuyText"));
        Run("click Buy");
        Assert.Equal(2, PlayerAccountDB.CurrentUseRoleID);
        Assert.Equal("In use", TextOf("BuyText"));
    }

    [Fact]
    public void TooFewCoinsRefuseThePurchaseAndGreyTheButton()
    {
        PlayerPrefs.SetInt("CoinCount", 100);
        Load("Level_Shop");
        Run("drag RoleWindow -200");
        // Coins are cut after the swipe, so the price check reads the saved count at click time:
        // 99 is short of 100, nothing is spent, and the button greys out and disables.
        PlayerPrefs.SetInt("CoinCount", 99);
        Assert.Contains("Gold coins are not enough!!!", Run("click Buy"));
        Assert.False(PlayerAccountDB.IsEverBought(2));
        Assert.Equal(99, PlayerAccountDB.CoinCount);
        Button buy = Commands.Find("Buy").GetComponent<Button>();
        Assert.False(buy.enabled);
        Assert.Equal(Color.gray, buy.GetComponent<Image>().color);
        Assert.Equal("100", TextOf("BuyText"));
        Assert.Contains("Buy is disabled", Run("click Buy"));
    }

    [Fact]
    public void TheCentredRoleStaysWithinOneToSix()
    {
        Load("Level_Shop");
        // Both ends hold: dragging right of role 1 logs 11-1, six left drags stop at 66-6, and one
        // right drag back plays Timeline65.
        Run("drag RoleWindow 200");
        Assert.Equal("11-1", TextOf("TimelineLog"));
        for (int i = 0; i < 6; i++) Run("drag RoleWindow -200");
        Assert.Equal("66-6", TextOf("TimelineLog"));
        Assert.Contains("Timeline Timeline65 plays", Run("drag RoleWindow 200"));
    }
}
