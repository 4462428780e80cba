// Stand-in for the MoPub ads plug-in: logs what it is asked and shows nothing. Reward videos go
// through the Heyzap stand-in, which reports one available when requested and watched when shown.
using UnityEngine;

public enum MoPubAdPosition { centerBottom }

public static class MoPubAds
{
    public const string _RemoveAdPrefs = "RemoveAds";
    public const string _bannerAdUnitId = "banner-unit";
    public const string _interstitialOnStartId = "interstitial-start-unit";
    public const string _interstitialOnGpEndId = "interstitial-gameplay-end-unit";
    public const string _HeyZappVideoRewardId = "reward-video-unit";

    public static void initBanner(string adUnitId, MoPubAdPosition position) => Asked("initBanner " + adUnitId + " " + position);
    public static void showBanner() => Asked("showBanner");
    public static void hideBanner() => Asked("hideBanner");
    public static void destroyBanner() => Asked("destroyBanner");
    public static void loadAd(string adUnitId) => Asked("loadAd " + adUnitId);
    public static void showAd(string adUnitId) => Asked("showAd " + adUnitId);
    public static void initializeRewardVideo(string adUnitId) => Asked("initializeRewardVideo " + adUnitId);

    public static void requestRewardVideo(string adUnitId)
    {
        Asked("requestRewardVideo " + adUnitId);
        Heyzap.HZIncentivizedAd.Report("available", adUnitId);
    }

    public static void showRewardVideo(string adUnitId)
    {
        Asked("showRewardVideo " + adUnitId);
        Heyzap.HZIncentivizedAd.Report("incentivized_result_complete", adUnitId);
    }

    static void Asked(string what) => Debug.Log("MoPubAds " + what);
}
