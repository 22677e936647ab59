using System;
using System.Collections.Generic;
using InMobiAds.Api;
using LuaFramework;
using UnityEngine;
using UnityEngine.Monetization;
using Xunit;
using Ads = UnityEngine.Monetization.Monetization;

// The rewarded-video managers (Mintegral, InMobi, Unity ads) and Umeng analytics, with the SDK
// stand-ins answering as their native sides would; Lua hears PlayerModel.GetADMintegralMsg.
public class AdsTests : IDisposable
{
    const string Unit = "85912";
    const string Shown = "showRewardedVideo(85912,rewardid,userId)";
    /// <summary>
    /// Every GetADMintegralMsg call is kept as "kind:state", and Seen joins them with commas so
    /// Messages can split them again.
    /// </summary>
    const string Main = @"
PlayerModel = { msgs = {} }
function PlayerModel.GetADMintegralMsg(kind, state) table.insert(PlayerModel.msgs, kind .. ':' .. state) end
function PlayerModel.Seen() return table.concat(PlayerModel.msgs, ',') end
";

    public void Dispose()
    {
        // xUnit disposes each test's instance, so every test starts from a fresh engine host.
        EngineHost.Reset();
    }

    static void Start(RuntimePlatform platform)
    {
        LuaTestHost.Start(Main);
        Application.platform = platform;
        Mintegral.ResetStandIn();
        InMobiPlugin.ResetStandIn();
        Ads.ResetStandIn();
        Umeng.Analytics.Reports.Clear();
    }

    static string[] Messages()
    {
        string seen = (string)Util.CallMethod("PlayerModel", "Seen")[0];
        // Splitting an empty string would give one empty entry, so no messages yields an empty
        // array instead.
        return seen.Length == 0 ? new string[0] : seen.Split(',');
    }

    static T Add<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    /// <summary>
    /// Leaves a Mintegral manager initialised and waiting for Unit, with the call log cleared so a
    /// test's asserts see only what its own callbacks cause.
    /// </summary>
    static MintegralADManager MintegralWaitingForAd()
    {
        MintegralADManager mgr = Add<MintegralADManager>();
        mgr.MinInitData();
        mgr.loadAdType(Unit);
        Mintegral.Calls.Clear();
        return mgr;
    }

    static MintegralManager.MTGRewardData Reward(bool converted)
    {
        // converted tells the manager whether the reward was earned: in the first test a close
        // with true gives "complete" and one with false gives "close".
        return new MintegralManager.MTGRewardData { converted = converted };
    }

    // ---- Mintegral ----

    [Fact]
    public void MintegralInitsLoadsShowsAndReportsEachClose()
    {
        Start(RuntimePlatform.Android);
        MintegralADManager mgr = Add<MintegralADManager>();
        mgr.MinInitData();
        // Init order: consent set and read back, SDK started with the placeholder app id and key,
        // then the unit's plugin loaded.
        Assert.Equal(new[] { "setConsentStatusInfoType(1)", "getConsentStatusInfoType",
            "initMTGSDK(YOUR_MTG_ANDROID_APP_ID,YOUR_MTG_API_KEY)", "loadRewardedVideoPluginsForAdUnits(85912)" }, Mintegral.Calls);

        mgr.loadAdType(Unit);
        Assert.Contains("requestRewardedVideo(85912)", Mintegral.Calls);
        MintegralManager.SendRewardedVideoLoaded(Unit);
        Assert.Contains(Shown, Mintegral.Calls);
        Mintegral.Calls.Clear();
        // After a close the manager asks for the next video straight away, and makes no other
        // call.
        MintegralManager.SendRewardedVideoClosed(Reward(true));
        Assert.Equal(new[] { "requestRewardedVideo(85912)" }, Mintegral.Calls);

        // read ahead: loaded with nobody waiting, so it waits for the next loadAdType
        MintegralManager.SendRewardedVideoLoaded(Unit);
        Assert.DoesNotContain(Shown, Mintegral.Calls);
        // Marks the video ready so the next loadAdType shows it at once.
        Mintegral.SetVideoReady(Unit, true);
        mgr.loadAdType(Unit);
        Assert.Contains(Shown, Mintegral.Calls);
        MintegralManager.SendRewardedVideoClosed(Reward(false));

        // Asking to show again after both closes ends in loadfailed, the last of the three
        // messages.
        mgr.showAdType(Unit);
        Assert.Equal(new[] { "rewardVideo:complete", "rewardVideo:close", "rewardVideo:loadfailed" }, Messages());
    }

