/*
 * Shows a bottom banner through FyberUIManger: once on the first recorded launch, otherwise every
 * 180 seconds, and only while the saved ads flag is 0.
 */
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class FyberBanner : MonoBehaviour
{
    void Start()
    {
        Debug.Log("打开应用  " + PlayerAccountDB.OpenApp);
        if (PlayerAccountDB.OpenApp == 0)
        {
            FyberBannerOnClick();
            PlayerAccountDB.SetOpenApp(1);
        }
        else
        {
            CancelInvoke("FyberBannerOnClick");
            InvokeRepeating("FyberBannerOnClick", 180, 180);
        }
    }

    /// <summary>
    /// Destroys the current banner first, so a nonzero ads flag still clears a banner that is
    /// already shown.
    /// </summary>
    void FyberBannerOnClick()
    {
        FyberUIManger.Instance.BannerAdsDestoryButtonOnclick();
        if (PlayerAccountDB.HaveAds != 0)
            return;
        FyberUIManger.Instance.BannerAdsButtonOnclick();
    }
}
