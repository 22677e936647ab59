/*
 * Runs SDKManager, OrderManager, DatePhotoUtil, HttpDownLoadManager and SignalIntensity inside the
 * engine test host and checks what they send out and hand back. Android calls are read from and
 * answered through AndroidJavaObject.Calls and Returns. Lua callbacks record into the Main
 * script's Dev.got list, and the nested Server class serves each HTTP endpoint on a free loopback
 * port. Frame-driven work advances with EngineHost.Run, while the download threads are awaited
 * with SpinWait. Each test instance gets its own data directory through FARM_DATA_PATH, and
 * Dispose resets the statics kept by the download manager, the channel ID and the Android
 * recorder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The WeChat and device bridge (SDKManager), signing and ordering (OrderManager), the photo
// (DatePhotoUtil), downloads (HttpDownLoadManager) and Wi-Fi strength (SignalIntensity), against
// HTTP servers on 127.0.0.1 that the tests start.
public class DeviceTests : IDisposable
{
    /// <summary>
    /// Dev.Keep(tag) returns a closure that records tag=code, and Got joins the records with commas
    /// and empties the list. The PlayerInfoMisCtrl handlers record photo, done=index url and retry,
    /// so each test reads the Lua side as one string.
    /// </summary>
    const string Main = @"
Dev = { got = {} }
PlayerInfoMisCtrl = {}
function Main() end
local function put(s) table.insert(Dev.got, s) end
function Dev.Keep(tag) return function(code) put(tag .. '=' .. tostring(code)) end end
function Dev.Got() local s = table.concat(Dev.got, ',') Dev.got = {} return s end
function PlayerInfoMisCtrl.OnChangePhotoImg() put('photo') end
function PlayerInfoMisCtrl.UploadFinishPNG(i, url) put('done=' .. i .. ' ' .. url) end
function PlayerInfoMisCtrl.UploadPNG() put('retry') end
";

    // Frames give pending requests real time; with nothing pending they pass at once.
    const float Net = 5f;
    /// <summary>
    /// Log messages gathered by OnLog under a lock; tests clear it just before the call whose
    /// output they compare.
    /// </summary>
    readonly List<string> logs = new List<string>();
    /// <summary>
    /// Restored in Dispose so the variable gets back its earlier value after the test.
    /// </summary>
    readonly string oldDataPath = Environment.GetEnvironmentVariable("FARM_DATA_PATH");
    /// <summary>
    /// A new directory for each test instance, removed in Dispose.
    /// </summary>
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "farm-device-" + Guid.NewGuid().ToString("N"));

    public DeviceTests()
    {
        Environment.SetEnvironmentVariable("FARM_DATA_PATH", dataPath);
        EngineHost.Reset();
        AndroidJavaObject.Calls.Clear();
        AndroidJavaObject.Returns.Clear();
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineHost.Reset();
        AndroidJavaObject.Calls.Clear();
        AndroidJavaObject.Returns.Clear();
        // The channel ID and the download flags are static, so they go back to their defaults for
        // the next test.
        Util.SetChannelID(0);
        HttpDownLoadManager.Running = false;
        HttpDownLoadManager.DownLoadError = false;
        Environment.SetEnvironmentVariable("FARM_DATA_PATH", oldDataPath);
        // A missing directory throws DirectoryNotFoundException, which is an IOException, so that
        // case is ignored too.
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }

    void OnLog(string message, string stack, LogType type) { lock (logs) logs.Add(message); }

    /// <summary>
    /// Dev.Keep's closure, handed to the C# side as a LuaFunction callback.
    /// </summary>
    static LuaFunction Keep(string tag) { return (LuaFunction)Util.CallMethod("Dev", "Keep", tag)[0]; }
    static string Got() { return (string)Util.CallMethod("Dev", "Got")[0]; }
    /// <summary>
    /// Convert.ToHexString writes upper-case hex, the form the sign methods are checked against.
    /// </summary>
    static string Md5(string s) { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))); }

    sealed class Server : IDisposable
    {
        readonly HttpListener http = new HttpListener();
        public readonly string Host;

        public Server(Action<HttpListenerContext> handle)
        {
            // Binding a TcpListener to port 0 lets the system pick a free port; it is stopped at
            // once so HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Host = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            http.Prefixes.Add("http://" + Host + "/");
            http.Start();
            // Each request runs on its own task, so a handler can block, as the download handler
            // does while it waits for all three GETs. When Close makes GetContextAsync throw, the
            // loop ends quietly.
            Task.Run(async () =>
            {
                try { while (true) { HttpListenerContext c = await http.GetContextAsync(); _ = Task.Run(() => handle(c)); } }
                catch (Exception) { }
            });
        }

        public void Dispose() { http.Close(); }
    }

    static void Reply(HttpListenerContext c, int status, byte[] body)
    {
        c.Response.StatusCode = status;
        // The length is set for HEAD too, so a HEAD reports the full size without sending a body.
        c.Response.ContentLength64 = body.Length;
        if (c.Request.HttpMethod != "HEAD") c.Response.OutputStream.Write(body, 0, body.Length);
        c.Response.Close();
    }

    static void Reply(HttpListenerContext c, int status, string body) { Reply(c, status, Encoding.UTF8.GetBytes(body)); }

    static string Body(HttpListenerContext c)
    {
        var ms = new MemoryStream();
        c.Request.InputStream.CopyTo(ms);
        // Latin-1 maps each byte to one character and back, so binary parts such as the JPEG
        // survive the trip through a string.
        return Encoding.Latin1.GetString(ms.ToArray());
    }

    // The value of a multipart field, as Latin-1 text (bytes kept).
    static string Field(string multipart, string name)
    {
        // For name uid: find name="uid", skip past the blank CRLF CRLF line that ends the part
        // headers, and stop before the next CRLF followed by the -- boundary.
        int at = multipart.IndexOf("name=\"" + name + "\"", StringComparison.Ordinal);
        int start = multipart.IndexOf("\r\n\r\n", at, StringComparison.Ordinal) + 4;
        return multipart.Substring(start, multipart.IndexOf("\r\n--", start, StringComparison.Ordinal) - start);
    }

    (Server server, OrderManager order) LoggedInOrder(Func<HttpListenerContext, string> orderAnswer, List<string> seen)
    {
        // The /login answer carries uid 1234 and token tok99, which the order form's u field and
        // sign must use. Any other path gets orderAnswer's text, or a 500 with an empty body when
        // it returns null.
        var server = new Server(c =>
        {
            if (c.Request.Url.AbsolutePath == "/login")
            {
                lock (seen) seen.Add(c.Request.Url.PathAndQuery);
                Reply(c, 200, "{\"uid\":1234,\"name\":\"a\",\"level\":3,\"token\":\"tok99\"}");
            }
            else
            {
                string answer = orderAnswer(c);
                Reply(c, answer == null ? 500 : 200, answer ?? "");
            }
        });
        OrderManager order = new GameObject("Order").AddComponent<OrderManager>();
        // Both hosts point at the one server, and frames run so the login OrderManager makes by
        // itself finishes before the caller goes on.
        order.loginHost = order.orderHost = server.Host;
        EngineHost.Run(Net);
        return (server, order);
    }

    DatePhotoUtil PhotoWithImage(out Image image)
    {
        LuaTestHost.Start(Main);
        Directory.CreateDirectory(Util.DataPath + "PhotoImg");
        // A 3×2 PNG under PhotoImg; the photo tests check its width and height after loading and
        // after the JPEG upload.
        File.WriteAllBytes(Util.DataPath + "PhotoImg/face.png", new Texture2D(3, 2).EncodeToPNG());
        image = new GameObject("Photo").AddComponent<Image>();
        DatePhotoUtil photo = new GameObject("PhotoUtil").AddComponent<DatePhotoUtil>();
        // The loaded sprite is expected to land on this Image.
        photo.showPhotoImg = image.gameObject;
        return photo;
    }

    // ---- WeChat and device bridge ----

    [Fact]
    public void BridgeAsksTheActivityAndHandsEachResultToItsCallbackOnce()
    {
        LuaTestHost.Start(Main);
        // The platform is set to Android before the SDKManager is added; the LinuxPlayer instance
        // at the end shows the other path.
        Application.platform = RuntimePlatform.Android;
        SDKManager sdk = new GameObject("SDK").AddComponent<SDKManager>();

        sdk.WxLogin(Keep("login"));
        // Only the first login result reaches the callback, so c2 adds nothing after login=c1.
        sdk.AuthorizeToWx("c1");
        sdk.AuthorizeToWx("c2");
        sdk.WxShare("url", "title", "9", "b1", "2", Keep("share"));
        sdk.ShareToWx("1");
        sdk.WxShareUrl("link", "title", "9", "path", Keep("link"));
        sdk.ShareUrlResult("1");
        sdk.SendText2wx("hi", 1, Keep("text"));
        sdk.SendTextResult("0");
        sdk.WxPay("order", Keep("pay"));
        // The pay result arrives through SendMessage with the PayResult name, not through a direct
        // method call.
        sdk.SendMessage("PayResult", "paid");
        sdk.GetUserlocation(Keep("loc"));
        sdk.GeDeresult("here");
        // GetDeviceID adds no Android call. The test expects AppConst.DeviceID to read 2 right
        // after it, and to read the value given to DeviceID after that.
        sdk.GetDeviceID();
        string afterGet = AppConst.DeviceID;
        sdk.DeviceID("dev-7");

        Assert.Equal("login=c1,share=1,link=1,text=0,pay=paid,loc=here", Got());
        // currentActivity is recorded first, then one call for each bridge method in the order
        // they were used.
        Assert.Equal(new[] { "currentActivity", "ReqLogin", "sendMiniApps", "ShareLinkUrl", "SendText2WX", "wxPay", "GetMapinfo" },
            AndroidJavaObject.Calls.Select(c => c.Method));
        // The sendMiniApps arguments reorder WxShare's: a leading 0, then title, 9, b1 and 2, then
        // the url and a trailing empty string.
        Assert.Equal(new object[] { 0, "title", "9", "b1", "2", "url", "" }, AndroidJavaObject.Calls[2].Args);
        Assert.Equal("2", afterGet);
        Assert.Equal("dev-7", AppConst.DeviceID);

        Application.platform = RuntimePlatform.LinuxPlayer;
        SDKManager off = new GameObject("SDK2").AddComponent<SDKManager>();
        // Away from Android the call fails with an exception whose message mentions JNI.
        Assert.Contains("JNI", Assert.ThrowsAny<Exception>(() => off.WxLogin()).Message);
    }

    // ---- signing ----

    [Fact]
    public void SignsAreUpperCaseMd5OfTheDocumentedStrings()
    {
        OrderManager order = new GameObject("Order").AddComponent<OrderManager>();

        // The well-known MD5 of 123456, in upper case.
        Assert.Equal("E10ADC3949BA59ABBE56E057F20F883E", order.GetMD5WithString("123456"));
        // The arguments are not in the signed string's order: the first is p, the second u, the
        // third g, the fourth r and the fifth t.
        Assert.Equal(Md5("g=s1&p=p1&r=ab12&u=77&t=tk"), order.GetSignString("p1", "77", "s1", "ab12", "tk"));
        // Here the arguments follow the string's order: d, p, r, u, t.
        Assert.Equal(Md5("d=QkFTRQ==&p=1&r=xy&u=77&t=tk"), order.GetAppSignString("QkFTRQ==", "1", "xy", "77", "tk"));
        Assert.Equal(Md5("uid=77&token=tk&index=3"), order.GetPhotoSignString(77, "tk", 3));
        // A nonce is exactly n letters or digits for n of 1, 6 and 32, and two 16-character draws
        // differ.
        foreach (int n in new[] { 1, 6, 32 }) Assert.Matches("^[A-Za-z0-9]{" + n + "}$", order.GetNonce_str(n));
        Assert.NotEqual(order.GetNonce_str(16), order.GetNonce_str(16));
    }

    // ---- ordering ----

    [Fact]
    public void OrderLogsInAtStartPostsTheSignedFormAndPrintsTheAnswer()
    {
        var logins = new List<string>();
        string posted = null;
        // posted keeps the order body; the answer JSON is what Onclick1 is expected to print.
        var (server, order) = LoggedInOrder(c => { posted = Body(c); return "{\"prepayid\":\"wx1\"}"; }, logins);
        using (server)
        {
            order.Onclick();
            EngineHost.Run(Net);
            // Cleared just before Onclick1 so only its own log line is compared; no frames run
            // after it.
            logs.Clear();
            order.Onclick1();
        }

        // The form is split on & and = and then percent-decoded, so the sign can be checked
        // against the plain field values.
        Dictionary<string, string> form = posted.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));
        // The login ran once, by itself, with fixed query values.
        Assert.Equal(new[] { "/login?loginType=3&deviceid=test&channel=2000&name=testuser" }, logins);
        Assert.Equal("1234", form["u"]);
        Assert.Matches("^[A-Za-z0-9]{6}$", form["r"]);
        // g and p are empty here but still appear in the signed string; r is the 6-character nonce
        // and t is the login token.
        Assert.Equal(Md5("g=&p=&r=" + form["r"] + "&u=1234&t=tok99"), form["s"]);
        Assert.Equal(new[] { "{\"prepayid\":\"wx1\"}" }, logs);
    }

    // ---- photo ----

    [Fact]
    public void PhotoLoadsIntoTheImageAndUploadsAsJpeg()
    {
        DatePhotoUtil photo = PhotoWithImage(out Image image);
        // Only the file name is passed, and it is found under PhotoImg. After the frames, the
        // sprite has the PNG's 3×2 size and Lua got OnChangePhotoImg.
        photo.onImagePath("face.png");
        EngineHost.Run(Net);
        Assert.Equal(3, image.sprite.texture.width);
        Assert.Equal(2, image.sprite.texture.height);
        Assert.Equal("photo", Got());

        string body = null, type = null;
        using (var server = new Server(c =>
        {
            type = c.Request.ContentType;
            body = Body(c);
            Reply(c, 200, "{\"status\":0,\"index\":2,\"url\":\"http://img/a.jpg\"}");
        }))
        {
            // The arguments are URL, uid, index and sig; a reply with status 0 leads to
            // UploadFinishPNG with the reply's index and url.
            photo.setUpLoadPng("http://" + server.Host + "/up", 7, 2, "SIG");
            EngineHost.Run(Net);
        }

        Assert.Equal("done=2 http://img/a.jpg", Got());
        Assert.StartsWith("multipart/form-data", type);
        Assert.Equal(new[] { "7", "2", "SIG" }, new[] { Field(body, "uid"), Field(body, "index"), Field(body, "sig") });
        Assert.Contains("filename=\"face.png\"", body);
        Texture2D sent = new Texture2D(1, 1);
        // The avatarPicture part starts with the JPEG start marker FF D8 and decodes to width 3,
        // so the PNG is sent re-encoded as JPEG.
        byte[] jpeg = Encoding.Latin1.GetBytes(Field(body, "avatarPicture"));
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2));
        Assert.True(sent.LoadImage(jpeg));
        Assert.Equal(3, sent.width);
    }

    // ---- downloads ----

    [Fact]
    public void DownloadsRunInParallelResumeAPartialFileAndMoveIntoPlace()
    {
        // Seed 5 makes the three 40000-byte files the same on every run.
        var rnd = new System.Random(5);
        string[] names = { "a.bytes", "b.bytes", "c.bytes" };
        var files = names.ToDictionary(n => n, n => { var b = new byte[40000]; rnd.NextBytes(b); return b; });
        var ranges = new ConcurrentDictionary<string, string>();
        var inFlight = new ConcurrentBag<int>();
        int gets = 0;
        using var server = new Server(c =>
        {
            string name = c.Request.Url.AbsolutePath.Substring(1);
            byte[] data = files[name];
            // A HEAD gets the full length and no body.
            if (c.Request.HttpMethod == "HEAD") { Reply(c, 200, data); return; }
            string range = c.Request.Headers["Range"];
            ranges[name] = range;
            Interlocked.Increment(ref gets);
            // Each GET waits up to 3 s for all three to arrive. Downloads running one after
            // another would record counts below 3.
            SpinWait.SpinUntil(() => Volatile.Read(ref gets) >= 3, 3000);
            inFlight.Add(Volatile.Read(ref gets));
            // For bytes=10000- this parses 10000 and sends a 206 with Content-Range bytes
            // 10000-39999/40000 and the last 30000 bytes.
            int from = int.Parse(range.Substring(6).TrimEnd('-'));
            c.Response.AddHeader("Content-Range", "bytes " + from + "-" + (data.Length - 1) + "/" + data.Length);
            Reply(c, 206, data.Skip(from).ToArray());
        });
        Directory.CreateDirectory(Util.DownloadTempPath);
        // A leftover of c's first 10000 bytes makes its GET resume from there, while a and b start
        // at 0.
        File.WriteAllBytes(Util.DownloadTempPath + "c.bytes", files["c.bytes"].Take(10000).ToArray());

        HttpDownLoadManager.Start(names.Select(n => new DownLoadFileInfo
        {
            Url = "http://" + server.Host + "/" + n, TempFile = Util.DownloadTempPath + n, SaveFile = Util.DataPath + n,
        }).ToList());
        // The downloads progress with no frames run. Complete then puts each file at its SaveFile
        // path and the temp folder is gone, as the checks below show.
        Assert.True(SpinWait.SpinUntil(() => HttpDownLoadManager.CompletedTasks == 3, 10000));
        HttpDownLoadManager.Complete();

        foreach (string n in names) Assert.Equal(files[n], File.ReadAllBytes(Util.DataPath + n));
        Assert.Equal("bytes=0-", ranges["a.bytes"]);
        Assert.Equal("bytes=10000-", ranges["c.bytes"]);
        Assert.All(inFlight, n => Assert.Equal(3, n));
        Assert.False(Directory.Exists(Util.DownloadTempPath));
        Assert.False(HttpDownLoadManager.DownLoadError);
    }

    // ---- Wi-Fi strength ----

    [Fact]
    public void WifiStrengthIsReadOnlyOnALocalAreaConnection()
    {
        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.Returns["getObtainWifiInfo"] = 4;
        new GameObject("SDK").AddComponent<SDKManager>();
        SignalIntensity signal = new GameObject("Signal").AddComponent<SignalIntensity>();

        // The first frame reads strength 4 from getObtainWifiInfo and marks the connection as
        // Wi-Fi.
        EngineHost.Step();
        Assert.Equal(4, signal.m_intensityNumber);
        Assert.True(signal.is_wifi);

        // The new value 1 is never read: on carrier data and with no network, the strength stays
        // 4, is_wifi turns false and getObtainWifiInfo was called only once.
        AndroidJavaObject.Returns["getObtainWifiInfo"] = 1;
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        EngineHost.Step();
        Application.internetReachability = NetworkReachability.NotReachable;
        EngineHost.Step();

        Assert.Equal(4, signal.m_intensityNumber);
        Assert.False(signal.is_wifi);
        Assert.Single(AndroidJavaObject.Calls, c => c.Method == "getObtainWifiInfo");
    }

    // ---- faults ----

    [Fact]
    public void FailedNamesStatusesAndServerErrorsReachNoSuccessCallback()
    {
        DatePhotoUtil photo = PhotoWithImage(out Image image);
        // A name containing _Fail gives no sprite and no Lua call. The normal name afterwards
        // still loads, so the failure does not block later loads.
        photo.onImagePath("face_Fail.png");
        EngineHost.Run(Net);
        Assert.Null(image.sprite);
        Assert.Equal("", Got());
        photo.onImagePath("face.png");
        EngineHost.Run(Net);
        Assert.Equal("photo", Got());

        int status = 200;
        // The handler reads status on each request: at 200 the body says status 3, and at 500 it
        // says status 0.
        using (var server = new Server(c => Reply(c, status, "{\"status\":" + (status == 200 ? 3 : 0) + ",\"index\":1,\"url\":\"u\"}")))
        {
            photo.setUpLoadPng("http://" + server.Host + "/up", 7, 1, "SIG");
            EngineHost.Run(Net);
            // Body status 3 is not treated as success, so Lua gets UploadPNG and records retry.
            Assert.Equal("retry", Got());
            status = 500;
            photo.setUpLoadPng("http://" + server.Host + "/up", 7, 1, "SIG");
            EngineHost.Run(Net);
            // A 500 also leads to retry even though its body says status 0, and the log has a line
            // starting with the code.
            Assert.Equal("retry", Got());
            Assert.Contains(logs, l => l.StartsWith("500"));
        }

        var (orderServer, order) = LoggedInOrder(c => null, new List<string>());
        using (orderServer)
        {
            order.Onclick();
            EngineHost.Run(Net);
            logs.Clear();
            order.Onclick1();
        }
        // When the order server answers 500 with an empty body, Onclick1 logs Null.
        Assert.Equal(new[] { "Null" }, logs);
    }

    [Fact]
    public void DownloadFetchesAStaleLongerLeftoverWholeAndReportsAnUnknownLength()
    {
        // Apart from /unknown, the server ignores Range and always sends this 12-byte body with a
        // 200.
        byte[] data = Encoding.ASCII.GetBytes("the new file");
        using var server = new Server(c =>
        {
            if (c.Request.Url.AbsolutePath != "/unknown") { Reply(c, 200, data); return; }
            // A chunked reply carries no Content-Length, so the HEAD gives no size.
            c.Response.SendChunked = true;
            if (c.Request.HttpMethod != "HEAD") c.Response.OutputStream.Write(data, 0, data.Length);
            c.Response.Close();
        });
        Directory.CreateDirectory(Util.DownloadTempPath);
        string stale = Util.DownloadTempPath + "stale.bytes";
        // The 100-byte leftover is longer than the 12-byte remote file, so the file is fetched
        // whole and none of the leftover remains.
        File.WriteAllBytes(stale, new byte[100]);
        var loader = new HttpDownLoad();
        int done = 0;

        loader.DownLoad("http://" + server.Host + "/stale", stale, () => done++);
        Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref done) == 1, 5000));
        Assert.Equal(data, File.ReadAllBytes(stale));
        Assert.False(HttpDownLoadManager.DownLoadError);

        loader.DownLoad("http://" + server.Host + "/unknown", Util.DownloadTempPath + "unknown.bytes", () => done++);
        // An unknown length sets DownLoadError, and the done callback is not called, so done stays
        // at 1.
        Assert.True(SpinWait.SpinUntil(() => HttpDownLoadManager.DownLoadError, 5000));
        Assert.Equal(1, done);
    }

    [Fact]
    public void FailedDownloadShowsTheWarningOnceThenQuitsOrResetsTheApp()
    {
        using var server = new Server(c => Reply(c, 404, ""));
        var task = new List<DownLoadFileInfo> { new DownLoadFileInfo { Url = "http://" + server.Host + "/gone", TempFile = Util.DownloadTempPath + "gone", SaveFile = Util.DataPath + "gone" } };

        // Runs one failed download for a channel. A Canvas GameObject is made first, the error is
        // awaited, and then two Updates and a second of frames let the warning box appear.
        WarnBoxPanel Fail(int channel)
        {
            Util.SetChannelID(channel);
            new GameObject("Canvas");
            HttpDownLoadManager.Start(task);
            Assert.True(SpinWait.SpinUntil(() => HttpDownLoadManager.DownLoadError, 5000));
            HttpDownLoadManager.Update();
            HttpDownLoadManager.Update();
            EngineHost.Run(1);
            return WarnBoxPanel.Instance;
        }

        WarnBoxPanel box = Fail(2000);
        // By the time the box is read, the error flag is false again and no task counts as
        // completed.
        Assert.StartsWith("下载更新文件失败", box.warn_msg.text);
        Assert.Equal(0, HttpDownLoadManager.CompletedTasks);
        Assert.False(HttpDownLoadManager.DownLoadError);
        box.Confirm_btn.GetComponent<Button>().onClick.Invoke();
        // On channel 2000, confirming the box asks the app to quit.
        Assert.True(EngineHost.QuitRequested);

        // The engine is reset before the second run; the QuitRequested check below expects false
        // again.
        EngineHost.Reset();
        Application.platform = RuntimePlatform.Android;
        new GameObject("SDK").AddComponent<SDKManager>();
        // On Android with channel 1500, closing the box makes the ResetApplication call and does
        // not quit.
        box = Fail(1500);
        box.OnCloseClick();
        Assert.False(EngineHost.QuitRequested);
        Assert.Contains(AndroidJavaObject.Calls, c => c.Method == "ResetApplication");
    }
}