    [Fact]
    public void MintegralUnitNotFoundReinitsAndRetriesTheWantedAdOnlyOnce()
    {
        Start(RuntimePlatform.Android);
        MintegralWaitingForAd();

        // The failure text only has to contain the code: this prefixed message still triggers a
        // full re-init and one new request.
        MintegralManager.SendRewardedVideoFailed("code EXCEPTION_UNIT_NOT_FOUND_IN_APP");
        Assert.Equal(new[] { "initMTGSDK(YOUR_MTG_ANDROID_APP_ID,YOUR_MTG_API_KEY)",
            "loadRewardedVideoPluginsForAdUnits(85912)", "requestRewardedVideo(85912)" }, Mintegral.Calls);
        Mintegral.Calls.Clear();
        // A second unit-not-found asks for no new video, so the retry happens once; both failures
        // still tell Lua nextAD.
        MintegralManager.SendRewardedVideoFailed("EXCEPTION_UNIT_NOT_FOUND_IN_APP");
        Assert.DoesNotContain("requestRewardedVideo(85912)", Mintegral.Calls);
        Assert.Equal(new[] { "rewardVideo:nextAD", "rewardVideo:nextAD" }, Messages());
    }

    [Fact]
    public void MintegralEmptyReturnRetriesWithoutReinitAndOtherErrorsAreIgnored()
    {
        Start(RuntimePlatform.Android);
        MintegralWaitingForAd();

        // A timeout leaves no call and no message.
        MintegralManager.SendRewardedVideoFailed("EXCEPTION_TIMEOUT");
        Assert.Empty(Mintegral.Calls);
        Assert.Empty(Messages());
        // Return-empty reloads the unit's plugin and requests again, but without initMTGSDK.
        MintegralManager.SendRewardedVideoFailed("EXCEPTION_RETURN_EMPTY");
        Assert.Equal(new[] { "loadRewardedVideoPluginsForAdUnits(85912)", "requestRewardedVideo(85912)" }, Mintegral.Calls);
        MintegralManager.SendRewardedVideoShownFailed(Unit);
        Assert.Equal(new[] { "rewardVideo:nextAD", "rewardVideo:loadfailed" }, Messages());
    }

    [Fact]
    public void MintegralLetsGoWhenDisabledAndStaysOutOffAndroid()
    {
        Start(RuntimePlatform.Android);
        MintegralADManager mgr = Add<MintegralADManager>();
        mgr.MinInitData();
        // MinInitData registers seven handlers; deactivating the object removes all of them and
        // clears the unit's video cache.
        Assert.Equal(7, MintegralManager.HandlerCount);
        mgr.gameObject.SetActive(false);
        Assert.Equal(0, MintegralManager.HandlerCount);
        Assert.Contains("cleanAllVideoFileCache(85912)", Mintegral.Calls);

        // Started again without Dispose; off Android MinInitData registers nothing, and showAdType
        // only asks whether the video is ready before reporting loadfailed.
        Start(RuntimePlatform.LinuxPlayer);
        mgr = Add<MintegralADManager>();
        mgr.MinInitData();
        mgr.showAdType(Unit);
        Assert.Equal(0, MintegralManager.HandlerCount);
        Assert.Equal(new[] { "isVideoReadyToPlay(85912)" }, Mintegral.Calls);
        Assert.Equal(new[] { "rewardVideo:loadfailed" }, Messages());
    }

    // ---- InMobi ----

    [Fact]
    public void InMobiBuildsLoadsShowsWhenReadyAndReportsOutcomes()
    {
        Start(RuntimePlatform.Android);
        InMobiAdsManager mgr = Add<InMobiAdsManager>();
        // One step runs the manager's start-up, which builds the plugin with the placeholder
        // account id, debug logging and an age.
        EngineHost.Step();
        Assert.Equal(new[] { "InMobiPlugin(YOUR_INMOBI_ACCOUNT_ID)", "SetLogLevel(Debug)", "SetAge(23)" }, InMobiPlugin.Calls);
        InMobiPlugin.Calls.Clear();

        mgr.LoadInMobiRewarded("android-id", "ios-id");
        RewardedVideoAd ad = RewardedVideoAd.Last;
        string show = "Show(" + ad.PlacementId + ")";
        Assert.Equal(new[] { "RewardedVideoAd(" + ad.PlacementId + ")", "LoadAd(" + ad.PlacementId + ")" }, InMobiPlugin.Calls);
        ad.SendAdLoadSucceeded();
        Assert.DoesNotContain(show, InMobiPlugin.Calls);
        ad.SetReady(true);
        ad.SendAdLoadSucceeded();
        Assert.Contains(show, InMobiPlugin.Calls);

        // A dismissal after a reward action gives "complete"; the following display and dismissal
        // with no reward give "close".
        ad.SendAdWillDisplay();
        ad.SendAdDisplayed();
        ad.SendAdRewardActionCompleted();
        ad.SendAdDismissed();
        Assert.Equal(new[] { "rewardVideo:complete" }, Messages());
        ad.SendAdDisplayed();
        ad.SendAdDismissed(); // closed before the reward
        Assert.Equal(new[] { "rewardVideo:complete", "rewardVideo:close" }, Messages());
    }

