/*
 * Connects UI buttons to the ad, analytics, in-app purchase and game-services helpers through
 * static calls, and handles their callbacks. It subscribes to the rewarded-video completion event
 * in Start and unsubscribes in OnDestroy. Purchase results arrive here because the object passes
 * itself as the IGSSInAppPurchases handler to PurchaseItem. The callbacks only log, apart from
 * PurchaseSuccessful, which also sets a private flag.
 */
using UnityEngine;


public class exampleScript : MonoBehaviour, IGSSInAppPurchases {
	private bool purchaseSuccess;

	void Start(){
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;
	}

	/// <summary>
	/// The event is static, so removing the handler here stops it from calling into this destroyed
	/// object.
	/// </summary>
	void OnDestroy(){
		ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoAdCompleted;
	}

	public void purchaseIAppItem(){
		// Passing this registers the object to receive PurchaseSuccessful or PurchaseFailed.
		GSSInAppPurchases.PurchaseItem ("com.pelderix.policesniperguard.unlockallguns", this);
	}

	public void showBanner(){
		Debug.Log ("Showing Banner.");
		ConsoliGSSUtills.showBanner();
	}


	public void hideBanner(){
		Debug.Log ("Hiding Banner.");
		ConsoliGSSUtills.hideBanner();
	}


	public void showExitAd(){
		ConsoliGSSUtills.showExitAd ();
		ConsoliGSSUtills.logScreen ("showExitAd");
	}

	public void showRewardedVideo(){
		ConsoliGSSUtills.showRewardedVideo ();
	}

	public void showPauseAd(){
		ConsoliGSSUtills.showAd(3);
	}
	public void showGamePlayAd(){
		ConsoliGSSUtills.showAd(2);
	}
	public void showMainMenu(){
		ConsoliGSSUtills.showAd(1);
	}

	public void logEvent(){
		ConsoliGSSUtills.logScreen ("testScene");
	}

	public void sendFeedbackEmail(){
		ConsoliGSSUtills.sendFeedbackEmail ();
	}


	public void rateApp(){
		ConsoliGSSUtills.openRateApp ();
	}

	public void showAcievements(){
		GoogleGameCenter.showAcievements ();
	}

	public void showLeaderboard(){
		GoogleGameCenter.showLeaderboard (string.Empty);
	}

	public void showPanelView(){
		ConsoliGSSUtills.showPanelView (4);
	}

	#region IAppReceiver
	public void PurchaseSuccessful(string sku){
		purchaseSuccess = true;
		Debug.Log ("Purchase Success with SKU::" + sku);

	}

	public void PurchaseFailed(string sku){
		Debug.Log ("Purchase Cancelled with SKU::" + sku);
	}
	#endregion

	public void onRewardedVideoAdCompleted(){
		Debug.Log ("Rewarded Video Ad Shown...User shall be reawarded Here.");
	}

	public void signinSuccess(){
		Debug.Log ("Google Game Center SIgned in Success Client.");
	}

	public void signinFail(){
		Debug.Log ("Google Game Center SIgned in FAIL Client.");
	}
}
