/*
 * Plays rewarded video ads through the Google Mobile Ads RewardBasedVideoAd singleton. Init
 * initializes the SDK with the app id and subscribes to the ad events. Show plays an ad that is
 * already loaded or requests one, and OnAdLoaded then shows it at once. Background music is muted
 * when an ad opens and unmuted when it closes or fails to load. Results are handed to the scene's
 * LobbyHandler through its AddQueue, and a reward triggers a request to the player's ads reward
 * endpoint.
 */
using System;
using GoogleMobileAds.Common;
using GoogleMobileAds.Api;
using DynamicInfo;
using Net.WWW;
using Utility;

public class AdMobManager : SingletonMonoBehaviour<AdMobManager>
{
    public string _iosAppId = "YOUR_IOS_ADMOB_APP_ID";
    public string _androidAppId = "YOUR_ANDROID_ADMOB_APP_ID";
    public string _iosVideoId1 = "YOUR_IOS_REWARDED_AD_UNIT_ID_1";
    public string _iosVideoId2 = "YOUR_IOS_REWARDED_AD_UNIT_ID_2";
    public string _androidVideoId1 = "YOUR_ANDROID_REWARDED_AD_UNIT_ID_1";
    public string _androidVideoId2 = "YOUR_ANDROID_REWARDED_AD_UNIT_ID_2";
    
    /// <summary>
    /// Toggled on every load request so successive requests alternate between the two Android
    /// rewarded unit ids.
    /// </summary>
    private bool isFirst = true;
    
    private RewardBasedVideoAd _rewardBasedVideo;
    private LobbyHandler _lobbyHandler;
    public override void Init()
    {
        UnityEngine.Debug.Log("AdMobManager Init Start");
        
        // The Android app id is used whatever the platform; an empty id stops Init before
        // _rewardBasedVideo is set, which leaves Show a no-op.
        var appId = _androidAppId;
        if (appId.Length <= 0)
        {
            UnityEngine.Debug.Log("AppId is empty.");
            return;
        }

        // Looked up once here; the event handlers use it without a null check.
        _lobbyHandler = UnityEngine.Object.FindObjectOfType<LobbyHandler>();

        MobileAds.Initialize(appId);
        UnityEngine.Debug.Log(string.Format("Initialize appId : {0}", appId));

        _rewardBasedVideo = RewardBasedVideoAd.Instance;

        _rewardBasedVideo.OnAdLoaded += OnAdLoaded;
        _rewardBasedVideo.OnAdFailedToLoad += OnAdFailedToLoad;
        _rewardBasedVideo.OnAdOpening += OnAdOpened;
        _rewardBasedVideo.OnAdStarted += OnAdStarted;
        _rewardBasedVideo.OnAdRewarded += OnAdRewarded;
        _rewardBasedVideo.OnAdClosed += OnAdClosed;
        _rewardBasedVideo.OnAdLeavingApplication += OnAdLeftApplication;

        UnityEngine.Debug.Log("AdMobManager Init End");
    }

    public void Show()
    {
        if (_rewardBasedVideo == null)
        {
            return;
        }
        
        if (_rewardBasedVideo.IsLoaded())
        {
            _rewardBasedVideo.Show();
        }
        else
        {
            UnityEngine.Debug.Log("Ad Start");
            RequestRewardedMovieAd();
        }
    }

    private void RequestRewardedMovieAd()
    {
        UnityEngine.Debug.Log("RequestRewardedMovieAd Start");
        
        string adId = string.Empty;

        if (isFirst)
        {
            adId = _androidVideoId1;
        }
        else
        {
            adId = _androidVideoId2;
        }

        // Flipped before the empty-id check, so even a request that throws moves the next request
        // to the other id.
        isFirst = !isFirst;
        
        if (adId.Length <= 0)
        {
            throw new Exception("Ad id is null.");
        }
        
        AdRequest request = new AdRequest.Builder().Build();
        UnityEngine.Debug.Log(String.Format("LoadAd {0}", adId));
        _rewardBasedVideo.LoadAd(request, adId);
        
        UnityEngine.Debug.Log("RequestRewardedMovieAd End");
    }

    private void OnAdLoaded(object sender, EventArgs args)
    {
        UnityEngine.Debug.Log("OnAdLoaded");
        // Showing on load turns Show into a single call for the user: a miss starts a load, and
        // the loaded ad plays once ready.
        _rewardBasedVideo.Show();
    }
    
    private void OnAdClosed(object sender, EventArgs args)
    {
        UnityEngine.Debug.Log("OnAdClosed");
        SingletonMonoBehaviour<Bgm.BgmManager>.Instance.Unmute();
        _lobbyHandler.AddQueue(() => _lobbyHandler._OnAdClosed());
    }
    
    private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        UnityEngine.Debug.Log("OnAdFailedToLoad event received with message: " + args.Message);
        SingletonMonoBehaviour<Bgm.BgmManager>.Instance.Unmute();
        _lobbyHandler.AddQueue(() => _lobbyHandler._OnFailToLoadAd(args.Message));
    }
   
    private void OnAdOpened(object sender, EventArgs args)
    {
        UnityEngine.Debug.Log("OnAdOpened event received");
        SingletonMonoBehaviour<Bgm.BgmManager>.Instance.Mute();
    }
    
    private void OnAdStarted(object sender, EventArgs args)
    {
        UnityEngine.Debug.Log("OnAdStarted event received");
    }
   
    private void OnAdRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        UnityEngine.Debug.Log("OnAdRewarded event received for " + amount.ToString() + " " + type);

        // The reward is reported by a web request with the player id substituted into the path's
        // {0}, queued through the lobby handler rather than sent from the callback.
        _lobbyHandler.AddQueue(() => SingletonMonoBehaviour<WebClient>.Instance.Request("/player/{0}/ads/reward", MessageData.Data(), MyInfo.Instance.Pid));
    }
    
    private void OnAdLeftApplication(object sender, EventArgs args)
    {
        UnityEngine.Debug.Log("OnAdLeftApplication event received");
    }

}
