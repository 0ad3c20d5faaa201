/*
 * Wraps the Heyzap SDK. It starts the SDK, shows skippable video, incentivized video and bottom
 * banner ads, and turns each SDK state string into a ShowResult sent through SendCommonEvent.
 * Other listeners on GameUnityADEvent learn each ad's outcome that way, and this class also
 * listens on the same event to retry banners. Showing either video mutes the background music
 * through NotCanPlay, and only SetCanPlay turns it back on. Awake publishes the static Instance
 * that FyberBanner and other scripts call. The back key goes to the SDK first and quits the app
 * otherwise.
 */
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class FyberUIManger : MonoBehaviour
{
	public AudioSource m_bgMusic;
    void Awake()
    {
        // Each awakening copy overwrites Instance. Unity runs all Awake calls in a loaded scene
        // before any Start, so FyberBanner.Start finds it set.
        Instance = this;
    }

    void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        // A Skipped result, which Bannerlistener sends on a banner error, requests a new banner
        // 30 seconds later, so banner errors retry through this event.
        SystemCommonEvent.Instance.GameUnityADEvent.AddListener(OnEvent_ShowAD_Click);
    }

    private void OnDestroy()
    {
        // The hub is a static singleton that outlives this component, so without this removal a
        // destroyed object would keep receiving ad events.
        SystemCommonEvent.Instance.GameUnityADEvent.RemoveListener(OnEvent_ShowAD_Click);
    }
    void Update()
    {
        // The phone's back key is reported as Escape.
        if (Input.GetKeyDown(KeyCode.Escape)) BackButtonOnOnClick();
    }

    private void OnEvent_ShowAD_Click(ShowResult arg0)
    {
        // Only Skipped is acted on here. CancelInvoke before Invoke means repeated banner errors
        // leave a single pending request instead of several.
        if (arg0 == ShowResult.Skipped)
        {
            CancelInvoke("BannerAdsButtonOnclick");
            Invoke("BannerAdsButtonOnclick", 30);
        }
    }

    public void SetCanPlay()
    {
        m_bgMusic.enabled=true;
    }
    public void NotCanPlay()
    {
        m_bgMusic.enabled=false;
    }
    


    /// <summary>
    /// For the skippable video, "hide" counts as Finished, and both "failed" and "fetch_failed"
    /// report Failed. "show" and "click" only log.
    /// </summary>
    private HZVideoAd.AdDisplayListener listener = delegate (string adState, string adTag)
    {
        print("播放普通可跳过广告");
        if (adState.Equals("show"))
        {
            print("播放广告");
        }
        if (adState.Equals("hide"))
        {
            print("隐藏广告，准备触发结算页面");
            SendCommonEvent.Instance.SendEvent_AD(ShowResult.Finished);
            print("结算页面方法以触发");
        }
        if (adState.Equals("click"))
        {
            print("点击广告");
        }
        if (adState.Equals("failed"))
        {
            print("广告失败");
            SendCommonEvent.Instance.SendEvent_AD(ShowResult.Failed);
        }
        if (adState.Equals("fetch_failed"))
        {
            print("广告失败");
            SendCommonEvent.Instance.SendEvent_AD(ShowResult.Failed);
        }
        

    };
    /// <summary>
    /// Both incentivized results report Finished; "hide" only logs, so a view reports it once.
    /// </summary>
    private HZIncentivizedAd.AdDisplayListener IncentivizedAdlistener = delegate (string adState, string adTag)
    {
        print("播放激励不可跳过广告");
        if (adState.Equals("show"))
        {
            print("播放广告");
        }
        if (adState.Equals("hide"))
        {
            print("隐藏广告，准备触发结算页面");
            print("结算页面方法以触发");
        }
        if (adState.Equals("click"))
        {
            print("点击广告");
        }
        if (adState.Equals("failed"))
        {
            print("广告失败");
            SendCommonEvent.Instance.SendEvent_AD(ShowResult.Failed);
        }
        if (adState.Equals("fetch_failed"))
        {
            print("广告失败");
            SendCommonEvent.Instance.SendEvent_AD(ShowResult.Failed);
        }
        if (adState.Equals("incentivized_result_complete"))
        {
            print("广告结束");
            SendCommonEvent.Instance.SendEvent_AD(ShowResult.Finished);
        }
        if (adState.Equals("incentivized_result_incomplete"))
        {
            print("隐藏广告2，准备触发结算页面");
            SendCommonEvent.Instance.SendEvent_AD(ShowResult.Finished);
            print("结算页面方法以触发");
        }
    };

    /// <summary>
    /// Only "error" is acted on. It is reported as Skipped, which OnEvent_ShowAD_Click turns into a
    /// fresh banner request 30 seconds later.
    /// </summary>
    private HZBannerAd.AdDisplayListener Bannerlistener = delegate (string adState, string adTag)
    {

        if (adState == "loaded")
        {

        }
        if (adState == "error")
        {
            SendCommonEvent.Instance.SendEvent_AD(ShowResult.Skipped);
        };
        if (adState == "click")
        {

        };
    };

    /// 开发者中心
    void ShowMediationTestSuiteButtoncOnClick()
    {
        HeyzapAds.ShowMediationTestSuite();
    }

    /// 普通广告，友情宣传广告.
    public void InterstitialAdsOnclick()
    {
        // When no video is ready it reports Failed at once, so listeners waiting on
        // GameUnityADEvent still get a result without any ad being shown.
        if (HZVideoAd.IsAvailable())
        {
            print("触发可跳过广告//////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////");
            // Music is muted before the ad starts, and nothing in this class unmutes it except
            // SetCanPlay.
            NotCanPlay();
            HZVideoAd.Show();
            HZVideoAd.SetDisplayListener(listener);
            print("可跳过广告方法触发结束");
        }
        else
        {
            print("可跳过广告获取失败");
            SendCommonEvent.Instance.SendEvent_AD(ShowResult.Failed);
        }
    }

    /// 加载广告
    void FetchVideoAdsButtonOnclick()
    {
        // Requests an incentivized ad so that a later HZIncentivizedAd.IsAvailable check can
        // succeed.
        HZIncentivizedAd.Fetch();
    }

    /// 视频广告.
    void ShowVideoAdsButtonOnclick()
    {
        print("进入激励广告");
        // Same pattern as InterstitialAdsOnclick: show and mute when available, otherwise report
        // Failed immediately.
        if (HZIncentivizedAd.IsAvailable())
        {
            print("触发不可跳过广告//////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////");
            NotCanPlay();
            HZIncentivizedAd.Show();
            HZIncentivizedAd.SetDisplayListener(IncentivizedAdlistener);
            print("不可跳过广告方法触发结束");
        }
        else
        {
            print("不可跳过广告获取失败");
            SendCommonEvent.Instance.SendEvent_AD(ShowResult.Failed);
        }
    }

    /// 完成关卡后的广告机制.
    public void RandomPlayAd()
    {
        // The integer Range excludes its upper bound, so WhichAD is 0 or 1, giving each ad type
        // roughly a half chance.
        int WhichAD = UnityEngine.Random.Range(0, 2);
        if (WhichAD == 0)
        {
            print("随机到普通广告");
            InterstitialAdsOnclick();
        }
        else
        {
            print("随机到激励广告");
            ShowVideoAdsButtonOnclick();
        }
    }

    /// 打开横幅广告.
    public void BannerAdsButtonOnclick()
    {
        // Destroying first makes each call replace the previous banner, whether it comes from
        // FyberBanner's 180-second timer or the 30-second error retry.
        BannerAdsDestoryButtonOnclick();
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = "bottom" });
        HZBannerAd.SetDisplayListener(Bannerlistener);
        print("获取banner广告方法以触发");
    }

    /// <summary>
    /// 关闭横幅广告.
    /// </summary>
    void BannerAdsHideButtonOnclick()
    {
        HZBannerAd.Hide();
    }

    /// <summary>
    /// 摧毁广告
    /// </summary>
    public void BannerAdsDestoryButtonOnclick()
    {
        HZBannerAd.Destroy();
    }

    /// <summary>
    /// 手机返回键
    /// </summary>
    void BackButtonOnOnClick()
    {
        // The SDK gets the back key first, and the app quits only when OnBackPressed returns
        // false.
        if (HeyzapAds.OnBackPressed())
        {
            // Heyzap handled the event (likely because an ad is open).
            return;
        }
        Application.Quit();

    }

    /// <summary>
    /// Does the same as ShowMediationTestSuiteButtoncOnClick, but is public so other scripts or UI
    /// can call it.
    /// </summary>
    public void Ces()
    {
        HeyzapAds.ShowMediationTestSuite();
    }

    /// <summary>
    /// Null until Awake runs on a FyberUIManger.
    /// </summary>
    public static FyberUIManger Instance = null;
}
