/*
 * Covers the level select panel in the shop scene. It checks how each cell draws from saved stars,
 * the max level and per-level results, and what a tap does for each cell state. It also checks how
 * page buttons, drags and timed transitions move between pages and scenes. State is seeded in
 * PlayerPrefs before Load, and timed steps advance with wait commands.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// Level select: cells, taps, pages and swipes.
public class SelectLevelTests : GameTest
{
    /// <summary>
    /// The panel is looked up on each use, because every Load builds new objects.
    /// </summary>
    static Panel_SelectLevel Panel => Commands.Find("SelectLevel").GetComponent<Panel_SelectLevel>();

    [Fact]
    public void CellsShowFinishedOpenAndLockedLevelsOnThreePages()
    {
        PlayerPrefs.SetInt("StarCount", 30);
        PlayerPrefs.SetInt("CurrentMaxLevel", 10);
        // LevelTime_3 set to 2 gives cell 3 two full stars and an empty third.
        PlayerPrefs.SetInt("LevelTime_3", 2);
        Load("Level_Shop");
        Assert.Equal("30 / 75", TextOf("Stars"));
        Assert.Equal("cell_finished", SpriteOf("cell_3/Bg"));
        Assert.Equal("star_full", SpriteOf("cell_3/Star2"));
        Assert.Equal("star_empty", SpriteOf("cell_3/Star3"));
        Assert.Equal("5", AnimOf("cell_3/Spine"));
        Assert.Equal(Color.black, Obj("cell_3/Example/Colour2").GetComponent<Image>().color);
        // With max level 10, cell 11 plays state 0 and cell 12 plays state 3 with its Bg hidden,
        // while cell 19 shows the locked sprite.
        Assert.Equal("0", AnimOf("cell_11/Spine"));
        Assert.Equal("3", AnimOf("cell_12/Spine"));
        Assert.False(Active("cell_12/Bg"));
        Assert.Equal("cell_locked", SpriteOf("cell_19/Bg"));
        Assert.Equal("5", AnimOf("cell_19/Spine"));
        // There are nine cells per page: cell 9 sits on Page1, 18 on Page2 and 25 on Page3.
        Assert.Equal("Page1", Obj("cell_9").transform.parent.name);
        Assert.Equal("Page2", Obj("cell_18").transform.parent.name);
        Assert.Equal("Page3", Obj("cell_25").transform.parent.name);
    }

    [Fact]
    public void TappingTheNextOrAFinishedLevelStartsIt()
    {
        // With max level 2, both level 3 and the finished level 1 start, and each saves
        // CurrentLevel before MainScene loads.
        PlayerPrefs.SetInt("CurrentMaxLevel", 2);
        Load("Level_Shop");
        Assert.Contains("Loaded scene MainScene", Run("click cell_3"));
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Load("Level_Shop");
        Run("click cell_1");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void TappingAnOpenLevelPastTheNextShowsText30()
    {
        Load("Level_Shop");
        // With nothing saved, level 5 is open but not the next level, so the tap shows the Hint
        // and plays refuse without loading. The Hint hides after 1.5 seconds.
        string output = Run("click cell_5");
        Assert.Equal("Finish the levels before it first", TextOf("Hint"));
        Assert.Equal("Tishi", AnimOf("Hint"));
        Assert.Contains("Sound: refuse", output);
        Assert.DoesNotContain("MainScene", output);
        Run("wait 1.5");
        Assert.False(Active("SelectLevel/Hint"));
    }

    [Fact]
    public void TappingALockedLevelPlaysTheUnlockAnimation()
    {
        Load("Level_Shop");
        // Level 10 is locked: only the Unlock animation plays, and CurrentLevel stays unwritten.
        Run("click cell_10");
        Assert.Equal("unlock", AnimOf("Unlock"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void PageButtonsStepWithinThreePagesAndShowTheStarsNeeded()
    {
        PlayerPrefs.SetInt("StarCount", 22);
        Load("Level_Shop");
        Assert.Equal("1-9", TextOf("PageText"));
        // Forward stops at the third page: three presses show 19-25 with 48 stars needed and hide
        // PageInfo.
        Run("click Forward");
        Assert.Equal("10-18", TextOf("PageText"));
        Assert.Equal("Select_Page1", AnimOf("Row"));
        Assert.True(Active("SelectLevel/PageInfo"));
        Run("click Forward", "click Forward");
        Assert.Equal("19-25", TextOf("SelectLevel/PageInfo/PageText"));
        Assert.Equal("48", TextOf("NeedStar"));
        Assert.False(Active("SelectLevel/PageInfo"));
        Assert.Equal("Select_Page2", AnimOf("Row"));
        // Back from page 3 plays Back_1, and NeedStar shows the saved count of 22.
        Run("click Back");
        Assert.Equal("Back_1", AnimOf("Row"));
        Assert.Equal("22", TextOf("SelectLevel/NeedStarInfo/NeedStar"));
    }

    [Fact]
    public void AFlickStepsAPageAndASlowDragSnapsToTheNearest()
    {
        Load("Level_Shop");
        // A flick of -100 steps one page, and after 1 second the Row sits at -850, one page width.
        Run("drag SelectLevel -100");
        Assert.Equal(1, Panel.Level_Page);
        Run("wait 1");
        Assert.Equal(-850, Obj("Row").transform.localPosition.x);
        // With the extra argument 30, drags snap by distance: +1000 returns to page 0, and -700 of
        // an 850-wide page reaches page 1.
        Run("drag SelectLevel 1000 30");
        Assert.Equal(0, Panel.Level_Page);
        Run("wait 1");
        Run("drag SelectLevel -700 30");
        Assert.Equal(1, Panel.Level_Page);
    }

    [Fact]
    public void ReturnLoadsTheShopAndPlayLoadsMainSceneAfterTheTransition()
    {
        Load("Level_Shop");
        // Return and Play wait for their transitions: Level_Shop loads after 0.2 seconds, and
        // MainScene loads after a Transition clone appears and 0.6 seconds pass.
        Assert.DoesNotContain("Loaded scene", Run("click Return"));
        Assert.Contains("Loaded scene Level_Shop", Run("wait 0.2"));
        Assert.DoesNotContain("MainScene", Run("click Play"));
        Assert.True(Active("SelectLevel/Transition(Clone)"));
        Assert.Contains("Loaded scene MainScene", Run("wait 0.6"));
    }
}
