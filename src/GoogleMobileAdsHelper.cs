/*
 * Wraps the Google Mobile Ads SDK for banner, interstitial and rewarded video ads. Start chooses
 * ad unit IDs by platform, initializes the SDK, hooks the shared rewarded video object, and
 * requests one video and one interstitial. Failure and close handlers do not reload directly; they
 * set a flag that Update turns into a new request once the network is reachable, then clear.
 * Callers show ads through ShowInterstitial and ShowRewardBasedVideo, and the latter passes the
 * caller's actions on to the video events.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsHelper : MonoBehaviour {
    /// <summary>
    /// Set by the first helper to wake; later instances leave it pointing at the first.
    /// </summary>
    public static GoogleMobileAdsHelper instance = null;
    private BannerView bannerView;
    private InterstitialAd interstitialAd;
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Supplied by the latest ShowRewardBasedVideo call that found a loaded video, and kept after
    /// the video ends until a later successful show replaces them.
    /// </summary>
    private Action _videoHandleOpened;
    private Action _videoHandleRewarded;

    /// <summary>
    /// Retry flags set by the event handlers and consumed by Update.
    /// </summary>
    private bool startLoadBanner = false;
    private bool startLoadVideo = false;
    private bool startLoadInterstitial = false;

    private string appID = string.Empty;
    private string bannerID = string.Empty;
    private string interstitialID = string.Empty;
    private string videoID = string.Empty;

    /// <summary>
    /// While false, every diagnostic print in the handlers is skipped.
    /// </summary>
    private bool debugMode = false;
    private string debugText = "GoogleMobileAds:  ";

    void Awake() {
        if (GoogleMobileAdsHelper.instance == null) {
            GoogleMobileAdsHelper.instance = this;
        }
    }

    void Start() {
      
            if (PlatformConfig.IsAndroid()) {
                appID = "YOUR_ANDROID_APP_ID";
                // Android chooses between two ID sets by Universal.IsOldInstall; iOS has a single
                // set.
                if (Universal.IsOldInstall()) {
                    bannerID = "YOUR_ANDROID_OLD_BANNER_ID";
                    interstitialID = "YOUR_ANDROID_OLD_INTERSTITIAL_ID";
                    videoID = "YOUR_ANDROID_OLD_VIDEO_ID";
                }
                else {
                    bannerID = "YOUR_ANDROID_BANNER_ID";
                    interstitialID = "YOUR_ANDROID_INTERSTITIAL_ID";
                    videoID = "YOUR_ANDROID_VIDEO_ID";
                }
            }
            else if (PlatformConfig.IsIOS()) {
                appID = "YOUR_IOS_APP_ID";
                bannerID = "YOUR_IOS_BANNER_ID";
                interstitialID = "YOUR_IOS_INTERSTITIAL_ID";
                videoID = "YOUR_IOS_VIDEO_ID";
            }
        Debug.Log("AppID: " + appID);
        Debug.Log("bannerID: " + bannerID);
        Debug.Log("interstitialID: " + interstitialID);
        Debug.Log("videoID: " + videoID);

        MobileAds.SetiOSAppPauseOnBackground(true);

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appID);

        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // No banner is requested here; banners appear only when RequestBanner is called.
        RequestRewardBasedVideo();
        RequestInterstitial();

    }

    void OnDestroy() {
        // The video object is shared, so a destroyed helper takes its handlers off it.
        if (rewardBasedVideo != null) {
            rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
        }
    }

    void Update() {
        // With no reachability the flags stay set, so retries wait and run on the first frame the
        // network is back.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            return;
        }

        if (startLoadBanner) {
            // A banner retry always uses the standard size at the bottom, whatever size and
            // position the failed request used.
            RequestBanner(AdSize.Banner, AdPosition.Bottom);
            startLoadBanner = false;
        }

        if (startLoadVideo) {
            RequestRewardBasedVideo();
            startLoadVideo = false;
        }

        if (startLoadInterstitial) {
            RequestInterstitial();
            startLoadInterstitial = false;
        }
    }

    /// <summary>
    /// Builds a plain request with no targeting options; every load below gets a fresh one.
    /// </summary>
    private AdRequest CreateAdRequest() {
        return new AdRequest.Builder().Build();
    }

    /// <summary>
    /// /////////////banner//////////////////
    /// </summary>
    public void RequestBanner(AdSize size, AdPosition pos) {
        // Clean up banner ad before creating a new one.
        if (bannerView != null) {
            bannerView.Destroy();
        }

        // Create a banner of the given size at the given position.
        bannerView = new BannerView(bannerID, size, pos);

        // Register for ad events.
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Load a banner ad.
        bannerView.LoadAd(this.CreateAdRequest());
    }

    public void HandleAdLoaded(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleAdLoaded event received");
        }
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        if (debugMode) {
            print(debugText + "HandleFailedToReceiveAd event received with message: " + args.Message);
        }

        // Only a failure schedules another banner request; a closed banner is not reloaded.
        startLoadBanner = true;
    }

    public void HandleAdOpened(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleAdOpened event received");
        }
    }

    public void HandleAdClosed(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleAdClosed event received");
        }
    }

    public void HandleAdLeftApplication(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleAdLeftApplication event received");
        }
    }


    /// <summary>
    /// /////////////////intersitial ad///////////////
    /// </summary>
    public void ShowInterstitial() {
        // Needs Start to have run first, since the interstitial object is created there; if
        // nothing is loaded the call does nothing beyond an optional log.
        if (this.interstitialAd.IsLoaded()) {
            this.interstitialAd.Show();
        }
        else {
            if (debugMode) {
                print(debugText + "Interstitial is not ready yet");
            }
        }
    }

    public void RequestInterstitial() {
        // Clean up interstitial ad before creating a new one.
        if (this.interstitialAd != null) {
            this.interstitialAd.Destroy();
        }

        // Create an interstitial.
        this.interstitialAd = new InterstitialAd(interstitialID);

        // Register for ad events.
        this.interstitialAd.OnAdLoaded += this.HandleInterstitialAdLoaded;
        this.interstitialAd.OnAdFailedToLoad += this.HandleInterstitialAdFailedToLoad;
        this.interstitialAd.OnAdOpening += this.HandleInterstitialAdOpened;
        this.interstitialAd.OnAdClosed += this.HandleInterstitialAdClosed;
        this.interstitialAd.OnAdLeavingApplication += this.HandleInterstitialAdLeftApplication;

        // Load an interstitial ad.
        this.interstitialAd.LoadAd(this.CreateAdRequest());
    }

    public void HandleInterstitialAdLoaded(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleInterstitialLoaded event received");
        }
    }

    public void HandleInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        if (debugMode) {
            print(debugText + "HandleInterstitialFailedToLoad event received with message: " + args.Message);
        }

        // Interstitial failures retry through the Update flag, the same way as banner and video
        // failures.
        startLoadInterstitial = true;
    }

    public void HandleInterstitialAdOpened(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleInterstitialOpened event received");
        }
    }

    public void HandleInterstitialAdClosed(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleInterstitialClosed event received");
        }

        // After a close, a new interstitial is requested through the Update flag, so a later
        // ShowInterstitial can find one loaded.
        startLoadInterstitial = true;
    }

    public void HandleInterstitialAdLeftApplication(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleInterstitialLeftApplication event received");
        }
    }

    public void RequestRewardBasedVideo() {
        // Reloads the one shared video object with the platform's video ID; called from Start and
        // from Update after a failure or close.
        rewardBasedVideo.LoadAd(CreateAdRequest(),  videoID);
    }

    public void ShowRewardBasedVideo(Action handleRewarded, Action handleOpened) {
        // The actions are stored only when a video is loaded; otherwise they are dropped and
        // neither runs.
        if (rewardBasedVideo.IsLoaded()) {
            _videoHandleRewarded = handleRewarded;
            _videoHandleOpened = handleOpened;
            rewardBasedVideo.Show();
        }
        else {
            if (debugMode) {
                print(debugText + "Reward based video ad is not ready yet");
            }
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleRewardBasedVideoLoaded event received");
        }
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        if (debugMode) {
            print(debugText + "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
        }
        // A failed video load is retried with no delay or attempt limit, apart from waiting for
        // network reachability in Update.
        startLoadVideo = true;
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleRewardBasedVideoOpened event received");
        }
        // Runs the opened action from the last successful ShowRewardBasedVideo, if it supplied
        // one.
        if (!ReferenceEquals(_videoHandleOpened, null)) {
            _videoHandleOpened();
        }
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleRewardBasedVideoStarted event received");
        }
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleRewardBasedVideoClosed event received");
        }

        // Closing, whether or not the reward fired, schedules the next video load.
        startLoadVideo = true;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        string type = args.Type;
        // Type and Amount come from the reward the SDK reports and are used only in the debug
        // print.
        double amount = args.Amount;
        if (debugMode) {
            print(
                debugText + "HandleRewardBasedVideoRewarded event received for "
                                     + amount.ToString() + " " + type);
        }
        // The caller's reward action runs first; the completed view is then reported through the
        // FacebookEvent and GameAnalyticsEvent wrappers.
        if (!ReferenceEquals(_videoHandleRewarded, null)) {
            _videoHandleRewarded();
        }

     
        FacebookEvent.instance.GameBack();
        FacebookEvent.instance.UserVideoEnd();
         GameAnalyticsEvent.instance.UserVideoEndEvent();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
        if (debugMode) {
            print(debugText + "HandleRewardBasedVideoLeftApplication event received");
        }
    }

    /// <summary>
    /// Both readiness checks rely on Start having set the video reference and created the
    /// interstitial.
    /// </summary>
    public bool IsVideoReady() {
        return this.rewardBasedVideo.IsLoaded();
    }

    public bool IsInterstitialReady() {
        return this.interstitialAd.IsLoaded();
    }
}
