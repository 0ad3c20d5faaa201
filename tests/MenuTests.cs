/*
 * Drives the main menu and shop scenes through clicks and keys, checking panels, animator states,
 * sprites, log lines and saved settings. Settings are seeded in PlayerPrefs before Load when the
 * scene must start from them. Other settings are changed after Load to show that a handler rereads
 * them at click time. Sound and music state is checked both in PlayerAccountDB and through whether
 * the matching AudioSource is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// Main menu, its commands, settings, toggles and keys.
public class MenuTests : GameTest
{
    /// <summary>
    /// A muted channel shows up here as a disabled AudioSource on the named object.
    /// </summary>
    static bool Enabled(string source) => Commands.Find(source).GetComponent<AudioSource>().enabled;

    [Fact]
    public void MainMenuShowsTheSavedLanguageLogoStarsAndStoreLeaderboard()
    {
        // Saving language 1 before the load makes the menu pick the logo_ch sprite.
        PlayerPrefs.SetInt("SettingLaunguage", 1);
        PlayerPrefs.SetInt("StarCount", 30);
        Load("Level_01");
        Assert.Equal("logo_ch", SpriteOf("Logo"));
        Assert.Equal("30", TextOf("StarCount"));
        // Rank shows and NoRank stays hidden in this scene.
        Assert.True(Active("Canvas/Settings/Rank"));
        Assert.False(Active("Canvas/Settings/NoRank"));
    }

    [Fact]
    public void MenuCommandsOpenPanelsAndLoadScenes()
    {
        Load("Level_01");
        Run("click Setting");
        Assert.True(Active("Canvas/Settings"));
        // Opening Settings also hides the main page effect.
        Assert.False(Active("MainPage/MainPageEffect"));
        Run("click OtherGame");
        Assert.True(Active("OtherGames"));
        Run("click CloseOtherGames");
        // Closing OtherGames plays its OurGame animator state rather than deactivating the object.
        Assert.Equal("OurGame", AnimOf("OtherGames"));
        Assert.Contains("open ad", Run("click WatchAd"));
        // Home reloads Level_01 itself, while Start and Shop both go to Level_Shop.
        Assert.Contains("Loaded scene Level_01", Run("click Home"));
        Assert.Contains("Loaded scene Level_Shop", Run("click Start"));
        // Start left the menu, so it is loaded again before Shop is clicked.
        Load("Level_01");
        Assert.Contains("Loaded scene Level_Shop", Run("click Shop"));
    }

    [Fact]
    public void SisterGameButtonsOpenTheStorePageOfTheBuild()
    {
        Load("Level_01");
        Run("click OtherGame");
        Assert.Contains("Browser opens https://play.google.com/store/apps/details?id=", Run("click TheEggs"));
        // isGooglePlay picks the store link: it is true by default and gives the Google Play page,
        // while false gives the other store's page.
        Commands.Find("MainPage").GetComponent<Panel_Level01>().isGooglePlay = false;
        Assert.Contains("Browser opens https://www.taptap.com/app/", Run("click Path"));
    }

    [Fact]
    public void ShareUsesTheSavedLanguage()
    {
        Load("Level_01");
        Run("click Setting");
        Assert.Contains("Interesting combinations", Run("click Share"));
        // Changing the saved language after the load still switches the share text, so Share reads
        // the setting on each click.
        PlayerPrefs.SetInt("SettingLaunguage", 1);
        Assert.Contains("趣味益智", Run("click Share"));
    }

    [Fact]
    public void LeaderboardButtonOpensThePlatformLeaderboard()
    {
        Load("Level_01");
        Run("click Setting");
        Assert.Contains("The platform's leaderboard opens", Run("click Rank"));
    }

    [Fact]
    public void SettingsSwitchTheLanguageTeamPanelAndStoreWithAClick()
    {
        PlayerPrefs.SetInt("SettingLaunguage", 1);
        Load("Level_01");
        Run("click Setting");
        // The dropdown opens on the saved language index.
        Assert.Equal(1, Commands.Find("LanguageDropdown").GetComponent<Dropdown>().value);
        Assert.Equal("音效", TextOf("SoundLabel"));
        // One click on Language flips the saved value from 1 to 0 and relabels the logo, sound
        // label and title at once, with the click sound.
        Assert.Contains("Sound: click", Run("click Language"));
        Assert.Equal(0, PlayerAccountDB.SettingLaunguage);
        Assert.Equal("logo_en", SpriteOf("Logo"));
        Assert.Equal("Sound", TextOf("SoundLabel"));
        Assert.Equal("Settings", TextOf("SettingsTitle"));
        // TeamButton toggles the Team panel on and then off again.
        Run("click TeamButton");
        Assert.True(Active("Settings/Team"));
        Run("click TeamButton");
        Assert.False(Active("Settings/Team"));
        Assert.Contains("Browser opens https://itunes.apple.com/", Run("click AppStore"));
        Run("click CloseSetting");
        // Closing Settings plays its Set animator state.
        Assert.Equal("Set", AnimOf("Settings"));
    }

    [Fact]
    public void SoundAndMusicTogglesApplyAtOnceAndSilenceClicks()
    {
        Load("Level_01");
        Run("click Setting");
        // Turning sound off saves 0, swaps the toggle sprite and disables SoundEffects, so later
        // clicks print no Sound line.
        Run("click SoundToggle");
        Assert.Equal(0, PlayerAccountDB.SettingSound);
        Assert.Equal("toggle_off", SpriteOf("SoundToggle"));
        Assert.False(Enabled("SoundEffects"));
        Assert.DoesNotContain("Sound:", Run("click TeamButton"));
        Run("click MusicToggle");
        Assert.Equal(0, PlayerAccountDB.SettingMusic);
        Assert.False(Enabled("Music"));
        // Turning sound back on enables the source again, so clicks sound again while music stays
        // off.
        Run("click SoundToggle");
        Assert.True(Enabled("SoundEffects"));
        Assert.Contains("Sound: click", Run("click TeamButton"));
    }

    [Fact]
    public void TogglesAndSourcesStartFromTheSavedState()
    {
        // Only sound is saved off, so at load SoundEffects starts disabled while Music stays
        // enabled, and the toggle sprites match.
        PlayerPrefs.SetInt("SettingSound", 0);
        Load("Level_01");
        Assert.False(Enabled("SoundEffects"));
        Assert.True(Enabled("Music"));
        Run("click Setting");
        Assert.Equal("toggle_off", SpriteOf("SoundToggle"));
        Assert.Equal("toggle_on", SpriteOf("MusicToggle"));
    }

    [Fact]
    public void KeysChooseThemesAddACoinAndWipeSavedData()
    {
        Load("Level_Shop");
        // Keys in the shop scene: F3 picks theme 3, F5 adds one coin and refreshes Coins, and F7
        // wipes saved data back to 0 coins and theme 1.
        Run("key F3");
        Assert.Equal(3, PlayerAccountDB.CurrentTheme);
        Run("key F5");
        Assert.Equal(1, PlayerAccountDB.CoinCount);
        Assert.Equal("1", TextOf("Coins"));
        Run("key F7");
        Assert.Equal(0, PlayerAccountDB.CoinCount);
        Assert.Equal(1, PlayerAccountDB.CurrentTheme);
    }

    [Fact]
    public void TheBackKeyQuitsUnlessAnAdIsOpen()
    {
        int quits = 0;
        System.Action quit = () => quits++;
        // Quits are counted through Application.quitting, and the hook is removed in finally so
        // that it does not reach later tests.
        Application.quitting += quit;
        try
        {
            Load("Level_01");
            // With an interstitial ad open, a frame with Escape does not quit, and the later
            // Escape sent through Commands quits once.
            FyberUIManger.Instance.InterstitialAdsOnclick();
            Host.Frame(KeyCode.Escape);
            Assert.Equal(0, quits);
            Run("key Escape");
            Assert.Equal(1, quits);
        }
        finally
        {
            Application.quitting -= quit;
        }
    }
}
