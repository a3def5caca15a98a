/*
 * Example wiring for ads, analytics, achievements, leaderboards and in-app purchases. Each public
 * method forwards to one static helper call. Start subscribes onRewardedVideoAdCompleted to the
 * rewarded-video event, and OnDestroy removes it. Purchases pass this object as the
 * IGSSInAppPurchases callback, so the result comes back through PurchaseSuccessful or
 * PurchaseFailed with the SKU.
 */
using UnityEngine;

public class exampleScript : MonoBehaviour, IGSSInAppPurchases
{
    bool purchaseSuccess;
    void Start()
    {
        /// <summary>
        /// subscribe to rewarded video event
        /// </summary>
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;
		
    }

    void OnDestroy()
    {
        // This must mirror the subscription in Start; otherwise the static event keeps a reference
        // to this destroyed component and still calls it.
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoAdCompleted;
    }

	public void purchaseIAppItem(){
		PELDERIXInAppPurchases.PurchaseItem("com.pelderix.policesniperguard.unlockallguns",this);
	}

  
    public void showBanner()
    {
        Debug.Log("Showing Banner.");
        ConsoliPELDERIXUtills.showBanner();
    }
    public void hideBanner()
    {
        Debug.Log("Hiding Banner.");
        ConsoliPELDERIXUtills.hideBanner();
    }

    public void showExitAd()
    {
        ConsoliPELDERIXUtills.showExitAd();
        ConsoliPELDERIXUtills.logScreen("showExitAd");
    }

    public void showRewardedVideo()
    {
        ConsoliPELDERIXUtills.showRewardedVideo();
    }

   
    public  void showPauseAd()
    {
	
        // Pause, gameplay and main-menu ads share showAd and differ only by the index passed: 3, 2
        // and 1.
        ConsoliPELDERIXUtills.showAd(3);
	
    }

    
    public void showGamePlayAd()
    {

        ConsoliPELDERIXUtills.showAd(2);
    }

   
    public void showMainMenu()
    {
      
        ConsoliPELDERIXUtills.showAd(1);
	
    }

    public void logEvent()
    {

        ConsoliPELDERIXUtills.logScreen("testScene");

    }
    public void sendFeedbackEmail()
    {

        ConsoliPELDERIXUtills.sendFeedbackEmail();
	
    }

    public void rateApp()
    {

        ConsoliPELDERIXUtills.openRateApp();

    }

    public void showAcievements()
    {
        GoogleGameCenter.showAcievements();
    }
    public void showLeaderboard()
    {
        GoogleGameCenter.showLeaderboard("");

    }
    public void showPanelView()
    {
    
        // Shows the panel view through the helper with index 4.
        ConsoliPELDERIXUtills.showPanelView(4);
    
    }

    //Required Interface Call:: This function is called when IAP is successfull
    public void PurchaseSuccessful(string sku)
    {
        // Records success on this instance; the SKU itself is only logged.
        purchaseSuccess = true;
        Debug.Log("Purchase Success with SKU::" + sku);
     
    }

    //Required Interface Call:: This function is called when IAP is cancelled or failed
    public void PurchaseFailed(string sku)
    {

        // Cancelled and failed purchases both arrive here and only log the SKU.
        Debug.Log("Purchase Cancelled with SKU::" + sku);
      
    }

    /// <summary>
    /// Reward the user here, if rewarded video event is triggered
    /// </summary>
    public void onRewardedVideoAdCompleted()
    {

        // Runs on each rewarded-video completion while subscribed; it only logs, so any reward
        // would be granted here.
        Debug.Log("Rewarded Video Ad Shown...User shall be reawarded Here.");
       
    }

    public void signinSuccess()
    {
        // Sign-in success and failure only log.
        Debug.Log("Google Game Center SIgned in Success Client.");
    }

    public void signinFail()
    {
        Debug.Log("Google Game Center SIgned in FAIL Client.");
    }
}
