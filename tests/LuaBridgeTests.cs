/*
 * Tests that a Lua state started from the Main script and C# can call each other through the
 * bridge. C# calls Lua globals by module and function name, and Lua hands back values, closures
 * and errors. Lua in turn uses the game's XML, ad, pay-source and manager types. Each test starts
 * a fresh state through Start, which appends its own Lua to Main, then checks what Util.CallMethod
 * returns and what was logged through Application.logMessageReceived. Dispose unhooks the log
 * handler, sets the platform back to LinuxPlayer and resets the engine host, so one test's Android
 * setting or objects don't reach the next.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using Xunit;

// C# calls Lua through Util.CallMethod, Lua functions held by C# as LuaFunction, the XML
// wraps and XMLLoad from Lua, and the ad manager, pay source and manager wraps.
public class LuaBridgeTests : IDisposable
{
    /// <summary>
    /// Main() only sets Game.started, so OnInitOK_WX returning true proves Main ran during
    /// start-up. Echo returns five values from three arguments. Keep resets Game.count to 0 and
    /// returns a closure that counts its calls and stores the last code it got, and Seen reads both
    /// back.
    /// </summary>
    const string Main = @"
Game = {}
PlayerModel = {}
function Main() Game.started = true end
function Game.OnInitOK_WX() return 'ok', Game.started end
function Game.Echo(n, s, go) return n + 1, s .. '!', go, tostring(go), n / 2 end
function Game.Fail() error('bad state') end
function Game.Keep() Game.count = 0 return function(code) Game.count = Game.count + 1 Game.code = code end end
function Game.Seen() return Game.count, Game.code end
function PlayerModel.GetADMintegralMsg(kind, state) PlayerModel.msg = kind .. ':' .. state end
";

    /// <summary>
    /// Filled by OnLog with every message logged during the test; the missing-function and
    /// missing-Main.lua tests search it for the name that failed.
    /// </summary>
    readonly List<string> logs = new List<string>();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test subscribes once and starts with an
    /// empty log list.
    /// </summary>
    public LuaBridgeTests()
    {
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Application.platform = RuntimePlatform.LinuxPlayer;
        EngineHost.Reset();
    }

    void OnLog(string message, string stack, LogType type)
    {
        logs.Add(message);
    }

    /// <summary>
    /// The extra Lua goes into the same Main.lua chunk, so test-specific functions are defined
    /// alongside Game and PlayerModel; LuaTestHost throws if the script fails.
    /// </summary>
    static LuaManager Start(string more = "")
    {
        return LuaTestHost.Start(Main + more);
    }

    // ---- C# calls Lua ----

    [Fact]
    public void CallMethodReachesLuaWithArgumentsAndReturnsResults()
    {
        Start();
        GameObject go = new GameObject("Crop");

        object[] init = Util.CallMethod("Game", "OnInitOK_WX");
        // Worked example: 41 gives n + 1 = 42, which comes back as the long 42L, while n / 2 is
        // float division and comes back as the double 20.5; the GameObject comes back as the same
        // reference, and tostring(go) gives its ToString.
        object[] echo = Util.CallMethod("Game", "Echo", 41, "hi", go);

        Assert.Equal(new object[] { "ok", true }, init);
        Assert.Equal(42L, echo[0]);
        Assert.Equal("hi!", echo[1]);
        Assert.Same(go, echo[2]);
        Assert.Equal(go.ToString(), echo[3]);
        Assert.Equal(20.5, echo[4]);
    }

    [Fact]
    public void MissingLuaFunctionGivesNullAndLogs()
    {
        Start();

        // Neither an unknown function in a known module nor an unknown module throws; both return
        // null and log "Module.Function", and the second call also passes null as the whole
        // argument array.
        Assert.Null(Util.CallMethod("Game", "Nope"));
        Assert.Null(Util.CallMethod("NoModule", "Nope", null));
        Assert.Contains(logs, l => l.Contains("Game.Nope"));
        Assert.Contains(logs, l => l.Contains("NoModule.Nope"));
    }

    [Fact]
    public void LuaErrorReachesCSharpAsLuaException()
    {
        Start();

        // A Lua error() surfaces as LuaException carrying the Lua message, and the later
        // OnInitOK_WX call shows the state still works after the error.
        LuaException e = Assert.Throws<LuaException>(() => Util.CallMethod("Game", "Fail"));
        Assert.Contains("bad state", e.Message);
        Assert.Equal(new object[] { "ok", true }, Util.CallMethod("Game", "OnInitOK_WX"));
    }

    [Fact]
    public void WithoutMainLuaTheGameRunsAndLuaCallsGiveNull()
    {
        // Builds the host by hand instead of through LuaTestHost so that LuaFolder points at a
        // folder the test expects to hold no Main.lua.
        EngineHost.Reset();
        LuaManager.LuaFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "farm-no-lua");
        new GameObject("GameXyFarmManager");
        AppFacade.Instance.AddManager<LuaManager>(ManagerName.Lua);
        // The step runs start-up, which must log the missing Main.lua without putting an exception
        // in EngineHost.Exceptions, after which every Lua call returns null.
        EngineHost.Step();

        Assert.Empty(EngineHost.Exceptions);
        Assert.Contains(logs, l => l.Contains("Main.lua"));
        Assert.Null(Util.CallMethod("Game", "OnInitOK_WX"));
    }

    // ---- Lua calls back ----

    [Fact]
    public void LuaFunctionRunsWithArgumentsAndNotAfterDispose()
    {
        Start();
        // The SDK manager is added while the platform reads Android; Dispose restores LinuxPlayer.
        Application.platform = RuntimePlatform.Android;
        SDKManager sdk = AppFacade.Instance.AddManager<SDKManager>(ManagerName.SDK);
        LuaFunction callback = (LuaFunction)Util.CallMethod("Game", "Keep")[0];

        // The first AuthorizeToWx runs the stored closure once (count 1, code "code-1"), the
        // second leaves both unchanged, so the callback is used only once; calling it afterwards
        // throws LuaException because the LuaFunction has been disposed.
        sdk.WxLogin(callback);
        sdk.AuthorizeToWx("code-1");
        object[] once = Util.CallMethod("Game", "Seen");
        sdk.AuthorizeToWx("code-2");

        Assert.Equal(new object[] { 1L, "code-1" }, once);
        Assert.Equal(new object[] { 1L, "code-1" }, Util.CallMethod("Game", "Seen"));
        Assert.Throws<LuaException>(() => callback.Call("code-3"));
    }

    // ---- the XML wraps and XMLLoad from Lua ----

    const string XmlLua = @"
function Game.Buff(node, text)
  local doc = System.Xml.XmlDocument.New()
  doc:LoadXml(text)
  local root = doc:SelectSingleNode('datas')
  local buff = root.this['buff']
  return root.Name, buff:SelectSingleNode('buffName').InnerText, buff.FirstChild.InnerText,
    XMLLoad.GetbuffInfo(root, '2'), XMLLoad.GetbuffInfo(node, '1'), node.this['buff'].OuterXml
end
function Game.BuffWrongCount(node) return XMLLoad.GetbuffInfo(node) end
function Game.SetReadOnly(node) node.Name = 'x' end
";

    [Fact]
    public void LuaReadsTheGameXmlThroughTheWraps()
    {
        // Game.Buff (from XmlLua) builds its own XmlDocument from raw text through the wrapped
        // constructor, reaches children through the indexer as root.this['buff'], and runs
        // XMLLoad.GetbuffInfo on both that document and the node C# passes in.
        Start(XmlLua);
        ResourceManager res = AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource);
        // The same buff data is taken two ways, parsed by ResourceManager and as raw TextAsset
        // text, so each Lua result can be compared with the C# result on the parsed node.
        XmlNode node = res.LoadXmlStr("buff");
        string text = Resources.Load<TextAsset>("XML/buff").text;

        object[] r = Util.CallMethod("Game", "Buff", node, text);

        Assert.Equal("datas", r[0]);
        Assert.Equal(node["buff"]["buffName"].InnerText, r[1]);
        Assert.Equal("1", r[2]);
        Assert.Equal(XMLLoad.GetbuffInfo(node, "2"), r[3]);
        Assert.Equal(XMLLoad.GetbuffInfo(node, "1"), r[4]);
        Assert.Equal(node["buff"].OuterXml, r[5]);
    }

    [Fact]
    public void LuaReadsTheArraysOfXmlLoadByNumberFromZero()
    {
        // C# arrays are indexed from 0 in Lua, and reading a[a.Length] raises an error that pcall
        // turns into false, so each three-item list adds "3false" after its items.
        Start(@"
function Game.Lists(node)
  local t = {}
  for _, a in ipairs({ XMLLoad.GetAudioClip(node), XMLLoad.ReadCensorWordsStrings() }) do
    for i = 0, a.Length - 1 do t[#t + 1] = a[i] end
    t[#t + 1] = a.Length .. tostring(pcall(function() return a[a.Length] end))
  end
  return table.concat(t, ' ')
end");
        XmlNode music = AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource).LoadXmlStr("music");

        Assert.Equal("bg_farm click harvest 3false cheat scam spam 3false", Util.CallMethod("Game", "Lists", music)[0]);
    }

    [Fact]
    public void WrongArgumentCountAndReadOnlyPropertyRaiseLuaErrors()
    {
        Start(XmlLua);
        XmlNode node = AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource).LoadXmlStr("buff");

        // Calling GetbuffInfo with one argument and assigning XmlNode.Name, which has no setter,
        // both raise Lua errors whose messages name the method or the property.
        LuaException count = Assert.Throws<LuaException>(() => Util.CallMethod("Game", "BuffWrongCount", node));
        LuaException readOnly = Assert.Throws<LuaException>(() => Util.CallMethod("Game", "SetReadOnly", node));

        Assert.Contains("GetbuffInfo", count.Message);
        Assert.Contains("Name", readOnly.Message);
    }

    [Fact]
    public void XmlDocumentEventTakesALuaFunctionAndLetsItGo()
    {
        Start(@"
function Game.Events()
  local doc = System.Xml.XmlDocument.New()
  local n = 0
  local function f(sender, e) n = n + 1 end
  doc.NodeInserted = doc.NodeInserted + f
  doc:LoadXml('<a><b/></a>')
  local added = n
  doc.NodeInserted = doc.NodeInserted - f
  doc:LoadXml('<a><b/></a>')
  return added, n
end");

        // Adding f with + and loading '<a><b/></a>' calls it for the inserted nodes, so n is 2;
        // after removing f with - the second load leaves n at 2, giving { 2, 2 }.
        Assert.Equal(new object[] { 2L, 2L }, Util.CallMethod("Game", "Events"));
    }

    // ---- ad manager, pay source and managers ----

    [Fact]
    public void LuaDrivesTheAdManagerAndGetsItsErrors()
    {
        Start(@"
function Game.Ads()
  local m = MintegralADManager.Instance
  m:MinInitData()
  m:showAdType('85912')
  local ok, err = pcall(m.loadAdType, m, 'nope')
  return m == MintegralADManager.Instance, MintegralADManager.MTGSDKAppIDForAndroid, PlayerModel.msg, ok, err
end");
        // The ad manager component is added while the platform reads Android, and the Calls
        // assertion below expects its init call to be recorded during this test.
        Application.platform = RuntimePlatform.Android;
        Mintegral.ResetStandIn();
        MintegralADManager ads = new GameObject("Ads").AddComponent<MintegralADManager>();

        object[] r = Util.CallMethod("Game", "Ads");

        Assert.Equal(true, r[0]);
        Assert.Equal(MintegralADManager.MTGSDKAppIDForAndroid, r[1]);
        // Showing the ad reports back through PlayerModel.GetADMintegralMsg(kind, state), which
        // Main stores as "kind:state". The C# exception from loadAdType('nope') is caught by pcall
        // in Lua, giving ok false and a message naming 'nope'.
        Assert.Equal("rewardVideo:loadfailed", r[2]);
        Assert.Equal(false, r[3]);
        Assert.Contains("nope", (string)r[4]);
        Assert.Contains(Mintegral.Calls, c => c.StartsWith("initMTGSDK"));
    }

    [Fact]
    public void PaySourceValuesAndIntToEnum()
    {
        Start(@"
function Game.Pay()
  local P = Umeng.GA.PaySource
  return P.AppStore, P.IntToEnum(21) == P['微信'], P.IntToEnum(1) == P.Paypal, tostring(P['支付宝']), P.IntToEnum(8)
end");

        object[] r = Util.CallMethod("Game", "Pay");

        // Lua reads enum members by name, including non-ASCII names through P['...'].
        // IntToEnum(21) maps to P['微信'], IntToEnum(8) maps to Paypal and IntToEnum(1) does not,
        // and tostring gives the member's name.
        Assert.Equal(new object[] { Umeng.GA.PaySource.AppStore, true, false, "支付宝", Umeng.GA.PaySource.Paypal }, r);
    }

    [Fact]
    public void ManagersCompareWithEquals()
    {
        Start(@"
function Game.Same(a, b, c) return a == b, a == c, tostring(a) end");
        LuaManager lua = LuaHelper.GetLuaManager();
        ResourceManager res = AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource);

        // The same LuaManager passed twice compares equal in Lua, a different manager does not,
        // and tostring gives the C# ToString of the manager.
        object[] r = Util.CallMethod("Game", "Same", lua, LuaHelper.GetLuaManager(), res);

        Assert.Equal(new object[] { true, false, lua.ToString() }, r);
    }
}
