using UnityEngine;
using System;
using InMobiAds.Api;

public class InMobiAdsManager : MonoBehaviour
{
	

    private RewardedVideoAd rewardedVideoAd;
	private static InMobiAdsManager instance;
	private const string RewardVideo = "rewardVideo";
	private bool rewarded;
	public static InMobiAdsManager Instance
	{
		get{ return instance; }
	}

	private void Awake()
	{
		instance = this;
	}

    public void Start()
    {
        initializeInMobiAds();
    }
    public void LoadInMobiRewarded(string Android_Id, string IOS_Id)
    {
        RequestRewardBasedVideo(Android_Id,IOS_Id);
    }

    private void initializeInMobiAds()
    {       
        InMobiPlugin inMobiPlugin = new InMobiPlugin("YOUR_INMOBI_ACCOUNT_ID");
        inMobiPlugin.SetLogLevel("Debug");
        inMobiPlugin.SetAge(23);

    }

    private void RequestRewardBasedVideo(string Android_Id, string IOS_Id)
    {
        #if UNITY_ANDROID
            string adId = Android_Id;
        #elif UNITY_IPHONE
            string adId = IOS_Id;
        #else
            string adId = "NA";
        #endif

        this.rewardedVideoAd = new RewardedVideoAd(adId);
        // Called when an ad request successfully loaded.
        this.rewardedVideoAd.OnAdLoadSucceeded += HandleOnAdLoadSucceeded;
        this.rewardedVideoAd.OnAdLoadFailed += HandleAdLoadFailed;
        this.rewardedVideoAd.OnAdDisplayed += HandleAdDisplayed;
        this.rewardedVideoAd.OnAdDismissed += HandleAdDismissed;
        this.rewardedVideoAd.OnAdInteraction += HandleAdInteraction;
        this.rewardedVideoAd.OnUserLeftApplication += HandleUserLeftApplication;
        this.rewardedVideoAd.OnAdReceived += HandleAdReceived;
        this.rewardedVideoAd.OnAdDisplayFailed += HandleAdDisplayFailed;
        this.rewardedVideoAd.OnAdWillDisplay += HandleAdWillDisplay;
        this.rewardedVideoAd.OnAdRewardActionCompleted += HandleRewardActionCompleted;
        this.rewardedVideoAd.LoadAd();
    }
    private void ShowRewardBasedVideo()
    {
        if (rewardedVideoAd.isReady()) 
        {
            rewardedVideoAd.Show();
        }
        else
        {
            return;
        }
    }
    public void HandleOnAdLoadSucceeded(System.Object sender, EventArgs args)
    {
		ShowRewardBasedVideo();
    }

    public void HandleAdLoadFailed(System.Object sender, AdLoadFailedEventArgs args)
    {
		LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo,"loadfailed");
    }
    public void HandleAdDisplayed(System.Object sender, EventArgs args)
    {
    }

    public void HandleAdDismissed(System.Object sender, EventArgs args)
    {
		// Complete only when the reward action finished before the close, else close, as the other
		// ad managers report.
		LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo, rewarded ? "complete" : "close");
		rewarded = false;
    }

    public void HandleAdInteraction(System.Object sender, AdInteractionEventArgs args)
    {
    }
    public void HandleUserLeftApplication(System.Object sender, EventArgs args)
    {
    }
    public void HandleAdReceived(System.Object sender, EventArgs args)
    {
    }
    public void HandleAdWillDisplay(System.Object sender, EventArgs args)
    {
    }
    public void HandleAdDisplayFailed(System.Object sender, EventArgs args)
    {
		LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo,"loadfailed");
    }

    public void HandleRewardActionCompleted(System.Object sender, AdRewardActionCompletedEventArgs args)
    {
		rewarded = true;
    }
}
