/*
 * Wraps Unity Monetization rewarded video for Lua. initUnityAds initializes it. Update then polls
 * placement readiness every frame. ShowPlayUnityAds either shows the ad or tells the Lua
 * PlayerModel that none is ready. HandleShowResult turns the show result into a complete, close or
 * loadfailed message.
 */
using UnityEngine;
using UnityEngine.Monetization;
public class UnityADHelp : MonoBehaviour
{
    private static UnityADHelp instance;
    /// <summary>
    /// This is null until some instance's Awake runs, and it holds whichever instance ran Awake
    /// last.
    /// </summary>
    public static UnityADHelp Instance { get { return instance; } }

    public string iosGameID = "YOUR_IOS_GAME_ID";
    public string androidGameID = "YOUR_ANDROID_GAME_ID";

    public string placementId = "rewardedVideo";
    private bool isButton = false;
    /// <summary>
    /// This holds whether the placement is ready to show, as refreshed by Update.
    /// </summary>
    private bool is_loadingAd = false;

    private const string RewardVideo = "rewardVideo";
    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    //开启unity广告
    public void initUnityAds()
    {

        // androidGameID is used on every platform.
        string gameID = androidGameID;

        if (Monetization.isSupported)
        {
            // Update polls IsReady only after this flag is set.
            isButton = true;
            // The second argument is test mode, here turned off.
            Monetization.Initialize(gameID, false);

        }
    }
    void Update()
    {
        if (isButton)
        {
            is_loadingAd = Monetization.IsReady(placementId);
        }

    }

    //播放广告
    public void ShowPlayUnityAds()
    {

        if (is_loadingAd)
        {
            ShowAd();
        }
        else
        {
            // When no ad is ready, Lua is told "UnityNextAD" instead of showing anything.
            LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo, "UnityNextAD");
        }
    }

    public void ShowAd()
    {
        ShowAdCallbacks options = new ShowAdCallbacks();
        options.finishCallback = HandleShowResult;
        var ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;
        ad.Show(options);
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo, "complete");
        }
        else if (result == ShowResult.Skipped)
        {
            //关闭
            LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo, "close");
        }
        else if (result == ShowResult.Failed)
        {
            //失败
            LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo, "loadfailed");
        }
    }
    void mtgLog(string log)
    {
    }
}
