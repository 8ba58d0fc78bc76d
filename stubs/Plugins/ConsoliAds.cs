// Stand-in for the ConsoliAds ad SDK (an ad service, not rebuilt here): showing an ad logs it; a
// rewarded video, once shown, raises onRewardedVideoAdShownEvent; removeAds stops later ads, and is
// kept on the device (PlayerPrefs) as an SDK keeps it.
using System;
using UnityEngine;

public enum AdType { Interstitial, Video }

public class ConsoliAds
{
    static ConsoliAds instance;
    public static ConsoliAds Instance => instance ?? (instance = new ConsoliAds());
    public static event Action onRewardedVideoAdShownEvent;

    public void HideBanner() => Debug.Log("Ad: banner hidden");
    public string RateUsURL() => "https://store.example/apps/rate";
    public string MoreFunURL() => "https://store.example/apps/more-games";

    internal void ShowAd(string ad) =>
        Debug.Log("Ad: " + ad + (PlayerPrefs.GetInt("ConsoliAdsRemoved") == 1 ? " not shown, ads removed" : " shown"));

    internal void ShowRewardedVideo()
    {
        Debug.Log("Ad: rewarded video shown");
        onRewardedVideoAdShownEvent?.Invoke();
    }
}

public static class ConsoliGSSUtills
{
    public static void showAd(AdType type) => ConsoliAds.Instance.ShowAd(type.ToString());
    public static void showRewardedVideo() => ConsoliAds.Instance.ShowRewardedVideo();
}

public static class ConsoliPELDERIXUtills
{
    public static void showAd(int placement) => ConsoliAds.Instance.ShowAd("placement " + placement);
    public static void showExitAd() => ConsoliAds.Instance.ShowAd("exit ad");
    public static void showRewardedVideo() => ConsoliAds.Instance.ShowRewardedVideo();

    public static void removeAds()
    {
        PlayerPrefs.SetInt("ConsoliAdsRemoved", 1);
        Debug.Log("Ad: ads removed");
    }
}
