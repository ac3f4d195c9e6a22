// Stand-in for the ConsoliAds ad mediation SDK (an ad service: not rebuilt). Each call writes one
// line; the rate-us URL comes from its key list, a CAAdIDList.
using System;
using ConsoliDLL;
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;
    public CAAdIDList adIDList = new CAAdIDList();

    public void LogScreen(string screen) { Debug.Log("ConsoliAds LogScreen " + screen); }

    public string RateUsURL() { return adIDList.gpRateUsURL; }

    public void onAdRequested(AdNetworkType type) { Debug.Log("ConsoliAds onAdRequested " + type); }
    public void onAdRequestFailed(AdNetworkType type) { Debug.Log("ConsoliAds onAdRequestFailed " + type); }
    public void onAdClosed(AdNetworkType type) { Debug.Log("ConsoliAds onAdClosed " + type); }
    public void onVideoAdShown(AdNetworkType type) { Debug.Log("ConsoliAds onVideoAdShown " + type); }

    internal static void RewardedVideoCompleted()
    {
        if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent();
    }
}
