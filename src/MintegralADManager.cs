/*
 * Runs rewarded video ads through the Mintegral SDK for a Lua-driven game, only on Android and
 * iOS. MinInitData sets consent, starts the SDK, preloads the ad units and builds a per-unit
 * readiness map. Lua then calls loadAdType: a preloaded unit is shown at once, otherwise it is
 * requested, and the loaded callback shows it if it is still the pending unit. After the ad
 * closes, the unit is marked not ready and requested again, and the outcome goes to
 * PlayerModel.GetADMintegralMsg in Lua. Awake must set the singleton and MinInitData must run
 * before any loadAdType call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using LuaFramework;

/// <summary>
/// Wraps an MTGTemplate array in an object, and Serializable lets Unity's serializers fill the
/// public field.
/// </summary>
[Serializable]
public class MTGTemplateWrapper
{
    public MTGTemplate[] objects;
}

/// <summary>
/// Pairs a campaign with a URL in one serializable record.
/// </summary>
[Serializable]
public class MTGCampaignTrack
{
    public MTGCampaign campaign;
    public string url;
}


/// <summary>
/// A scene component reached through the static Instance, which holds whichever copy ran Awake last
/// and is null before any Awake.
/// </summary>
public class MintegralADManager : MonoBehaviour
{    
    //先这样强制开关
    private int GDPR_OFF = 0;

    private int GDPR_ON = 1;
    public const string MTGSDKAppIDForiOS = "YOUR_MTG_IOS_APP_ID";
    public const string MTGSDKApiKeyForiOS = "YOUR_MTG_API_KEY";

    public const string MTGSDKAppIDForAndroid = "YOUR_MTG_ANDROID_APP_ID";
    public const string MTGSDKApiKeyForAndroid = "YOUR_MTG_API_KEY";

    static MintegralADManager instance;
    public static MintegralADManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// First argument of every message sent to the Lua side.
    /// </summary>
    const string RewardVideo = "rewardVideo";

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // In the editor and on other platforms nothing is subscribed, and OnDisable uses the same
        // check so it only unsubscribes what was added here.
        if (Application.platform == RuntimePlatform.Android
                        || Application.platform == RuntimePlatform.IPhonePlayer
)
        {
            MintegralManager.onRewardedVideoLoadSuccessEvent += onRewardedVideoLoadSuccessEvent;
            MintegralManager.onRewardedVideoLoadedEvent += onRewardedVideoLoadedEvent;
            MintegralManager.onRewardedVideoFailedEvent += onRewardedVideoFailedEvent;
            MintegralManager.onRewardedVideoShownFailedEvent += onRewardedVideoShownFailedEvent;
            MintegralManager.onRewardedVideoShownEvent += onRewardedVideoShownEvent;
            MintegralManager.onRewardedVideoClickedEvent += onRewardedVideoClickedEvent;
            MintegralManager.onRewardedVideoClosedEvent += onRewardedVideoClosedEvent;
        }
    }

    void OnDisable()
    {
        if (Application.platform == RuntimePlatform.Android
                        || Application.platform == RuntimePlatform.IPhonePlayer 
  )
        {
            MintegralManager.onRewardedVideoLoadSuccessEvent -= onRewardedVideoLoadSuccessEvent;
            MintegralManager.onRewardedVideoLoadedEvent -= onRewardedVideoLoadedEvent;
            MintegralManager.onRewardedVideoFailedEvent -= onRewardedVideoFailedEvent;
            MintegralManager.onRewardedVideoShownFailedEvent -= onRewardedVideoShownFailedEvent;
            MintegralManager.onRewardedVideoShownEvent -= onRewardedVideoShownEvent;
            MintegralManager.onRewardedVideoClickedEvent -= onRewardedVideoClickedEvent;
            MintegralManager.onRewardedVideoClosedEvent -= onRewardedVideoClosedEvent;

            // Clears the cached video files of each unit and drops the readiness map, so the next
            // initAllAds rebuilds it with every flag false.
            for (int i = 0; i < _adUnitArray.Length; i++)
            {
                Mintegral.cleanAllVideoFileCache(_adUnitArray[i]);
            }
            readaheadADdata = null;
        }
    }

    //key代表adunit  value代表该adunit预加载状态 true代表准备播放 false代表未播放
    Dictionary<string, bool> readaheadADdata;
    /// <summary>
    /// 判断字符串数组是否为空或者长度为0
    /// </summary>
    /// <param name="adUnitArray"></param>
    /// <returns></returns>
    private static bool IsAdUnitArrayNullOrEmpty(string[] adUnitArray)
    {
        return (adUnitArray == null || adUnitArray.Length == 0);
    }

    /// <summary>
    /// Holds the only unit that is preloaded, cache-cleared and tracked; any unit added here joins
    /// all three.
    /// </summary>
    private string[] _adUnitArray = { "85912" };

    /// <summary>
    /// The unit Lua asked to show. Empty means no show is pending, and the closed callback empties
    /// it again.
    /// </summary>
    private string playerADName = string.Empty;


    void Start()
    {
    }

    //初始化
    public void MinInitData()
    {
        if (Application.platform == RuntimePlatform.Android
                        || Application.platform == RuntimePlatform.IPhonePlayer
)
        {
            //设置欧盟GDPR用户隐私信息
            initMTGSDK();
            initAllAds();

        }
    }

    public void initMTGSDK()
    {
        if (Application.platform == RuntimePlatform.Android
                        || Application.platform == RuntimePlatform.IPhonePlayer
)
        {
            // Consent is set before the SDK starts, so the status logged on the next line is the
            // one that applies at init.
            Mintegral.setConsentStatusInfoType(GDPR_ON);
            mtgLog("userPrivateInfo ConsentStatus : " +Mintegral.getConsentStatusInfoType());
            mtgLog("initMTGSDK");
            Mintegral.initMTGSDK(MintegralADManager.MTGSDKAppIDForAndroid,
                                     MintegralADManager.MTGSDKApiKeyForAndroid);
        }
    }

    //预加载广告
    public void initAllAds()
    {
        if (Application.platform == RuntimePlatform.Android
                        || Application.platform == RuntimePlatform.IPhonePlayer
)
        {
            mtgLog("initAllAds");
            Mintegral.loadRewardedVideoPluginsForAdUnits(_adUnitArray);
            // The map is built only when null, so calls repeated from the failure handler keep the
            // current flags. Each unit starts as false.
            if (readaheadADdata == null)
            {
                readaheadADdata = new Dictionary<string, bool>();
                for (int i = 0; i < _adUnitArray.Length; i++)
                {
                    readaheadADdata.Add(_adUnitArray[i], false);
                }
            }
        }
    }

    //Lua 使用的广告请求调用
    public void loadAdType(string adUnit)
    {
        mtgLog("loadAdType:" + adUnit);
        playerADName = adUnit;
        // The map must already exist and hold adUnit, or the lookup throws. Example:
        // loadAdType("85912") before any load finds false and requests, and the loaded callback
        // then shows it.
        if (readaheadADdata[adUnit])
        {
            showAdType(adUnit);
        }
        else
        {
            Mintegral.requestRewardedVideo(adUnit);
        }
    }

    public void showAdType(string adUnit)
    {
        // The flag in the map is not trusted alone. If the SDK says the unit is not ready, Lua
        // gets loadfailed and playerADName stays set.
        if (Mintegral.isVideoReadyToPlay(adUnit))
        {
            Mintegral.showRewardedVideo(adUnit, "rewardid", "userId");
        }
        else
        {
            mtgLog("Reward Unit:" + adUnit + "Not Ready");
            LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo, "loadfailed");               

        }
    }

    //MARK:- Callback Functions - Rewarded Videos
    void onRewardedVideoLoadSuccessEvent(string adUnitId)
    {
        mtgLog("onRewardedVideoLoadSuccessEvent: " + adUnitId);
    }


    void onRewardedVideoLoadedEvent(string adUnitId)
    {
        mtgLog("onRewardedVideoLoadedEvent: " + adUnitId);
        // Assigning through the indexer also adds a unit the map did not hold.
        readaheadADdata[adUnitId] = true;
        // Only the pending unit is shown. Reloads requested after a close arrive with playerADName
        // empty, so they only mark the unit ready.
        if (!string.IsNullOrEmpty(playerADName))
        {
            if (playerADName == adUnitId)
            {
                Mintegral.showRewardedVideo(adUnitId, "rewardid", "userId");
            }
        }
    }
    /// <summary>
    /// Set true after one retry and never reset, so the automatic retry of loadAdType happens at
    /// most once for this component.
    /// </summary>
    bool is_OnePlayer=false;
    void onRewardedVideoFailedEvent(string errorMsg)
    {
        mtgLog("onRewardedVideoFailedEvent: " + errorMsg);
        // Both handled errors preload again and tell Lua nextAD. A unit-not-found error restarts
        // the SDK first. Other errors are only logged.
        if (errorMsg.Contains("EXCEPTION_UNIT_NOT_FOUND_IN_APP")) {
          mtgLog("retry  再次加载广告逻辑: ");

            Mintegral.initMTGSDK(MintegralADManager.MTGSDKAppIDForAndroid,
                                    MintegralADManager.MTGSDKApiKeyForAndroid);
           initAllAds();
            // The flag stops a failing retry from calling loadAdType again from this handler
            // without end.
            if (!is_OnePlayer && !string.IsNullOrEmpty(playerADName)) {
                loadAdType(playerADName);
                is_OnePlayer = true;
            }

            LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo, "nextAD");
        }
        else if (errorMsg.Contains("EXCEPTION_RETURN_EMPTY"))
        {
            initAllAds();
            if (!is_OnePlayer && !string.IsNullOrEmpty(playerADName)) {
                loadAdType(playerADName);
                is_OnePlayer = true;
            }
            LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo, "nextAD");
        }
    }

    /// <summary>
    /// Lua is told loadfailed, and playerADName is left as it was.
    /// </summary>
    void onRewardedVideoShownFailedEvent(string adUnitId)
    {
        mtgLog("onRewardedVideoShownFailedEvent: " + adUnitId);       
        LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo, "loadfailed");     
    }

    void onRewardedVideoShownEvent()
    {
        mtgLog("onRewardedVideoShownEvent");
    }

    void onRewardedVideoClickedEvent(string errorMsg)
    {
        mtgLog("onRewardedVideoClickedEvent: " + errorMsg);
    }

    string readahead_name;
    void onRewardedVideoClosedEvent(MintegralManager.MTGRewardData rewardData)
    {
        // playerADName is cleared before the new request, so the loaded event of this reload marks
        // the unit ready and does not show it.
        if (!string.IsNullOrEmpty(playerADName))
        {
            readahead_name = playerADName;
            playerADName = string.Empty;
            readaheadADdata[readahead_name] = false;
            Mintegral.requestRewardedVideo(readahead_name);
        }

        // converted chooses between complete and close for Lua. The reload above runs in both
        // cases.
        if (rewardData.converted)
        {
            mtgLog("onRewardedVideoClosedEvent: " + rewardData.ToString());
            LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo, "complete");
        }
        else
        {
            LuaFramework.Util.CallMethod("PlayerModel", "GetADMintegralMsg", RewardVideo, "close");

            mtgLog("onRewardedVideoClosedEvent: No Reward");
        }
    }



    /// <summary>
    /// The body is empty, so each mtgLog call in this class has no effect.
    /// </summary>
    void mtgLog(string log)
    {
    }
}
