// Stand-in for the Heyzap ads SDK, an ad service that is not rebuilt. Ads are available once
// HeyzapAds.Start ran; a shown ad plays at the next frame and reports its states to the display
// listener set by then. Each call prints what it shows, hides and destroys.
using System;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;
        static bool adOpen;

        public static void Start(string publisherId, int options)
        {
            started = true;
            Debug.Log("Heyzap starts");
        }

        public static void ShowMediationTestSuite() => Debug.Log("Heyzap shows its mediation test suite");

        /// True while an ad is open: the ad takes the back key.
        public static bool OnBackPressed() => adOpen;

        /// Plays an ad at the next frame: "show", the given result states, then "hide".
        internal static void Play(string kind, Action<string, string> report, params string[] results)
        {
            Debug.Log("Heyzap shows a " + kind);
            adOpen = true;
            Host.NextFrame(() =>
            {
                report("show", "default");
                foreach (string state in results) report(state, "default");
                adOpen = false;
                report("hide", "default");
            });
        }
    }

    public static class HZVideoAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;

        public static bool IsAvailable() => HeyzapAds.started;
        public static void Show() => HeyzapAds.Play("skippable video ad", (s, t) => listener?.Invoke(s, t));
        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;

        public static bool IsAvailable() => HeyzapAds.started;
        public static void Fetch() => Debug.Log("Heyzap fetches an incentivized ad");
        public static void Show() => HeyzapAds.Play("incentivized video ad", (s, t) => listener?.Invoke(s, t), "incentivized_result_complete");
        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    public static class HZBannerAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;
        static bool shown;

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            shown = true;
            Debug.Log("Heyzap shows a banner at the " + options.Position);
            Host.NextFrame(() => listener?.Invoke("loaded", "default"));
        }

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        public static void Hide()
        {
            if (shown) Debug.Log("Heyzap hides the banner");
        }

        public static void Destroy()
        {
            if (shown) Debug.Log("Heyzap destroys the banner");
            shown = false;
        }
    }
}
