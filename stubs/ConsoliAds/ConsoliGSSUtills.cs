// Stand-in for the publisher's ConsoliAds helper kit (an ad service: not rebuilt). Ads are only
// logged; after removeAds, stored as PlayerPrefs "RemoveAds" = 1, no ad shows.
using UnityEngine;

public static class ConsoliGSSUtills
{
    static void Show(string ad)
    {
        Debug.Log(PlayerPrefs.GetInt("RemoveAds") == 1 ? "Ads removed, no " + ad : "Showing " + ad);
    }

    public static void showBanner() { Show("banner"); }
    public static void hideBanner() { Debug.Log("Hiding banner"); }
    public static void showAd(int scene) { Show("ad " + scene); }
    public static void showExitAd() { Show("exit ad"); }
    public static void logScreen(string screen) { ConsoliAds.Instance.LogScreen(screen); }
    public static void sendFeedbackEmail() { Debug.Log("Feedback email"); }
    public static void openRateApp() { Application.OpenURL(ConsoliAds.Instance.RateUsURL()); }
    public static void showPanelView(int panel) { Debug.Log("Showing panel " + panel); }

    public static void removeAds()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.Save();
    }

    // The video plays at once and completes.
    public static void showRewardedVideo()
    {
        Debug.Log("Showing rewarded video");
        ConsoliAds.RewardedVideoCompleted();
    }
}
