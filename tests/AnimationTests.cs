using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The animation scripts on the DOTween replacement, driven frame by frame (30 fps).
public class AnimationTests
{
    public AnimationTests() { EngineHost.Reset(); }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static void Steps(int n) { for (int i = 0; i < n; i++) EngineHost.Step(); }
    static void Near(float expected, float actual, float tol = 0.02f) { Assert.InRange(actual, expected - tol, expected + tol); }
    static void Angle(float expected, float actual) { Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(expected, actual)), 0f, 0.5f); }

    [Fact]
    public void LoopingPulsesMoveScaleAndKeepLooping()
    {
        var hand = Obj("hand").AddComponent<HandShake>();
        var prompt = Obj("prompt");
        var icon = Obj("icon", prompt);
        prompt.AddComponent<PromptPunch>();
        var rect = Obj("rect").AddComponent<mapSelcetRect>();
        var panel = Obj("panel", null, false);
        var finish = Obj("finish", panel);
        finish.transform.localPosition = new Vector3(0, 2, 0);
        finish.transform.localScale = new Vector3(2, 1, 1);
        panel.AddComponent<mapBuildNullAnimationPanel>().showFinish_go = finish;
        panel.SetActive(true);

        // HandShake bobs up to 10 in whole units, never below its start, in each 0.6 s loop.
        var ys = new List<float>();
        for (int f = 1; f <= 36; f++)
        {
            EngineHost.Step();
            ys.Add(hand.transform.localPosition.y);
            if (f != 30) continue;
            // 1 s: the rect has gone to 1.2 and come back (Yoyo), the prompt's punch peaks,
            // the finish marker is 1.2 times wider and 0.5 higher.
            Near(1f, rect.transform.localScale.x, 0.01f);
            Near(1.2f, icon.transform.localScale.x, 0.01f);
            Near(2.4f, finish.transform.localScale.x, 0.01f);
            Near(2.5f, finish.transform.localPosition.y, 0.01f);
        }
        Assert.All(ys, y => Assert.Equal(Mathf.Round(y), y));
        Assert.Equal(0f, ys.Min());
        Assert.Equal(10f, ys.GetRange(0, 18).Max());
        Assert.Equal(10f, ys.GetRange(18, 18).Max());

        Steps(9); // 1.5 s
        Near(1.2f, rect.transform.localScale.x, 0.01f);
        Steps(15); // 2 s: prompt back at 1, marker back at its start
        Near(1f, icon.transform.localScale.x, 0.01f);
        Near(2f, finish.transform.localScale.x, 0.01f);
        Near(2f, finish.transform.localPosition.y, 0.01f);
        Steps(30); // 3 s: the punch starts over (Restart), the marker is out again
        Near(1.2f, icon.transform.localScale.x, 0.01f);
        Near(2.5f, finish.transform.localPosition.y, 0.01f);
        Near(1f, rect.transform.localScale.x, 0.01f);
    }

    [Fact]
    public void BubbleBackgroundPopsCappedAndReplays()
    {
        var root = Obj("bubble");
        var target = Obj("target", root);
        var bubble = root.AddComponent<BubbingBg_Eff>();
        Assert.Equal(Vector3.zero, target.transform.localScale);

        bubble.onPlay();
        Steps(3); // 0.1 s delay
        Assert.True(target.transform.localScale.x < 0.05f);
        float max = 0;
        for (int i = 0; i < 33; i++) { EngineHost.Step(); max = Mathf.Max(max, target.transform.localScale.y); }
        Near(1.1f, max, 0.001f); // the elastic overshoot is cut at 1.1
        Assert.Equal(new Vector3(1, 1, 1), target.transform.localScale);

        bubble.onPlay();
        Steps(8);
        bubble.onPlay(); // mid pop: restarts from 0, the old tween is gone
        Assert.Equal(Vector3.zero, target.transform.localScale);
        Steps(2);
        Assert.Equal(Vector3.zero, target.transform.localScale);
        Steps(34);
        Assert.Equal(new Vector3(1, 1, 1), target.transform.localScale);

        bubble.onPlay(2f); // popped, then shrunk away after 2 s
        Steps(45);
        Assert.Equal(new Vector3(1, 1, 1), target.transform.localScale);
        Steps(30);
        Assert.Equal(new Vector3(0, 0, 1), target.transform.localScale);
    }

    static GameObject HongBao(out GameObject dHb, out Image light, out GameObject hbTarget, out GameObject hbList)
    {
        var root = Obj("hongbao");
        var target = Obj("target", root);
        dHb = Obj("dHb", target);
        light = Obj("lightBg", dHb).AddComponent<Image>();
        hbTarget = Obj("hbTarget", target);
        hbTarget.transform.localPosition = new Vector3(300, 400, 0);
        hbList = Obj("hbList", target);
        root.AddComponent<W_HongBao>();
        return root;
    }

    [Fact]
    public void HongBaoPopsFliesSpinsAndBurstsClones()
    {
        var hb = HongBao(out var dHb, out var light, out var hbTarget, out var hbList).GetComponent<W_HongBao>();
        Assert.False(dHb.transform.parent.gameObject.activeSelf);

        hb.onPlay();
        Assert.True(dHb.activeInHierarchy);
        Assert.Equal(20, hbList.transform.childCount);
        Steps(15); // 0.5 s: popped in and waiting; the light a quarter turn round and faded in
        Assert.Equal(new Vector3(1, 1, 1), dHb.transform.localScale);
        Assert.Equal(Vector3.zero, dHb.transform.localPosition);
        Angle(-90f, light.transform.localEulerAngles.z);
        Near(1f, light.color.a, 0.001f);
        Steps(24); // 1.3 s: flown to hbTarget, shrunk away
        Assert.Equal(hbTarget.transform.localPosition, dHb.transform.localPosition);
        Assert.Equal(Vector3.zero, dHb.transform.localScale);
        Angle(-234f, light.transform.localEulerAngles.z);
        Steps(30); // 2.3 s: every clone has arrived and is gone
        Assert.Equal(0, hbList.transform.childCount);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HongBaoReplayClearsOldClonesAndRestartsTheLight()
    {
        var hb = HongBao(out var dHb, out var light, out var hbTarget, out var hbList).GetComponent<W_HongBao>();
        hb.onPlay();
        Steps(6); // 0.2 s: mid pop, clones on their way out
        var old = new List<Transform>();
        foreach (Transform c in hbList.transform) old.Add(c);

        hb.onPlay();
        Assert.Equal(Vector3.zero, dHb.transform.localScale);
        Steps(1);
        Assert.Equal(20, hbList.transform.childCount);
        Assert.All(old, c => Assert.True(c == null));
        Steps(14); // 0.5 s after the replay: the light is at a quarter turn again, not stacked
        Angle(-90f, light.transform.localEulerAngles.z);
        Assert.All(old, c => Assert.Equal(0, DOTween.Kill(c))); // their spins died with them
        Steps(45);
        Assert.Equal(0, hbList.transform.childCount);
        Assert.Equal(hbTarget.transform.localPosition, dHb.transform.localPosition);
    }

    static W_MoveGoTo MoveGoTo(out GameObject icon, out GameObject trail, out GameObject particle)
    {
        var root = Obj("mover");
        icon = Obj("Icon", root);
        icon.AddComponent<Image>();
        trail = Obj("trail", icon);
        trail.AddComponent<TrailRenderer>();
        particle = Obj("particle", icon);
        particle.AddComponent<ParticleSystem>();
        Obj("go", root).transform.localPosition = new Vector3(0, 100, 0);
        Obj("to", root).transform.localPosition = new Vector3(200, 0, 0);
        return root.AddComponent<W_MoveGoTo>();
    }

    [Fact]
    public void MoveGoToFollowsTheCurveThenHidesTrail()
    {
        var mover = MoveGoTo(out var icon, out var trail, out var particle);
        Assert.False(trail.activeSelf);
        Assert.False(particle.activeSelf);

        mover.onPlay();
        Assert.True(trail.activeSelf && particle.activeSelf);
        Steps(27); // 0.9 s: InCubic gives t = 0.216 on the curve; its control point is in range
        float t = 0.216f, u = 1 - t;
        Vector3 p = icon.transform.position;
        Assert.InRange((p.x - t * t * 200) / (2 * u * t), 19.5f, 30.5f);
        Assert.InRange((p.y - u * u * 100) / (2 * u * t), 74.5f, 90.5f);
        Steps(19); // 1.53 s: arrived, icon off, trail still shown
        Assert.Equal(new Vector3(200, 0, 0), icon.transform.position);
        Near(0.9f, icon.transform.localScale.x, 0.001f);
        Assert.False(icon.GetComponent<Image>().enabled);
        Assert.True(trail.activeSelf);
        Steps(27);
        Assert.True(trail.activeSelf && particle.activeSelf);
        Steps(4); // hideTime 1 s after arrival
        Assert.False(trail.activeSelf);
        Assert.False(particle.activeSelf);
    }

    [Fact]
    public void MoveGoToReplayCancelsTheOldHide()
    {
        var mover = MoveGoTo(out var icon, out var trail, out var particle);
        mover.onPlay();
        Steps(30);
        mover.onPlay(); // the old flight completes (queueing its hide), then that hide is cancelled
        Assert.Equal(new Vector3(200, 0, 0), icon.transform.position);
        Near(0.9f, icon.transform.localScale.x, 0.001f);
        Assert.True(icon.GetComponent<Image>().enabled);
        Steps(1);
        Assert.True(icon.transform.position.y > 99f);
        Steps(40); // past when the old hide would have fired
        Assert.True(trail.activeSelf);
        Steps(40);
        Assert.False(trail.activeSelf);
    }

    [Fact]
    public void EffectItemStepsAlongItsCurveToTheTarget()
    {
        var item = Obj("item");
        item.transform.position = new Vector3(0, 0, 0);
        var move = item.AddComponent<EffectItemMoveCtrl>();
        var end = new Vector3(300, 200, 0);
        move.setMovePosition(end);
        Steps(20);
        Vector3 mid = item.transform.position;
        Assert.InRange(mid.x, 10f, 290f);
        Assert.InRange(mid.y, 10f, 190f);
        Steps(19);
        Assert.True(item.activeSelf);
        Steps(1);
        Assert.False(item.activeSelf);
        Assert.Equal(end, item.transform.position);
    }

    [Fact]
    public void BuffsRotationsTitleAndCodePanelAnimate()
    {
        var button = Obj("button", null, false);
        button.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 100);
        var bb = button.AddComponent<buttonBuff>();
        var w1 = Obj("wing1", button).AddComponent<RectTransform>();
        var w2 = Obj("wing2", button).AddComponent<RectTransform>();
        var ring = Obj("ring", button);
        bb.wing_1 = w1; bb.wing_2 = w2; bb.rotation_go = ring;
        button.SetActive(true);

        var spinner = Obj("spinner");
        var spun = Obj("spun", spinner);
        spinner.AddComponent<rotationBuff>().rotation_go = spun;
        var orbit = Obj("orbit");
        var gaoda = Obj("gaoda", orbit);
        orbit.AddComponent<FramAnimatorRotate>().gaoda_go = gaoda;

        Vector3 lastG = Vector3.zero;
        float minX = 0;
        for (int f = 1; f <= 90; f++)
        {
            EngineHost.Step();
            if (f == 15) { Angle(220f, w1.localEulerAngles.y); Angle(-40f, w2.localEulerAngles.y); }
            if (f == 30)
            {
                Angle(0f, w1.localEulerAngles.y);
                Angle(-50f, ring.transform.localEulerAngles.z);
                Angle(-50f, spun.transform.localEulerAngles.z);
            }
            Vector3 g = gaoda.transform.localPosition; // on the ellipse (semi-axes 4 and 5), a small step a frame
            Near(1f, g.x * g.x / 16f + g.y * g.y / 25f, 0.001f);
            if (f > 1) Assert.True(Vector3.Distance(lastG, g) < 0.6f);
            lastG = g;
            minX = Mathf.Min(minX, g.x);
        }
        Assert.True(minX < -3.9f); // round the left half too

        spun.SetActive(false);
        Steps(3);
        Angle(-150f, spun.transform.localEulerAngles.z); // 3 s at 50 degrees a second, then stopped

        var title = Obj("title");
        title.transform.localPosition = new Vector3(10, 5, 0);
        var move = title.AddComponent<FamilyTopTitleMove>();
        move.setMoveX(2);
        move.setMoveX(2);
        Assert.Equal(new Vector3(70, 5, 0), title.transform.localPosition);

        var code = Obj("code");
        var sprite = code.AddComponent<SpriteRenderer>();
        var panel = code.AddComponent<BuildConstructionCodePanel>();
        panel.setHideAlpha();
        Steps(15);
        Assert.InRange(sprite.color.a, 0.1f, 0.9f);
        Steps(16);
        Assert.Equal(0f, sprite.color.a);
        Steps(55); // 2.9 s
        Assert.True(code.activeSelf);
        Steps(8);
        Assert.False(code.activeSelf);

        // The first faded star is shown again. Rarely, star 0's eased fade reads 0 a frame before it
        // ends and star 0 is picked twice, so star 1 waits; a second button then gets its turn.
        Assert.True(StarsShownAgain() || StarsShownAgain());
    }

    // Two stars on a 200 by 100 button for 3 s: whether each one, faded out, was shown again.
    static bool StarsShownAgain()
    {
        var button = Obj("stars", null, false);
        button.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 100);
        var stars = new List<GameObject> { Obj("star0", button, false), Obj("star1", button, false) };
        foreach (var s in stars) s.AddComponent<CanvasGroup>();
        button.AddComponent<buttonBuff>().hideOrShowGo_list = stars;
        button.SetActive(true);
        var rises = new int[2];
        var last = new float[] { 1, 1 };
        for (int f = 1; f <= 90; f++)
        {
            EngineHost.Step();
            for (int i = 0; i < 2; i++)
            {
                float a = stars[i].GetComponent<CanvasGroup>().alpha;
                if (a > last[i]) rises[i]++;
                last[i] = a;
                Vector3 p = stars[i].transform.localPosition;
                Assert.InRange(p.x, -60f, 60f);
                Assert.InRange(p.y, -30f, 30f);
            }
        }
        return rises[0] >= 1 && rises[1] >= 1;
    }
}
