// Stand-ins for the ad services (ConsoliAds and the studio's ConsoliPELDERIXUtills wrapper).
// Nothing is shown: each request is logged. A rewarded video counts as watched at once and
// raises its shown event; once ads are removed, only rewarded videos are still served.
using System;
using UnityEngine;

public enum AdTypes { Interstitial, Video, RewardedVideo, Banner }

public class ConsoliAds
{
    static ConsoliAds instance;
    public static ConsoliAds Instance => instance ??= new ConsoliAds();

    public static event Action onRewardedVideoAdShownEvent;

    public string rateUsURL = "market://details?id=com.example.sniper";
    public string moreFunURL = "market://search?q=pub:ExampleStudio";

    public void LogScreen(string screen) => Debug.Log("Ads: screen " + screen);

    public void ShowAd(AdTypes type)
    {
        if (type != AdTypes.RewardedVideo && ConsoliPELDERIXUtills.adsRemoved)
        {
            Debug.Log("Ads: removed, no " + type);
            return;
        }
        Debug.Log("Ads: show " + type);
        if (type == AdTypes.RewardedVideo) onRewardedVideoAdShownEvent?.Invoke();
    }

    public string RateUsURL() => rateUsURL;

    public string MoreFunURL() => moreFunURL;
}

public static class ConsoliPELDERIXUtills
{
    public static bool adsRemoved;

    public static void showAd(int place)
    {
        if (adsRemoved) Debug.Log("Ads: removed, no ad at place " + place);
        else Debug.Log("Ads: show ad at place " + place);
    }

    public static void showBanner()
    {
        if (!adsRemoved) Debug.Log("Ads: show banner");
    }

    public static void showExitAd() => Debug.Log("Ads: show exit ad");

    public static void showRewardedVideo() => ConsoliAds.Instance.ShowAd(AdTypes.RewardedVideo);

    public static void removeAds()
    {
        adsRemoved = true;
        Debug.Log("Ads: removed");
    }

    public static void SendEmail(string subject) =>
        Application.OpenURL("mailto:support@example.com?subject=" + Uri.EscapeDataString(subject));
}