    [Fact]
    public void InMobiLoadAndDisplayFailuresTellLuaLoadFailed()
    {
        Start(RuntimePlatform.Android);
        InMobiAdsManager mgr = Add<InMobiAdsManager>();
        mgr.LoadInMobiRewarded("android-id", "ios-id");
        RewardedVideoAd ad = RewardedVideoAd.Last;

        // Only the load failure and the display failure reach Lua; the received, interaction and
        // user-left callbacks send nothing.
        ad.SendAdLoadFailed();
        ad.SendAdReceived();
        ad.SendAdInteraction();
        ad.SendUserLeftApplication();
        ad.SendAdDisplayFailed();
        Assert.Equal(new[] { "rewardVideo:loadfailed", "rewardVideo:loadfailed" }, Messages());
    }

    // ---- Unity ads ----

    [Fact]
    public void UnityAdsShowTheReadyAdAndMapItsThreeResults()
    {
        Start(RuntimePlatform.Android);
        UnityADHelp help = Add<UnityADHelp>();
        help.initUnityAds();
        // Initialised with the placeholder Android game id and test mode off.
        Assert.Equal(new[] { "Initialize(YOUR_ANDROID_GAME_ID,False)" }, Ads.Calls);
        // The step lets the helper read readiness; with nothing ready yet, the show tells Lua
        // UnityNextAD.
        EngineHost.Step();
        help.ShowPlayUnityAds();

        Ads.SetReady("rewardedVideo", true);
        EngineHost.Step();
        // Each show plays the ready placement and Finish ends it: Finished maps to complete,
        // Skipped to close, Failed to loadfailed.
        foreach (ShowResult result in new[] { ShowResult.Finished, ShowResult.Skipped, ShowResult.Failed })
        {
            help.ShowPlayUnityAds();
            ShowAdPlacementContent.Showing.Finish(result);
        }
        Assert.Equal(new[] { "rewardVideo:UnityNextAD", "rewardVideo:complete", "rewardVideo:close", "rewardVideo:loadfailed" }, Messages());
    }

    [Fact]
    public void UnityAdsGoByLastFrameReadinessAndStayOffWhereUnsupported()
    {
        Start(RuntimePlatform.Android);
        UnityADHelp help = Add<UnityADHelp>();
        help.initUnityAds();
        // Readiness set in the same frame is not seen yet, so this show does nothing.
        Ads.SetReady("rewardedVideo", true);
        help.ShowPlayUnityAds();
        Assert.Null(ShowAdPlacementContent.Showing);
        EngineHost.Step();
        // Readiness read in the last stepped frame still counts, so the show goes ahead although
        // the placement is no longer ready.
        Ads.SetReady("rewardedVideo", false);
        help.ShowPlayUnityAds();
        Assert.NotNull(ShowAdPlacementContent.Showing);
        Assert.Equal(new[] { "rewardVideo:UnityNextAD" }, Messages());

        // Off Android the helper makes no SDK call at all, and a show only gives UnityNextAD.
        Start(RuntimePlatform.LinuxPlayer);
        help = Add<UnityADHelp>();
        help.initUnityAds();
        Ads.SetReady("rewardedVideo", true);
        EngineHost.Step();
        help.ShowPlayUnityAds();
        Assert.Empty(Ads.Calls);
        Assert.Equal(new[] { "rewardVideo:UnityNextAD" }, Messages());
    }

    // ---- analytics ----

    [Fact]
    public void UmengHearsPauseResumeAndQuit()
    {
        Start(RuntimePlatform.Android);
        Add<UmengManager>();
        // The step runs the manager's start-up before the host raises pause, resume and quit.
        EngineHost.Step();
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        Application.Quit();
        Assert.Equal(new[] { "onPause", "onResume", "onKillProcess" }, Umeng.Analytics.Reports);
    }
}
