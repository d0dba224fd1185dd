/*
 * Manages the game's ads: an AdMob banner and interstitial, an AdMob rewarded video path, and a
 * Unity Ads rewarded video. InitAds must run first. It creates and loads the banner, hides it,
 * builds the interstitial and initializes Unity Ads. The show methods only act on those objects
 * afterwards. Reward outcomes are not returned to callers. Both reward paths write them into the
 * shared GameInfo, adding to GamePoint and setting RewardGetPoint, which TitleUI.RewardLogic polls
 * every frame to animate and re-enable its reward button.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.Advertisements;

public class AdMobManager : Single<AdMobManager>
{
    /// <summary>
    /// These ad objects stay null until InitAds, Init_interstitialld or RequestRewardBasedVideo
    /// creates them, so show calls must come after their creator.
    /// </summary>
    private InterstitialAd interstitial;
    private BannerView bannerView;
    private RewardBasedVideoAd rewardBasedVideo;
    
    string InterstitialId="YOUR_INTERSTITIAL_AD_UNIT_ID";
    string BannerViewId="YOUR_BANNER_AD_UNIT_ID";
    string rewardBasedVideoId="YOUR_REWARDED_VIDEO_AD_UNIT_ID";

    /// <summary>
    /// Set to 0 by init_UnityAds, to 2 when a Unity rewarded ad is requested, and to 3 once
    /// HandleShowResult has handled its outcome.
    /// </summary>
    public int _BtnUnityAds;
    /// <summary>
    /// Its resultCallback is assigned only in init_UnityAds, so ShowRewardedAd depends on that call
    /// having run for results to reach HandleShowResult.
    /// </summary>
    ShowOptions _ShowOpt = new ShowOptions();
    
    void Awake()
    {
        // Keeps this object and its loaded ads alive when scenes change, so callbacks still land
        // after the title scene is left.
        DontDestroyOnLoad(gameObject);
    }
    public void InitAds()
    {
        try
        {
            bannerView = new BannerView(BannerViewId, AdSize.SmartBanner, AdPosition.Bottom);
            // The banner is loaded at once and hidden right after, so it is ready but invisible
            // until Show_Banner is called.
            bannerView.LoadAd(createAdRequest());
            Hide_Banner();
            Init_interstitialld();
            init_UnityAds();
        }
        catch (Exception e)
        {
            // Any failure in the setup steps, including one in a later step such as Unity Ads, is
            // only printed and leaves the later steps undone.
            print("----- Init Ads Exception: " + e);
        }
    }
    public void Show_Interstitial()
    {
        try
        {
            // Shows without checking IsLoaded; ShowInterstitial is the variant that checks first.
            interstitial.Show();
        }
        catch (Exception e)
        {
            print("----- Init Ads Exception: " + e);
        }
    }
    public void Show_Banner()
    {
        try
        {

            bannerView.Show();
            print("----- Show_Banner : ");
        }
        catch (Exception e)
        {
            print("----- Init Ads : " + e);
        }
    }
    public void Hide_Banner()
    {
        try
        {

            bannerView.Hide();
            print("----- Hide_Banner : ");
        }
        catch (Exception e)
        {
            print("----- Init Ads : " + e);
        }
    }
    public void Show_RewardBasedVideo()
    {
        try
        {
            // Routes to the Unity Ads rewarded video, not the AdMob rewardBasedVideo object.
            ShowRewardedAd();
        }
        catch (Exception e)
        {
            print("----- Show_RewardBasedVideo : " + e);
        }
    }

    public void showAd()
    {
        print("IN showAd()");
        // Needs RequestRewardBasedVideo to have assigned rewardBasedVideo first.
        if (rewardBasedVideo.IsLoaded())
        { //initiating ad view if it's ready to be display
            print("IN showAd() AND IsLoaded()");
            rewardBasedVideo.Show();
        }
        else
        {
            print("IN showAd() NOT IsLoaded()");
        }
    }
    public void RequestRewardBasedVideo()
    {
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        // RewardBasedVideoAd.Instance is the shared plugin object, and += adds to its events, so
        // each call to this method adds another pair of handlers.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;

        this.rewardBasedVideo.LoadAd(this.createAdRequest(), this.rewardBasedVideoId);
    }

    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }
    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        print("--------------------HandleRewardBasedVideoRewarded----------------------");
        string RewardType = args.Type;
        double RewardAmount = args.Amount;

        print("User rewarded with: " + RewardAmount + " " + RewardType);
        // Reward type "Gift_AD" grants 750 points and state 2, which starts the reward text
        // animation. Any other type sets state 6, which re-enables the button without points.
        if (RewardType.Equals("Gift_AD"))
        {
            Single<GameInfo>.ins.GamePoint += 750;
            // The new point total is saved before RewardGetPoint changes, so the gain persists
            // even if the animation never runs.
            Single<GameInfo>.ins.Save();
            Single<GameInfo>.ins.RewardGetPoint = 2;
        }
        else
        {
            Single<GameInfo>.ins.RewardGetPoint = 6;
        }
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
    }
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("------------- HandleRewardBasedVideoLoaded : " + sender.ToString() + " : " + args.ToString());
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received.");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }




    public void Init_interstitialld()
    {
        interstitial = new InterstitialAd(InterstitialId);

        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        // The handlers are attached before LoadAd, so load success or failure events can reach
        // them.
        interstitial.LoadAd(createAdRequest());
    }

    public void Call_Interstitial()
    {

        ShowInterstitial();

    }

    void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            MonoBehaviour.print("Interstitial is not ready yet.");
        }
    }


    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }



    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }
    public void init_UnityAds()
    {
        // Initialize the Ads service
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", testMode: false);
        _BtnUnityAds = 0;
        // The result of every Unity ad shown through _ShowOpt goes to HandleShowResult.
        _ShowOpt.resultCallback = HandleShowResult;
    }
    public void ShowRewardedAd()
    {
        _BtnUnityAds = 2;
        Advertisement.Show("rewardedVideo", _ShowOpt);
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // For example, GamePoint 1200 becomes 1950 and is saved, then state 2 lets TitleUI
            // show the reward text.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Single<GameInfo>.ins.GamePoint += 750;
                Single<GameInfo>.ins.Save();
                Single<GameInfo>.ins.RewardGetPoint = 2;
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                // A skipped or failed ad gives no points. State 6 hands the button back to the
                // player.
                Single<GameInfo>.ins.RewardGetPoint = 6;
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                Single<GameInfo>.ins.RewardGetPoint = 6;
                break;
        }
        // Set after any of the three outcomes, marking the Unity ad as handled.
        _BtnUnityAds = 3;
    }
}
