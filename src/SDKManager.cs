/*
 * Bridges Lua game code and Android Java code through the current Unity activity. Request methods
 * store an optional Lua callback and call a Java method by name. The matching result methods take
 * the returned string and hand it to that callback once through DisPoseLuaFun, which then releases
 * the callback. Awake fetches the activity object on Android, most methods fetch it again when it
 * is missing, and a static field exposes the most recently woken instance.
 */
using System.IO;
using UnityEngine;
using LuaFramework;
using UnityEngine.UI;
using Debugger = LuaInterface.Debugger;
using LuaInterface;

public class SDKManager : Manager
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently woken instance.
    /// </summary>
    public static SDKManager m_instance;

    /// <summary>
    /// Handle to the current Unity activity; off Android it stays null until a method fetches it
    /// again.
    /// </summary>
    private AndroidJavaObject JO;

    private LuaFunction OnLoginSuccessCallback;
    private LuaFunction WXPayCallBack;
    private LuaFunction LocationSuccessCallback;
    private LuaFunction ShareResultCallback;
    private LuaFunction ShareurlCallback;
    private LuaFunction SendTextCallback;
    private LuaFunction GetLocationCallback;

    public string DevID;

    private void Awake()
    {
        m_instance = this;
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    /// <summary>
    /// 微信登录
    /// </summary>
    /// <param name="loginSuccessCallback">Login success callback. </param>
    public void WxLogin(LuaFunction loginSuccessCallback = null)
    {
        // A null callback keeps the one stored earlier, so a result still to come goes to the older
        // function.
        if (loginSuccessCallback != null)
            OnLoginSuccessCallback = loginSuccessCallback;

        if (JO == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        JO.Call("ReqLogin");
    }

    public void AuthorizeToWx(string code)
    {
        // Passes the login code to the stored Lua callback and releases it, so a second result
        // with no new request reaches no callback.
        DisPoseLuaFun(ref OnLoginSuccessCallback, code);
    }

    /// <summary>
    /// 发送文本到微信
    /// </summary>
    /// <param name="text">Text.</param>
    public void SendText2wx(string text, int scene, LuaFunction sendtextcallback)
    {
        if (sendtextcallback != null)
            SendTextCallback = sendtextcallback;
        // Unlike most methods, this one does not fetch the activity again, so it relies on JO
        // already being set.
        JO.Call("SendText2WX", text, scene);
    }

    public void SendTextResult(string code)
    {
        DisPoseLuaFun(ref SendTextCallback, code);
    }

    /// <summary>
    /// 分享到微信
    /// </summary>
    public void WxShare(string url, string title, string uid, string Bid, string itemIndex, LuaFunction ShareSuccessCallback = null, string shareType = null)
    {
        // WxShare and WxShareImage share one result callback, so a newer share request replaces
        // the older callback.
        if (ShareSuccessCallback != null)
            ShareResultCallback = ShareSuccessCallback;
        // A null or empty share type is sent as an empty string.
        if (string.IsNullOrEmpty(shareType))
        {
            JO.Call("sendMiniApps", 0, title, uid, Bid, itemIndex, url, string.Empty);
        }
        else
        {
            JO.Call("sendMiniApps", 0, title, uid, Bid, itemIndex, url, shareType);
        }
    }

    /// <summary>
    /// 分享图片到微信
    /// </summary>
    /// <param name="sharetype"></param>
    public void WxShareImage(int sharetype, string filepath, LuaFunction ShareSuccessCallback = null)
    {
        if (ShareSuccessCallback != null)
            ShareResultCallback = ShareSuccessCallback;
        JO.Call("shareIMG2WX", sharetype, filepath);
    }

    /// <summary>
    /// 分享到微信的后续回调
    /// </summary>
    /// <param name="code">1代表转发成功，0代表失败</param>
    public void ShareToWx(string code)
    {
        DisPoseLuaFun(ref ShareResultCallback, code);
    }

    /// <summary>
    /// 发送链接到微信
    /// </summary>
    /// <param name="url">Url.</param>
    /// <param name="tile">Tile.</param>
    /// <param name="uid">Uid.</param>
    /// <param name="path">Path.</param>
    public void WxShareUrl(string url, string tile, string uid, string path, LuaFunction callback = null)
    {
        if (callback != null)
            ShareurlCallback = callback;
        JO.Call("ShareLinkUrl", url, tile, uid, path);
    }


    /// <summary>
    /// 分享链接后台回调
    /// </summary>
    /// <param name="code"></param>
    public void ShareUrlResult(string code)
    {
        DisPoseLuaFun(ref ShareurlCallback, code);
    }

    /// <summary>
    /// 微信支付
    /// </summary>
    /// <param name="orderInfo">Order info.</param>
    public void WxPay(string orderInfo, LuaFunction WXPayFun)
    {
        // As in WxLogin, a null callback keeps the one stored earlier.
        if (WXPayFun != null)
        {
            WXPayCallBack = WXPayFun;
        }

        if (JO == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        JO.Call("wxPay", orderInfo);
    }

    private void PayResult(string resp)
    {
        // Hands the pay response string to the stored callback once.
        DisPoseLuaFun(ref WXPayCallBack, resp);
    }

    public void GetDeviceID()
    {
        // Sets a fixed device id without asking Java, while DeviceID below stores whatever value
        // is passed in.
        AppConst.DeviceID = "2";
    }

    public void DeviceID(string id)
    {
        AppConst.DeviceID = id;
    }

    public void SetChuanshanjiaADMsg(string _msg)
    {
        // Forwards the ad message unchanged to the Lua PlayerModel method GetADChuanshanjiaMsg.
        Util.CallMethod("PlayerModel", "GetADChuanshanjiaMsg", _msg);
    }

    public void setChuanshajiaInit(string _id, int _type) {
        if (JO == null) {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        // The id and type are passed straight to the Java method LoadWMAD.
        JO.Call("LoadWMAD", _id, _type);
    }
	
	public void setBaiduInit(string _id, int _type) {
        if (JO == null) {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        JO.Call("LoadBDAD", _id, _type);
    }
	
	public void LoadInmobi(string _id)
	{
	}

    /// <summary>
    /// 通过SDK获取用户定位信息
    /// </summary>
    /// <param name="LocationFun"></param>
    public void GetUserlocation(LuaFunction LocationFun)
    {
        // Stores the callback that GeDeresult later calls with the location result.
        if (LocationFun != null)
        {
            GetLocationCallback = LocationFun;
        }
        if (JO == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        JO.Call("GetMapinfo");
    }

    /// <summary>
    /// 定位信息返回
    /// </summary>
    /// <param name="code"></param>
    public void GeDeresult(string code)
    {
        DisPoseLuaFun(ref GetLocationCallback, code);
    }

    /// <summary>
    /// Does nothing when fun is null; otherwise calls it with the code, then disposes and clears it.
    /// </summary>
    private void DisPoseLuaFun(ref LuaFunction fun, string code)
    {
        if (fun != null)
        {
            fun.Call(code);
            fun.Dispose();
            fun = null;
        }
    }

    public void RegisterXG(string userid)
    {
        if (JO == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        // This and the other push methods below fetch the activity again when it is missing and
        // pass their single string to the Java method of the same name.
        JO.Call("RegisterXG", userid);
    }

    public void LogOffXG(string userid)
    {
        if (JO == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        JO.Call("LogOffXG", userid);
    }

    public void SetXGTag(string tag) {
        if (JO == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        JO.Call("SetXGTag", tag);
    }

    public void DeleteXGTag(string tag) {
        if (JO == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        JO.Call("DeleteXGTag", tag);
    }

    public void OnOpenTake()
    {
        // Both photo methods call TakePhoto with the same PhotoImg path under Util.DataPath and
        // differ only in the mode string; neither fetches the activity again.
        JO.Call("TakePhoto", "takeSave", Util.DataPath + "PhotoImg");
    }

    public void OnOpenTakePhoto()
    {
        JO.Call("TakePhoto", "takePhoto", Util.DataPath + "PhotoImg");
    }

    public void ResetApplication()
    {
        if (JO == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        JO.Call("ResetApplication");
    }

    public int getObtainWifiInfo()
    {
        if (JO == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JO = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        // Returns the int produced by the Java method getObtainWifiInfo.
        return JO.Call<int>("getObtainWifiInfo");
    }

}
