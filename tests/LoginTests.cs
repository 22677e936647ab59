/*
 * LoginScene builds the login panel tree and wires GameStartUp's fields, one of them private and
 * set by reflection. Each test drives the panel through its public methods, button clicks and
 * EngineHost frames. It then checks the tags the Lua Game table recorded, PlayerPrefs, and the
 * state of the objects. StartLua gives each test a new Lua state with empty prefs. Dispose puts
 * the platform, Apple auth, prefs and host back before failing on any engine exceptions.
 */
using System;
using System.Reflection;
using System.Text;
using AppleAuth;
using AppleAuth.IOS.NativeMessages;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The login screen, the loading bars, emergency stop, changing maps through the Loading
// scene, Sign in with Apple and the Lua animation event, on the login scene's objects.
public class LoginTests : IDisposable
{
    /// <summary>
    /// Game.calls gets one tag per login entry reached, and Calls returns them joined by commas.
    /// Counter resets Game.n to 0 and returns a closure that adds one each time it runs, so Count
    /// shows how often a callback handed to C# ran. The asserts compare Count with long values.
    /// </summary>
    const string Main = @"
Game = { calls = {} }
function Main() end
local function rec(s) table.insert(Game.calls, s) end
function Game.OnInitOK_WX() rec('wx') end
function Game.OnInitOK_Guest() rec('guest') end
function Game.ReconnectionLogin() rec('reconnect') end
function Game.SignWithApple(id, token) rec('apple:' .. id .. ':' .. token) end
function Game.Calls() return table.concat(Game.calls, ',') end
function Game.Counter() Game.n = 0 return function() Game.n = Game.n + 1 end end
function Game.Count() return Game.n end
";

    public void Dispose()
    {
        // Exceptions are copied before the cleanup, so a failing assert still leaves the platform,
        // Apple auth, prefs and host reset for the next test.
        Exception[] thrown = EngineHost.Exceptions.ToArray();
        AppleAuthManager.ResetStandIn();
        Application.platform = RuntimePlatform.LinuxPlayer;
        PlayerPrefs.DeleteAll();
        EngineHost.Reset();
        Assert.Empty(thrown);
    }

    static void StartLua()
    {
        LuaTestHost.Start(Main);
        // Prefs are cleared after Lua starts, so each test begins with no stored version, server
        // type, uid or Apple id.
        PlayerPrefs.DeleteAll();
    }

    static string LuaCalls() { return (string)Util.CallMethod("Game", "Calls")[0]; }

    static GameObject Child(GameObject parent, string name, params Type[] parts)
    {
        GameObject go = new GameObject(name, parts);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static void Click(GameObject button)
    {
        // A new PointerEventData carries the left button, the one Button.OnPointerClick reacts to.
        button.GetComponent<Button>().OnPointerClick(new PointerEventData(null));
    }

    // Canvas/LoadingPanel (GameStartUp) with LoginObj/{WXLogin,GuestBtn/SignApple}, SliderObj with a
    // 500 wide bar and an 80 wide mascot at y 30, the message box and the version label.
    static GameStartUp LoginScene()
    {
        // The message box and SliderObj start inactive, the bar starts empty and the mascot starts
        // at (-300, 30); the reset test expects those values back.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        GameObject panel = Child(canvas, "LoadingPanel", typeof(RectTransform));
        GameObject login = Child(panel, "LoginObj", typeof(RectTransform));
        GameObject guest = Child(login, "GuestBtn", typeof(RectTransform), typeof(Button));
        Child(guest, "SignApple", typeof(RectTransform), typeof(Button));
        GameObject slider = Child(panel, "SliderObj", typeof(RectTransform));
        slider.SetActive(false);
        GameObject bar = Child(slider, "LoadingSlider", typeof(RectTransform), typeof(Image));
        bar.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 20);
        bar.GetComponent<Image>().fillAmount = 0f;
        GameObject cow = Child(slider, "LoadingCow", typeof(RectTransform));
        cow.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 80);
        cow.transform.localPosition = new Vector3(-300, 30, 0);
        GameObject msgBox = Child(panel, "HnitBox", typeof(RectTransform));
        msgBox.SetActive(false);
        GameObject version = Child(panel, "SetVersion", typeof(RectTransform), typeof(Image));
        Child(version, "Text", typeof(RectTransform), typeof(Text));

