/*
 * Tests the ads and the remove-ads purchase by loading Level_01 on the stub engine, driving frames
 * with Run commands and checking printed stub output, saved player values and UI texts. Banner
 * timing is read from the Heyzap stub's printed lines. Ad outcomes are caught on
 * SystemCommonEvent's GameUnityADEvent, and the states are raised by calling FyberUIManger's
 * private display listeners through reflection. Because the Purchasing stub declines every
 * InitiatePurchase, the paid path is tested by calling IapVerifyTest.ProcessPurchase directly.
 */
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using Xunit;

/// Ads (FyberUIManger, FyberBanner) and the remove-ads purchase (IapVerifyTest).
public class AdsAndPurchaseTests : GameTest
{
    public AdsAndPurchaseTests()
    {
        // The store's controller is kept in a static field: each test starts uninitialised.
        typeof(IapVerifyTest).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Reads a private instance field of FyberUIManger.Instance by name, so a test can raise ad
    /// states without any ad being played.
    /// </summary>
    static T Listener<T>(string field) => (T)typeof(FyberUIManger).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(FyberUIManger.Instance);

    static IapVerifyTest Iap => Commands.Find("RemoveAds").GetComponent<IapVerifyTest>();

    [Fact]
    public void TheFirstLaunchShowsABannerAtOnceAndLaterLaunchesEvery180Seconds()
    {
        // The first launch counts OpenApp as 1 and shows a banner at once. The second Load is a
        // later launch, so its banner waits 180 seconds: 179 is not enough, and one second more
        // is.
        Assert.Contains("Heyzap shows a banner", Load("Level_01"));
        Assert.Equal(1, PlayerAccountDB.OpenApp);
        Assert.DoesNotContain("Heyzap shows a banner", Load("Level_01"));
        Assert.DoesNotContain("Heyzap shows a banner", Run("wait 179"));
        Assert.Contains("Heyzap shows a banner", Run("wait 1"));
    }

    [Fact]
    public void WithAdsRemovedNoBannerShows()
    {
        // HaveAds at 1 means the ads are removed, so neither launch nor 180 seconds of waiting
        // brings a banner.
        PlayerPrefs.SetInt("HaveAds", 1);
        Assert.DoesNotContain("Heyzap shows a banner", Load("Level_01"));
        Load("Level_01");
        Assert.DoesNotContain("Heyzap shows a banner", Run("wait 180"));
    }

    [Fact]
    public void RandomPlayAdMutesTheMusicAndReportsTheOutcome()
    {
        Load("Level_01");
        List<ShowResult> results = new List<ShowResult>();
        UnityAction<ShowResult> record = results.Add;
        SystemCommonEvent.Instance.GameUnityADEvent.AddListener(record);
        Assert.Contains("Heyzap shows a", Run("send Ads RandomPlayAd"));
        Assert.False(Commands.Find("Music").GetComponent<AudioSource>().enabled);
        Assert.Equal(new[] { ShowResult.Finished }, results);
        // A whole incentivized view, its result and then "hide", reports once.
        results.Clear();
        Run("send Ads ShowVideoAdsButtonOnclick");
        SystemCommonEvent.Instance.GameUnityADEvent.RemoveListener(record);
        Assert.Equal(new[] { ShowResult.Finished }, results);
    }

    [Fact]
    public void AdStatesReportTheirOutcomesAndABannerErrorAsksForANewBanner()
    {
        Load("Level_01");
        List<ShowResult> results = new List<ShowResult>();
        UnityAction<ShowResult> record = results.Add;
        SystemCommonEvent.Instance.GameUnityADEvent.AddListener(record);
        Listener<HZVideoAd.AdDisplayListener>("listener")("hide", "");
        Listener<HZVideoAd.AdDisplayListener>("listener")("failed", "");
        Listener<HZIncentivizedAd.AdDisplayListener>("IncentivizedAdlistener")("fetch_failed", "");
        Listener<HZIncentivizedAd.AdDisplayListener>("IncentivizedAdlistener")("incentivized_result_incomplete", "");
        // Captures only the output of the banner error, to show that no banner is asked for at
        // that moment.
        string output = Capture(() => Listener<HZBannerAd.AdDisplayListener>("Bannerlistener")("error", ""));
        SystemCommonEvent.Instance.GameUnityADEvent.RemoveListener(record);
        // Pins the outcomes of the states raised above, in the order they were raised.
        Assert.Equal(new[] { ShowResult.Finished, ShowResult.Failed, ShowResult.Failed, ShowResult.Finished, ShowResult.Skipped }, results);
        Assert.DoesNotContain("Heyzap shows a banner", output);
        // The new banner is asked for 30 seconds later, once for errors in a row.
        Listener<HZBannerAd.AdDisplayListener>("Bannerlistener")("error", "");
        Assert.DoesNotContain("Heyzap shows a banner", Run("wait 29"));
        output = Run("wait 1", "wait 60");
        // Splitting on the message gives one piece more than it occurs. So 2 means exactly one
        // banner over 1 + 60 seconds, although two errors were raised.
        Assert.Equal(2, output.Split("Heyzap shows a banner").Length);
    }

    [Fact]
    public void TheStoreInitialisesWithThreeProductsAndDeclinesThePurchase()
    {
        Load("Level_01");
        Run("click Setting");
        // The Purchasing stub calls OnInitialized inside Initialize, so the success text is
        // already in Receipt.
        Assert.Equal("内购初始化成功", TextOf("Receipt"));
        string output = Run("click RemoveAds");
        Assert.Contains("Purchasing product asychronously: 'remove_ads'", output);
        Assert.Contains("Warning: 商品购买失败", output);
        Assert.StartsWith("商品购买失败", TextOf("Receipt"));
        // The stub declines with PaymentDeclined, so the ads are not removed.
        Assert.Equal(0, PlayerAccountDB.HaveAds);
        // The other two products are bought through their own button methods, and each prints its
        // product id.
        Assert.Contains("'package2'", Run("send RemoveAds butBtnP2"));
        Assert.Contains("'package3'", Run("send RemoveAds butBtnP3"));
    }

    [Fact]
    public void AProcessedPurchaseRemovesTheAdsAndPostsTheReceipt()
    {
        // Nothing listens here: the receipt post stays on this machine and fails into the code's catch.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
        Load("Level_01");
        Run("click Setting");
        PurchaseProcessingResult result = PurchaseProcessingResult.Pending;
        string receipt = "{\"Store\":\"AppleAppStore\",\"Payload\":\"abc\"}";
        // Called directly because the stub's store never reaches ProcessPurchase itself. The
        // receipt's Payload value abc is expected to end up in the Receipt text.
        string output = Capture(() => result = Iap.ProcessPurchase(new PurchaseEventArgs(new Product("remove_ads", ProductType.Consumable, receipt))));
        Assert.Equal(PurchaseProcessingResult.Complete, result);
        Assert.Equal(1, PlayerAccountDB.HaveAds);
        Assert.Contains("Heyzap destroys the banner", output);
        Assert.Equal("收据 : abc", TextOf("Receipt"));
        // The failed receipt post is logged as a warning and is not thrown.
        Assert.Contains("Warning: Exception:", output);
    }

    [Fact]
    public void AReceiptThatIsNoJsonChangesNothing()
    {
        Load("Level_01");
        Run("click Setting");
        // In the MiniJson stub, text that is not a JSON object decodes to null. The purchase still
        // completes, but HaveAds and Receipt keep their values.
        Assert.Equal(PurchaseProcessingResult.Complete, Iap.ProcessPurchase(new PurchaseEventArgs(new Product("remove_ads", ProductType.Consumable, "no json"))));
        Assert.Equal(0, PlayerAccountDB.HaveAds);
        Assert.Equal("内购初始化成功", TextOf("Receipt"));
    }

    [Fact]
    public void TheRemoveAdsImageFollowsTheLanguage()
    {
        // SettingLaunguage 1 gives both remove-ads images the sprite with the _ch suffix.
        PlayerPrefs.SetInt("SettingLaunguage", 1);
        Load("Level_01");
        Run("click Setting");
        Assert.Equal("noads_ch", SpriteOf("RemoveAds"));
        Assert.Equal("noads_ch", SpriteOf("RemoveAdsDone"));
    }
}
