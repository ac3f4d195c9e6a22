/*
 * Plain data holder with three parallel sets of ad provider identifiers and store links, one set
 * each for Google Play, Amazon and the App Store, told apart by the gp, am and as prefixes. It has
 * no methods and sets no defaults.
 */
using UnityEngine;

/// <summary>
/// This attribute lets Unity save the class as a nested field of a component and show its public
/// strings in the Inspector, even though it is not a MonoBehaviour.
/// </summary>
[System.Serializable]
public class CAAdIDList {

    /// <summary>
    /// Header only draws a label above the field that follows, so it marks where each store's group
    /// starts in the Inspector.
    /// </summary>
    [Header("Google Play: Ad Keys")]
    public string gpMoreAppsURL;
    public string gpRateUsURL;
    /// <summary>
    /// Each key is a plain string, and nothing in this class checks its format or whether it is
    /// filled in.
    /// </summary>
    public string gpConsoliadsAppKey;
    public string gpChartboostAppID;
    public string gpChartboostAppSignature;
    public string gpAdmobAppID;
    public string gpAdmobBannerAdUnitID;
    public string gpAdmobInterstitialAdUnitID;
    public string gpAdmobRewardedVideoAdUnitID;
    public string gpAdmobNativeAdUnitID;
    public string gpLeadboltAppKey;
    public string gpHeyzapID;
    public string gpRevmobMediaID;
    public string gpUnityadsAppID;
    public string gpAdcolonyAppID;
    public string gpAdcolonyZoneID;
    public string gpSupersonicAppKey;
    public string gpApplovinID;
    public string gpVungleID;
    public string gpTapJoyID;
    public string gpTapJoyPlacement;
    public string gpMobVistaAppID;
    public string gpMobVistaAppKey;
    public string gpMobVistaInterstitialID;
    public string gpMobVistaVideoID;
    public string gpFacebookInterstitialUnitId;
    public string gpFacebookRewardedUnitId;

    /// <summary>
    /// The Amazon set has the same provider keys as the other two but no more apps or rate us URL
    /// fields, so it has 25 fields where the others have 27.
    /// </summary>
    [Header("Amazon Ad Keys")]
    public string amConsoliadsAppKey;
    public string amChartboostAppID;
    public string amChartboostAppSignature;
    public string amAdmobAppID;
    public string amAdmobBannerAdUnitID;
    public string amAdmobInterstitialAdUnitID;
    public string amAdmobRewardedVideoAdUnitID;
    public string amAdmobNativeAdUnitID;
    public string amLeadboltAppKey;
    public string amHeyzapID;
    public string amRevmobMediaID;
    public string amUnityadsAppID;
    public string amAdcolonyAppID;
    public string amAdcolonyZoneID;
    public string amSupersonicAppKey;
    public string amApplovinID;
    public string amVungleID;
    public string amTapJoyID;
    public string amTapJoyPlacement;
    public string amMobVistaAppID;
    public string amMobVistaAppKey;
    public string amMobVistaInterstitialID;
    public string amMobVistaVideoID;
    public string amFacebookInterstitialUnitId;
    public string amFacebookRewardedUnitId;

    /// <summary>
    /// The App Store keys follow the Google Play set field for field, in the same order, with the
    /// as prefix.
    /// </summary>
    [Header("App Store: Ad Keys")]
    public string asMoreAppsURL;
    public string asRateUsURL;
    public string asConsoliadsAppKey;
    public string asChartboostAppID;
    public string asChartboostAppSignature;
    public string asAdmobAppID;
    public string asAdmobBannerAdUnitID;
    public string asAdmobInterstitialAdUnitID;
    public string asAdmobRewardedVideoAdUnitID;
    public string asAdmobNativeAdUnitID;
    public string asLeadboltAppKey;
    public string asHeyzapID;
    public string asRevmobMediaID;
    public string asUnityadsAppID;
    public string asAdcolonyAppID;
    public string asAdcolonyZoneID;
    public string asSupersonicAppKey;
    public string asApplovinID;
    public string asVungleID;
    public string asTapJoyID;
    public string asTapJoyPlacement;
    public string asMobVistaAppID;
    public string asMobVistaAppKey;
    public string asMobVistaInterstitialID;
    public string asMobVistaVideoID;
    public string asFacebookInterstitialUnitId;
    public string asFacebookRewardedUnitId;
}