        GameStartUp s = panel.AddComponent<GameStartUp>();
        s.LoginObj = login;
        s.WXLogin = Child(login, "WXLogin", typeof(RectTransform), typeof(Button)).GetComponent<Button>();
        s.GuestBtn = guest.GetComponent<Button>();
        s.NickNameInput = Child(login, "NickName", typeof(RectTransform), typeof(InputField)).GetComponent<InputField>();
        s.SliderObj = slider;
        s.LoadingSlider = bar.GetComponent<Image>();
        s.LoadingCow = cow;
        s.Hint = Child(slider, "Hint", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        s.HnitMsg = Child(msgBox, "HnitMsg", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        s.warnMsgText = Child(panel, "WarnMsg", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        // setVersion is private, so it is set by reflection; VersionLabel reads its Text child.
        typeof(GameStartUp).GetField("setVersion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(s, version.GetComponent<Image>());
        return s;
    }

    static string VersionLabel(GameStartUp s) { return s.transform.Find("SetVersion/Text").GetComponent<Text>().text; }

    // ---- login screen ----

    [Fact]
    public void WeChatButtonLogsInAndConnectingTextLeadsToReconnect()
    {
        StartLua();
        GameStartUp s = LoginScene();
        EngineHost.Step();
        // With no stored version, the label shows Application.version.
        Assert.Equal(Application.version, VersionLabel(s));

        Click(s.WXLogin.gameObject);
        // 5 is a default that no written value here would give, so reading 0 proves the key was
        // written.
        Assert.Equal(0, PlayerPrefs.GetInt("Farm_IsWx", 5));
        Assert.Equal("wx", LuaCalls());
        Assert.False(s.LoginObj.activeSelf);

        var seen = new StringBuilder();
        // The asserted base text is 10 characters long, so the lengths 10, 11 and 12 show it
        // growing by one and then two characters over the 90 frames. Each length is followed by a
        // space, so " 11 " cannot match inside another number.
        for (int i = 0; i < 90; i++) { EngineHost.Step(); seen.Append(s.warnMsgText.text.Length).Append(' '); }
        Assert.Contains("与服务器建立连接中.", s.warnMsgText.text);
        foreach (int n in new[] { 10, 11, 12 }) Assert.Contains(" " + n + " ", seen.ToString());
        Assert.Equal("wx", LuaCalls());
        // The reconnect is logged only after those frames, within one more second, and only once.
        EngineHost.Run(1f);
        Assert.Equal("wx,reconnect", LuaCalls());
    }

    [Fact]
    public void LoginFollowsSwitchGuestUidAndStoredChoice()
    {
        StartLua();
        // A stored version replaces Application.version in the label.
        PlayerPrefs.SetString("renvonor_Farm_Vec", "2.3.1");
        GameStartUp s = LoginScene();
        EngineHost.Step();
        Assert.Equal("2.3.1", VersionLabel(s));

        // With server type "1" and a stored uid, the login buttons show the guest button only, and
        // nothing reaches Lua.
        PlayerPrefs.SetString("farmsyvertypearr", "1");
        PlayerPrefs.SetInt("sy_farm_p01_uid", 9);
        s.StartLogin();
        Assert.True(s.LoginObj.activeSelf);
        Assert.False(s.WXLogin.gameObject.activeSelf);
        Assert.True(s.GuestBtn.gameObject.activeSelf);
        Assert.Equal("", LuaCalls());

        // With type "0" and no uid, only the WeChat button shows.
        PlayerPrefs.SetString("farmsyvertypearr", "0");
        PlayerPrefs.DeleteKey("sy_farm_p01_uid");
        s.StartLogin();
        Assert.True(s.WXLogin.gameObject.activeSelf);
        Assert.False(s.GuestBtn.gameObject.activeSelf);

        // With type "0" and a uid, StartLogin logs in through WeChat at once and hides the login
        // buttons.
        PlayerPrefs.SetInt("sy_farm_p01_uid", 9);
        s.StartLogin();
        Assert.False(s.LoginObj.activeSelf);
        Assert.Equal("wx", LuaCalls());

        // With type "1", the two ImmediateLogin calls add guest and then wx to the log; the first
        // leaves the login buttons shown while Farm_IsWx is 1.
        PlayerPrefs.SetString("farmsyvertypearr", "1");
        PlayerPrefs.SetInt("Farm_IsWx", 1);
        s.ImmediateLogin();
        Assert.True(s.LoginObj.activeSelf);
        PlayerPrefs.DeleteKey("Farm_IsWx");
        s.ImmediateLogin();
        Assert.Equal("wx,guest,wx", LuaCalls());
    }

    // ---- loading bar ----

    [Fact]
    public void StartLoadingFillsBarMovesMascotAndResetsAtOne()
    {
        StartLua();
        GameStartUp s = LoginScene();
        EngineHost.Step();
        // The asserted mascot x values fit fill × 505 − 252.5, kept within ±212.5, which is 252.5
        // less half the 80 wide mascot. A nearly empty bar gives −212.5, 0.3 gives −101, and 0.93
        // or more gives 212.5.
        s.StartLoading("loading");
        s.TargetValue = 0.3f;
        EngineHost.Step();
        Assert.True(s.SliderObj.activeSelf);
        Assert.Equal("loading", s.Hint.text);
        Assert.Equal(-212.5f, s.LoadingCow.transform.localPosition.x, 3);
        Assert.Equal(30f, s.LoadingCow.transform.localPosition.y);

        // After 8 s the fill equals the 0.3 target exactly, without going past it.
        EngineHost.Run(8f);
        Assert.Equal(0.3f, s.LoadingSlider.fillAmount);
        Assert.Equal(-101f, s.LoadingCow.transform.localPosition.x, 3);

        s.TargetValue = 1f;
        while (s.LoadingSlider.fillAmount < 0.93f) EngineHost.Step();
        Assert.Equal(212.5f, s.LoadingCow.transform.localPosition.x, 3);
        EngineHost.Run(2f);
        Assert.False(s.SliderObj.activeSelf);
        Assert.False(s.IsLoading);
        Assert.Equal(0f, s.LoadingSlider.fillAmount);
        Assert.Equal("", s.Hint.text);
    }

    [Fact]
    public void ShowLoadingPanelFillsTowardsValueAndZeroResets()
    {
        StartLua();
        GameStartUp s = LoginScene();
        EngineHost.Step();
        // ShowLoadingPanel shows the bar with its own connecting hint and fills towards 0.6. That
        // puts the mascot at 0.6 × 505 − 252.5 = 50.5, written below as 0.1 × 505.
        s.ShowLoadingPanel(0.6f);
        EngineHost.Run(1f);
        Assert.True(s.SliderObj.activeSelf);
        Assert.Equal("服务器连接中...", s.Hint.text);
        Assert.InRange(s.LoadingSlider.fillAmount, 0.59f, 0.6f);
        Assert.Equal(0.1f * 505, s.LoadingCow.transform.localPosition.x, 1);

        // Zero hides and empties the bar at once and puts the mascot back at its starting
        // position.
        s.ShowLoadingPanel(0f);
        Assert.False(s.SliderObj.activeSelf);
        Assert.Equal(0f, s.LoadingSlider.fillAmount);
        Assert.Equal("", s.Hint.text);
        Assert.Equal(new Vector3(-300, 30, 0), s.LoadingCow.transform.localPosition);
    }

    // ---- emergency stop ----

    [Fact]
    public void ExigenStopOneShowsMessageAndQuits()
    {
        StartLua();
        GameStartUp s = LoginScene();
        EngineHost.Step();
        Assert.Equal(1024f, s.CheckMemory());
        // With the network unreachable and the bar shown, ExigenStop(1) should show the message
        // box, hide the bar and request quit.
        Application.internetReachability = NetworkReachability.NotReachable;
        s.ShowLoadingPanel(0.5f);

        s.ExigenStop(1);
        Assert.True(s.HnitMsg.transform.parent.gameObject.activeSelf);
        Assert.Equal("与服务器连接中断，请重启游戏", s.HnitMsg.text);
        Assert.False(s.SliderObj.activeSelf);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void ExigenStopTwoAsksOpensUrlAndQuitsOnlyWithUrl()
    {
        StartLua();
        GameStartUp s = LoginScene();
        EngineHost.Step();
        // Code 2 without a URL and code 3 with a URL both open no box and do not quit.
        s.ExigenStop(2);
        s.ExigenStop(3, "http://127.0.0.1/store");
        Assert.Null(GameObject.Find("WarnBoxPanel"));
        Assert.False(EngineHost.QuitRequested);

        s.ExigenStop(2, "http://127.0.0.1/store");
        WarnBoxPanel box = WarnBoxPanel.Instance;
        Assert.Equal("更新提示", box.title_name.text);
        Assert.False(EngineHost.QuitRequested);
        EngineHost.Run(0.7f);
        Click(box.Confirm_btn);
        Assert.Equal(new[] { "http://127.0.0.1/store" }, EngineHost.OpenedURLs);
        Assert.True(EngineHost.QuitRequested);

        // A new Lua state and scene test the close button, which opens no URL but still quits.
        StartLua();
        s = LoginScene();
        EngineHost.Step();
        s.ExigenStop(2, "http://127.0.0.1/store");
        EngineHost.Run(0.7f);
        Click(WarnBoxPanel.Instance.transform.Find("show_view/close_btn").gameObject);
        Assert.Empty(EngineHost.OpenedURLs);
        Assert.True(EngineHost.QuitRequested);
    }

    // ---- changing maps ----

    [Fact]
    public void MapChangeGoesThroughLoadingAndCallsLuaOnceArrived()
    {
        StartLua();
        LoadingGlobal global = GameObject.Find("GameXyFarmManager").AddComponent<LoadingGlobal>();
        // Builds a LoadingPanel with a 500 wide bar and a 100 wide mascot, and returns the bar so
        // the test can watch its fill.
        Func<Image> panelBar = () =>
        {
            GameObject panel = new GameObject("LoadingPanel", typeof(RectTransform));
            Image slider = Child(panel, "LoadingSlider", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            slider.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 20);
            GameObject cow = Child(panel, "LoadingCow", typeof(RectTransform));
            cow.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            LoadingPanel lp = panel.AddComponent<LoadingPanel>();
            lp.loadingSlider = slider;
            lp.loadingCow = cow;
            return slider;
        };
        Image bar = null;
        // Each load of the Loading scene gets a new panel through this hook, and the test keeps
        // its bar.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Loading") bar = panelBar(); };
        // Outside the Loading scene a panel loads nothing and its bar stays empty.
        Image idle = panelBar();
        EngineHost.Run(0.2f);
        Assert.Equal(0f, idle.fillAmount);
        Assert.Empty(EngineHost.Exceptions);
        LuaFunction arrived = (LuaFunction)Util.CallMethod("Game", "Counter")[0];

        // The farm id given here is later read back as farm_fid. One frame after loadScene, the
        // Loading scene is active.
        global.loadMapsScene("Farm2", 12);
        global.loadScene("Farm2", arrived);
        EngineHost.Step();
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        // After 2 s the bar is partly filled and the callback has not run; after 8 s more, Farm2
        // is active and the callback has run once.
        EngineHost.Run(2f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.InRange(bar.fillAmount, 0.2f, 0.99f);
        Assert.Equal(0L, Util.CallMethod("Game", "Count")[0]);

        EngineHost.Run(8f);
        Assert.Equal("Farm2", SceneManager.GetActiveScene().name);
        Assert.Equal(12, global.farm_fid);
        Assert.Equal(1L, Util.CallMethod("Game", "Count")[0]);
        // Calling the callback again afterwards is expected to raise LuaException.
        Assert.Throws<LuaException>(() => arrived.Call());
    }

    // ---- Sign in with Apple ----

    static GameObject AppleScene(GameStartUp s)
    {
        // SignWithApple goes on the Canvas, the panel's parent, and the button it controls is
        // LoginObj/GuestBtn/SignApple.
        s.transform.parent.gameObject.AddComponent<SignWithApple>();
        return s.transform.Find("LoginObj/GuestBtn/SignApple").gameObject;
    }

    // The login screen with Sign in with Apple made supported by the test and the button shown.
    static GameStartUp SupportedAppleLogin()
    {
        StartLua();
        // Support is switched on before SignWithApple is added and its first frame runs;
        // StartLogin then shows the login buttons.
        AppleAuthManager.IsCurrentPlatformSupported = true;
        PlayerPrefs.SetString("farmsyvertypearr", "1");
        GameStartUp s = LoginScene();
        AppleScene(s);
        EngineHost.Step();
        s.StartLogin();
        return s;
    }

    [Fact]
    public void UnsupportedPlatformHidesAppleButtonAndRemovesComponent()
    {
        StartLua();
        GameObject apple = AppleScene(LoginScene());
        EngineHost.Step();
        // On an unsupported platform the button is hidden, the component is gone, and no
        // AppleAuthManager is created.
        Assert.False(apple.activeSelf);
        Assert.Null(GameObject.Find("Canvas").GetComponent<SignWithApple>());
        Assert.Null(AppleAuthManager.Last);
    }

    [Fact]
    public void AppleLoginErrorFallsBackThenCredentialReachesLuaAndRevocationForgets()
    {
        GameStartUp s = SupportedAppleLogin();
        GameObject apple = s.transform.Find("LoginObj/GuestBtn/SignApple").gameObject;
        AppleAuthManager native = AppleAuthManager.Last;

        // A click starts LoginWithAppleId and disables the button while the request is pending.
        Click(apple);
        Assert.Equal("LoginWithAppleId", native.Pending);
        Assert.False(apple.GetComponent<Button>().enabled);
        s.LoginObj.SetActive(false);
        // An error brings the login buttons back and enables the Apple button again.
        native.SendError(new AppleError());
        EngineHost.Step();
        Assert.True(s.LoginObj.activeSelf);
        Assert.True(apple.GetComponent<Button>().enabled);

        Click(apple);
        // Lua receives the user id and the identity token bytes read as ASCII text. The user id is
        // also stored as AppleUserId, and the button hides.
        native.SendCredential(new AppleIDCredential
        {
            User = "apple-7", IdentityToken = Encoding.ASCII.GetBytes("eyJ.tok"),
            AuthorizationCode = new byte[] { 1 }, FullName = new PersonName { GivenName = "Li", FamilyName = "Wei" },
        });
        EngineHost.Step();
        Assert.Equal("apple:apple-7:eyJ.tok", LuaCalls());
        Assert.Equal("apple-7", PlayerPrefs.GetString("AppleUserId"));
        Assert.False(apple.activeSelf);

        // Revocation deletes AppleUserId and shows the button again.
        native.SendCredentialsRevoked("revoked");
        EngineHost.Step();
        Assert.False(PlayerPrefs.HasKey("AppleUserId"));
        Assert.True(apple.activeSelf);
    }

    [Fact]
    public void AppleCredentialWithoutCodeOrPasswordCredentialDoesNotReachLua()
    {
        GameStartUp s = SupportedAppleLogin();
        GameObject apple = s.transform.Find("LoginObj/GuestBtn/SignApple").gameObject;

        Click(apple);
        // A credential without an authorization code leaves the button shown and enabled and
        // reaches no Lua.
        AppleAuthManager.Last.SendCredential(new AppleIDCredential { User = "u1", IdentityToken = new byte[] { 65 } });
        EngineHost.Step();
        Assert.True(apple.activeSelf);
        Assert.True(apple.GetComponent<Button>().enabled);

        Click(apple);
        // A password credential stores its user but does not log in through Lua.
        AppleAuthManager.Last.SendCredential(new PasswordCredential { User = "u2", Password = "p" });
        EngineHost.Step();
        Assert.True(apple.GetComponent<Button>().enabled);
        Assert.Equal("u2", PlayerPrefs.GetString("AppleUserId"));
        Assert.Equal("", LuaCalls());
    }

    // ---- animation event ----

    [Fact]
    public void AnimEventCallsLuaOnceAtRatioOfClip()
    {
        StartLua();
        GameObject cow = new GameObject("Cow");
        Animator anim = cow.AddComponent<Animator>();
        anim.runtimeAnimatorController = new RuntimeAnimatorController
        {
            animationClips = new[] { new AnimationClip { name = "eat", length = 2f, isLooping = true } },
        };
        AnimationClip clip = anim.runtimeAnimatorController.animationClips[0];
        AnimationAssist assist = cow.AddComponent<AnimationAssist>();
        EngineHost.Run(0.5f);

        // A ratio of 0.5 on the 2 s clip places the event at 1.0 s; the count is still 0 after 0.9
        // s and is 1 after 1.1 s.
        assist.CreatAnimEvent(0.5f, (LuaFunction)Util.CallMethod("Game", "Counter")[0], 0, 0);
        EngineHost.Run(0.9f);
        Assert.Equal(0L, Util.CallMethod("Game", "Count")[0]);
        EngineHost.Run(0.2f);
        Assert.Equal(1L, Util.CallMethod("Game", "Count")[0]);
        EngineHost.Run(4f); // the loops after it call nothing
        Assert.Equal(1L, Util.CallMethod("Game", "Count")[0]);
        Assert.Empty(EngineHost.Exceptions);

        // A second event on the shared clip replaces the first.
        assist.CreatAnimEvent(0.25f, (LuaFunction)Util.CallMethod("Game", "Counter")[0], 0, 0);
        // The remaining event sits at 0.5 s, the 0.25 ratio of 2 s, so only the second event is
        // left on the clip.
        Assert.Equal(0.5f, Assert.Single(clip.events).time);
    }
}
