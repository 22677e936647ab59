/*
 * Tests for the hint panels that open under an object named "Canvas": the warning box with C# or
 * Lua callbacks, toasts, the busy spinner, the update message and the protocol monitor. Each test
 * makes the canvas, takes the panel's singleton Instance, and then moves its tweens forward by
 * running simulated frames through EngineHost.Run or Step. The protocol tests move the clock by
 * adding milliseconds to DateTimeUtil.timeDifference. Dispose undoes both the clock shift and the
 * engine state. Each test ends by asserting that EngineHost recorded no exceptions.
 */
using System;
using System.Collections.Generic;
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The hint prefabs opened under "Canvas": warning box (C# and Lua callbacks), toasts,
// busy spinner, update message and protocol monitor, driven by stepping frames.
public class DialogTests : IDisposable
{
    /// <summary>
    /// Each callback records itself in Warn.calls as "name:param", and Calls joins the entries with
    /// commas. So no calls reads as "", and two calls read as "ok:p1,kick:p3".
    /// </summary>
    const string WarnLua = @"
Warn = { calls = {} }
function Warn.OnOk(p) table.insert(Warn.calls, 'ok:' .. p) end
function Warn.KickOffClick(p) table.insert(Warn.calls, 'kick:' .. p) end
function Warn.Calls() return table.concat(Warn.calls, ',') end
";

    public void Dispose()
    {
        // The clock offset is a static field, so a shift left here would skew the timings of every
        // later test.
        DateTimeUtil.timeDifference = 0;
        EngineHost.Reset();
    }

    static GameObject Canvas()
    {
        // The panels attach to this object, as the assertion on the box's parent shows, so it must
        // exist before Instance is first read.
        return new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
    }

    static void Click(GameObject button)
    {
        // Sends the click straight to the Button with no event system, so the button's click
        // listeners run at once.
        button.GetComponent<Button>().OnPointerClick(new PointerEventData(null));
    }

    static GameObject CloseButton(Component panel)
    {
        // Every panel tested here keeps its close button at this path under its own transform.
        return panel.transform.Find("show_view/close_btn").gameObject;
    }

    static string LuaCalls()
    {
        // Util.CallMethod returns the Lua results as an array, and Warn.Calls has one result, the
        // joined string.
        return (string)Util.CallMethod("Warn", "Calls")[0];
    }

    // ---- warning box ----

    [Fact]
    public void WarnBoxGrowsInThenConfirmRunsOnlyOkAndCloseOnlyCancel()
    {
        EngineHost.Reset();
        GameObject canvas = Canvas();
        WarnBoxPanel box = WarnBoxPanel.Instance;
        Assert.Same(canvas.transform, box.transform.parent);
        var log = new List<string>();

        // The fourth argument true shows Confirm_btn. The second box passes false and hides it.
        box.showCSWarnBox("Title", "Sure?", true, () => log.Add("ok"), () => log.Add("cancel"));
        Assert.Equal("Title", box.title_name.text);
        Assert.Equal("Sure?", box.warn_msg.text);
        Assert.Equal(0f, box.show_view.transform.localScale.x);
        EngineHost.Run(0.3f);
        // This click lands 0.3 s in, while show_view is still growing from scale 0, and the log
        // stays empty, so clicks are ignored during the opening tween.
        Click(box.Confirm_btn);
        Assert.Empty(log);
        EngineHost.Run(0.4f);
        // After 0.7 s in all, the grow tween has reached full scale and the buttons respond.
        Assert.Equal(1f, box.show_view.transform.localScale.x, 3);

        Click(box.Confirm_btn);
        Assert.Equal(new[] { "ok" }, log);
        // The close tween takes no more than 0.4 s, after which the whole box is deactivated.
        EngineHost.Run(0.4f);
        Assert.False(box.gameObject.activeSelf);

        box.showCSWarnBox("Note", "Gone", false, () => log.Add("ok2"), () => log.Add("cancel2"));
        Assert.True(box.gameObject.activeSelf);
        Assert.False(box.Confirm_btn.activeSelf);
        EngineHost.Run(0.7f);
        Click(CloseButton(box));
        // A second click while the box is closing adds nothing: the log ends with one "cancel2",
        // and "ok" does not run again.
        Click(CloseButton(box));
        EngineHost.Run(0.4f);
        Assert.Equal(new[] { "ok", "cancel2" }, log);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WarnBoxWithLuaModuleCallsItAfterCloseTweenAndSetsCameraFlag()
    {
        LuaTestHost.Start(WarnLua);
        Canvas();
        // The box sets showWarnBox on the object named "FarmCamera" while it is up and clears it
        // once the box has closed.
        FarmCameraMove cam = new GameObject("FarmCamera").AddComponent<FarmCameraMove>();
        WarnBoxPanel box = WarnBoxPanel.Instance;

        // The static overload names a Lua module, a function and its single argument in place of
        // C# delegates.
        WarnBoxPanel.showWarnBox("t", "m", true, "Warn", "OnOk", "p1");
        Assert.True(cam.showWarnBox);
        EngineHost.Run(0.7f);
        Click(box.Confirm_btn);
        // Nothing has run straight after the click. The Lua function only runs when the 0.4 s
        // close tween ends, as the next check shows.
        Assert.Equal("", LuaCalls());
        Assert.True(cam.showWarnBox);
        EngineHost.Run(0.4f);
        Assert.Equal("ok:p1", LuaCalls());
        Assert.False(cam.showWarnBox);
        Assert.False(box.gameObject.activeSelf);

        WarnBoxPanel.showWarnBox("t", "m", true, "Warn", "OnOk", "p2");
        EngineHost.Run(0.7f);
        // Closing a box whose confirm button is shown does not call the Lua function, so the log
        // still reads "ok:p1".
        Click(CloseButton(box));
        EngineHost.Run(0.4f);
        Assert.Equal("ok:p1", LuaCalls());

        // With the confirm button hidden (false), the close button runs the Lua function instead,
        // which adds "kick:p3".
        WarnBoxPanel.showWarnBox("t", "m", false, "Warn", "KickOffClick", "p3");
        EngineHost.Run(0.7f);
        Click(CloseButton(box));
        EngineHost.Run(0.4f);
        Assert.Equal("ok:p1,kick:p3", LuaCalls());

        // A C# box after them runs no Lua callback of theirs.
        box.showCSWarnBox("t", "m", true, null, null);
        EngineHost.Run(0.7f);
        Click(box.Confirm_btn);
        EngineHost.Run(0.4f);
        Assert.Equal("ok:p1,kick:p3", LuaCalls());
        Assert.Empty(EngineHost.Exceptions);
    }

    // ---- toasts ----

    [Fact]
    public void ToastsRiseAndStackThenFinishedOnesHideAndIdleOnesAreReused()
    {
        EngineHost.Reset();
        Canvas();
        HintManagerPanel panel = HintManagerPanel.Instance;

        panel.add_Prompt("one");
        // The first prompt creates the panel's first child toast and starts it moving (is_move).
        HintItemPanel a = panel.transform.GetChild(0).GetComponent<HintItemPanel>();
        Assert.Equal("one", a.show_text.text);
        Assert.True(a.is_move);
        EngineHost.Run(0.5f);
        float risen = a.transform.localPosition.y;
        Assert.True(risen > 0f);

        // The static addPrompt goes to the same panel. A new toast starts at y 0 and pushes each
        // visible toast up by 60 units.
        HintManagerPanel.addPrompt("two");
        HintItemPanel b = panel.transform.GetChild(1).GetComponent<HintItemPanel>();
        Assert.Equal(risen + 60f, a.transform.localPosition.y, 3);
        Assert.Equal("two", b.show_text.text);
        Assert.Equal(0f, b.transform.localPosition.y, 3);
        EngineHost.Run(1.2f);
        // 1.7 s after it appeared, the older toast has faded below half alpha, while the newer
        // one, 1.2 s old, is still above half.
        Assert.True(a.show_text.color.a < 0.5f && b.show_text.color.a > 0.5f);

        EngineHost.Run(1f);
        Assert.False(a.gameObject.activeSelf);
        Assert.False(b.gameObject.activeSelf);

        panel.add_Prompt("three");
        // The new prompt reuses an inactive toast instead of creating one: the child count stays
        // 2, and toast a restarts at y 0 with the new text.
        Assert.Equal(2, panel.transform.childCount);
        Assert.True(a.gameObject.activeSelf && a.is_move);
        Assert.Equal("three", a.show_text.text);
        Assert.Equal(0f, a.transform.localPosition.y, 3);
        Assert.False(b.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    // ---- busy spinner ----

    [Fact]
    public void SpinnerShowsAfterDelayAndSpinsMessagesShowAtOnceAndTimeOut()
    {
        EngineHost.Reset();
        Canvas();
        HttpLoading load = HttpLoading.Instance;
        GameObject bg = load.transform.Find("loading_bg").gameObject;
        Transform img = bg.transform.Find("loading_img");

        // setShow(true) does not show the background at once. It is still hidden at 0.3 s and
        // shown by 0.5 s.
        load.setShow(true);
        EngineHost.Run(0.3f);
        Assert.False(bg.activeSelf);
        EngineHost.Run(0.2f);
        Assert.True(bg.activeSelf);
        EngineHost.Step(0.1f);
        float z = img.localEulerAngles.z;
        EngineHost.Step(0.1f);
        // Over one 0.1 s step the image's z angle drops by 30 degrees. Repeat folds the difference
        // into 0..360, so wrapping past 0 still compares correctly.
        Assert.Equal(30f, Mathf.Repeat(z - img.localEulerAngles.z, 360f), 2);

        // Hiding is immediate. setShowMsg shows the background with its text without the delay.
        load.setShow(false);
        Assert.False(bg.activeSelf);
        load.setShowMsg("Saving");
        Assert.True(bg.activeSelf);
        Assert.Equal("Saving", load.showMsg.text);

        // The message stays up for the given 0.5 s: still shown at 0.4 s and gone by 0.6 s.
        load.setShowMsgAndTime("Done", 0.5f);
        EngineHost.Run(0.4f);
        Assert.True(bg.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(bg.activeSelf);

        load.setShow(true);
        EngineHost.Run(0.5f);
        // With no message shown, setHideMsg leaves the spinner's background up.
        load.setHideMsg();
        Assert.True(bg.activeSelf);
        load.setShowMsg("Wait");
        // After a message, setHideMsg hides the background and clears the text. The spinner
        // started earlier does not bring it back over the next 0.5 s.
        load.setHideMsg();
        Assert.False(bg.activeSelf);
        EngineHost.Run(0.5f);
        Assert.False(bg.activeSelf);
        Assert.Equal("", load.showMsg.text);
        Assert.Empty(EngineHost.Exceptions);
    }

    // ---- update message ----

    [Fact]
    public void UpdateMessageLocksCloseWhileOpeningAndHidesAfterCloseTween()
    {
        EngineHost.Reset();
        Canvas();
        ShowUpdateMsgPanel panel = ShowUpdateMsgPanel.Instance;

        panel.showUpdateMsg("Version 2 is out");
        Assert.Equal("Version 2 is out", panel.hint_msg.text);
        EngineHost.Run(0.3f);
        // As with the warning box, a close click during the 0.3 s-old opening tween is ignored,
        // and the panel is still open at full scale afterwards.
        Click(CloseButton(panel));
        EngineHost.Run(0.7f);
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(1f, panel.show_view.transform.localScale.x, 3);

        Click(CloseButton(panel));
        // The close tween takes longer than 0.2 s and no more than 0.4 s before the panel is
        // deactivated.
        EngineHost.Run(0.2f);
        Assert.True(panel.gameObject.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(panel.gameObject.activeSelf);

        // An empty message reopens the panel but keeps the previous text.
        panel.showUpdateMsg("");
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal("Version 2 is out", panel.hint_msg.text);
        Assert.Empty(EngineHost.Exceptions);
    }

    // ---- protocol monitor ----

    static WarnShowSocketPanel SocketPanel()
    {
        // Starts a fresh game and adds the canvas, an object named "GameXyFarmManager" and a
        // registered NetworkManager, then creates the panel.
        StartTests.FreshGame();
        Canvas();
        new GameObject("GameXyFarmManager");
        AppFacade.Instance.AddManager<NetworkManager>(ManagerName.Network);
        return WarnShowSocketPanel.Instance;
    }

    static string Line(WarnShowSocketPanel p, int i)
    {
        return p.showTextList[i].text;
    }

    [Fact]
    public void MonitorPairsIdsReportsSlowRepliesHeartbeatsAndListsPairs()
    {
        WarnShowSocketPanel p = SocketPanel();

        p.setAddSandID(577);
        DateTimeUtil.timeDifference += 600;
        p.setAddReturnSocket(578);
        Assert.Matches("^code =577用时 6[0-4][0-9] 豪秒$", Line(p, 2));
        p.setAddSandID(579);
        DateTimeUtil.timeDifference += 100;
        p.setAddReturnSocket(581);
        Assert.StartsWith("code =577", Line(p, 2));

        p.setAddSandID(622);
        Assert.Equal("", Line(p, 1));
        p.setAddReturnSocket(633);
        DateTimeUtil.timeDifference += 5000;
        p.setAddSandID(622);
        Assert.Matches("^心跳请求 50[0-4][0-9] 毫秒$", Line(p, 1));

        p.setAddSandID(106);
        p.setAddReturnSocket(107);
        // setShowList toggles scroll_go, so every second call hides the list. Showing it again
        // rebuilds the items, and the child count stays 2. The 106/107 pair is not listed.
        p.setShowList();
        Transform items = p.items_parent_go.transform;
        Assert.True(p.scroll_go.activeSelf);
        Assert.Equal(2, items.childCount);
        Assert.Matches("^577 使用了 6[0-4][0-9]毫秒$", items.GetChild(0).GetComponent<Text>().text);
        Assert.Matches("^580 使用了 1[0-4][0-9]毫秒$", items.GetChild(1).GetComponent<Text>().text);
        p.setShowList();
        Assert.False(p.scroll_go.activeSelf);
        p.setShowList();
        Assert.Equal(2, items.childCount);
        Assert.Empty(EngineHost.Exceptions);
    }

    // ---- faults in the rules ----

    [Fact]
    public void WarnBoxActionsAreOneShotAndNullKeepsTheStoredOne()
    {
        EngineHost.Reset();
        Canvas();
        WarnBoxPanel box = WarnBoxPanel.Instance;
        var log = new List<string>();

        // The second box, shown while the first is up, passes a null confirm action. Closing it
        // runs only its cancel action, never "ok1".
        box.showCSWarnBox("a", "first", true, () => log.Add("ok1"), null);
        box.showCSWarnBox("b", "second", true, null, () => log.Add("cancel2"));
        EngineHost.Run(0.7f);
        Click(CloseButton(box));
        EngineHost.Run(0.4f);
        Assert.Equal(new[] { "cancel2" }, log);

        box.showCSWarnBox("c", "third", true, null, null);
        EngineHost.Run(0.7f);
        // The confirm on a box shown with two nulls runs no action kept from earlier boxes.
        Click(box.Confirm_btn);
        EngineHost.Run(0.4f);
        Assert.Equal(new[] { "cancel2" }, log);

        // A box shown while the last one is closing stays up, the network message (not shown
        // twice while up) too.
        foreach (string msg in new[] { "fourth", "网络异常请从新登陆" })
        {
            box.showCSWarnBox("d", msg, true, null, null);
            EngineHost.Run(0.7f);
            Click(CloseButton(box));
            EngineHost.Run(0.1f);
            // The box is shown again 0.1 s into its close tween. It ends open at full scale for a
            // plain message and for the network message alike.
            box.showCSWarnBox("d", msg, true, null, null);
            EngineHost.Run(0.7f);
            Assert.True(box.gameObject.activeSelf);
            Assert.Equal(1f, box.show_view.transform.localScale.x, 3);
        }
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MonitorLeavesOutUnlistedFastAndUnsentReplies()
    {
        WarnShowSocketPanel p = SocketPanel();

        p.setAddReturnSocket(1004);
        p.setAddSandID(1003);
        DateTimeUtil.timeDifference += 300;
        p.setAddReturnSocket(1004);
        p.setAddSandID(900);
        DateTimeUtil.timeDifference += 900;
        p.setAddReturnSocket(901);
        Assert.Equal("", Line(p, 2));

        DateTimeUtil.timeDifference += 900;
        // The send time of 1003 survives the first reply, so this second 1004 measures 300 + 900 +
        // 900 = 2100 ms, and the list holds a single entry.
        p.setAddReturnSocket(1004);
        Assert.Matches("^code =1003用时 21[0-4][0-9] 豪秒$", Line(p, 2));
        p.setShowList();
        Assert.Equal(1, p.items_parent_go.transform.childCount);
        Assert.Empty(EngineHost.Exceptions);
    }
}
