/*
 * Tests for the farm scene scripts in a small scene: two orthographic cameras, a "ShowLockPanel",
 * and a FarmCameraMove on the main camera whose scale_number the scripts read. Make sets component
 * fields before Awake runs. Later shifts the clock in whole seconds, and EngineHost steps frames.
 * Lua stubs record the icon names and build ids that the scripts send, and the tests read them
 * back through the T table. Dispose fails any test that left exceptions in EngineHost.
 */
using System;
using System.Collections.Generic;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Farm scene scripts in a scene with "Main Camera" (orthographic 5 at z -10), "UICamera"
// (orthographic 10 at x 100) and "ShowLockPanel": world point (x, y) shows at UI point (100 + 2x, 2y).
public class FarmSceneTests : IDisposable
{
    /// <summary>
    /// These are stubs for the Lua calls the scripts make. The production icon stub stores the name
    /// per transform and counts calls, the move icon stub stores the name without counting, and the
    /// build stub appends "id;" so repeated calls show up.
    /// </summary>
    const string MainLua = @"
FarmBuildolliderCtrl = {} T = {}
icons = {} calls = 0 built = ''
function Main() end
function FarmBuildolliderCtrl.ChangeLandProductionIcon(tr, name) icons[tr] = name calls = calls + 1 end
function FarmBuildolliderCtrl.ChangeLandProductionMoveIcon(tr, name) icons[tr] = name end
function FarmBuildolliderCtrl.ChangeCreateBuildIcon(id) built = built .. id .. ';' end
function T.Icon(o) return icons[o] end
function T.Calls() return calls end
function T.Built() return built end
";

    Camera main;
    FarmCameraMove move;

    public void Dispose()
    {
        DateTimeUtil.timeDifference = 0;
        // The count is read before Reset, so the assertion sees this test's exceptions.
        int thrown = EngineHost.Exceptions.Count;
        EngineHost.Reset();
        Assert.Equal(0, thrown);
    }

    void Scene(bool lua)
    {
        if (lua)
        {
            LuaTestHost.Start(MainLua);
            // The Lua scenes also register a ResourceManager; scenes without Lua only reset the
            // engine.
            AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource);
        }
        else EngineHost.Reset();
        // The UI camera's size is twice the main camera's, so main-relative offsets double. World
        // (2, 1) maps to UI (104, 2).
        main = Cam("Main Camera", 5, 0);
        Cam("UICamera", 10, 100);
        new GameObject("ShowLockPanel", typeof(RectTransform));
        move = main.gameObject.AddComponent<FarmCameraMove>();
        move.scale_number = 1;
        // scale_number 1 is the baseline zoom that the label and countdown scales are multiplied
        // by.
        move.maps_camera = main;
    }

    static Camera Cam(string name, float size, float x)
    {
        Camera c = new GameObject(name).AddComponent<Camera>();
        c.orthographic = true; c.orthographicSize = size;
        c.transform.position = new Vector3(x, 0, -10);
        return c;
    }

    static GameObject Obj(string name, GameObject parent = null, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        // worldPositionStays false keeps the child's local values, so a new child sits at its
        // parent's origin.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    // Fields set before Awake, as a scene would.
    static T Make<T>(GameObject go, Action<T> set) where T : Component
    {
        // AddComponent on an inactive object defers Awake until SetActive(true), so the fields
        // that set assigns are in place when Awake reads them.
        go.SetActive(false);
        T c = go.AddComponent<T>();
        set(c);
        go.SetActive(true);
        return c;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + " got " + actual);
    }

    static string Icon(Component c) { return (string)Util.CallMethod("T", "Icon", c.transform)[0]; }
    static int Now() { return DateTimeUtil.GetNowInt(); }
    /// <summary>
    /// The clock offset is in milliseconds, hence the factor 1000.
    /// </summary>
    static void Later(int seconds) { DateTimeUtil.timeDifference += seconds * 1000L; }

    // ---- farm plot ----

    FarmLandBase Plot()
    {
        GameObject land = Obj("land");
        // Creates the four child objects mai1 to mai4 that show the crop stages.
        for (int i = 1; i < 5; i++) Obj("mai" + i, land);
        return Make<FarmLandBase>(land, p =>
        {
            p.land_renderer_go = Obj("ground", land, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            p.foreground_renderer_go = Obj("fore", land, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            p.CanSteal_go = Obj("steal", land);
            p.land_lock_go = Obj("lock", land);
            p.sowerIcon_go = Obj("sower", land, typeof(SpriteRenderer));
        });
    }

    [Fact]
    public void OwnPlotGrowsThroughStagesAndClears()
    {
        Scene(true);
        FarmLandBase plot = Plot();
        Transform mai1 = plot.transform.Find("mai1");

        // A crop (1001) that finishes 400 s from now, on the player's own plot (seventh argument
        // true). It shows land_2 with stage 1 icons, and the sower icon fades in and rises before
        // hiding within 1.4 s.
        plot.setLandProductData(7, 1001, Now() + 400, 600, 0, 0, true, true);
        Assert.Equal("land_2", Icon(plot));
        Assert.Equal("land_1001_1", Icon(mai1));
        Assert.Equal("icon_1001", Icon(plot.sowerIcon_go.transform));
        EngineHost.Run(0.2f);
        Assert.True(plot.sowerIcon_go.GetComponent<SpriteRenderer>().color.a > 0.9f);
        Assert.True(plot.sowerIcon_go.transform.localPosition.y > 1.15f);
        EngineHost.Run(1.2f);
        Assert.False(plot.sowerIcon_go.activeSelf);
        Assert.Equal(1f, mai1.localScale.y);

        Later(200);
        EngineHost.Run(0.4f);
        // Halfway, 200 s in, the children switch to stage 2. Past the 400 s end they switch to
        // stage 3 and grow above scale 1, and no steal marker appears on your own plot.
        Assert.Equal("land_1001_2", Icon(plot.transform.Find("mai4")));
        Later(201);
        EngineHost.Run(0.6f);
        Assert.Equal("land_1001_3", Icon(mai1));
        Assert.True(mai1.localScale.y > 1f);
        Assert.False(plot.CanSteal_go.activeSelf);

        plot.OnSelectLand();
        plot.OnSelectLand();
        // Selecting twice does not stack: the ground moves to z -100 once and returns to 0.
        Assert.Equal(-100f, plot.land_renderer_go.transform.localPosition.z);
        plot.OnUnSelectLand();
        plot.OnUnSelectLand();
        Assert.Equal(0f, plot.land_renderer_go.transform.localPosition.z);

        plot.setLandProductNull();
        Assert.Equal("land_1", Icon(plot));
        Assert.False(mai1.gameObject.activeSelf);
    }

    [Fact]
    public void FriendsPlotShowsStealMarkerOnlyAfterProtection()
    {
        Scene(true);
        FarmLandBase plot = Plot();

        // out_put gives 1001 a protection of 600 s.
        plot.setLandProductData(7, 1001, Now() + 100, 600, 0, 0, false, false);
        // A friend's plot (seventh argument false) reports type 2 while growing and 3 once the end
        // time has passed.
        Assert.Equal(2, plot.getProductType());
        Later(150);
        EngineHost.Run(0.4f);
        Assert.Equal(3, plot.getProductType());
        Assert.False(plot.CanSteal_go.activeSelf);
        Later(560);
        EngineHost.Run(0.4f);
        // The marker is still hidden 50 s after the end but shown 610 s after it, past the 600 s
        // protection.
        Assert.True(plot.CanSteal_go.activeSelf);
        object calls = Util.CallMethod("T", "Calls")[0];
        EngineHost.Run(1f);
        // The call count stays the same over another second, so a shown marker does not set the
        // icon again every frame.
        Assert.Equal(calls, Util.CallMethod("T", "Calls")[0]);

        // Loaded finished but still protected: the marker shows once protection ends.
        plot.setLandProductData(7, 1001, Now() - 100, 600, 0, 0, false, false);
        Assert.False(plot.CanSteal_go.activeSelf);
        Later(501);
        EngineHost.Run(0.4f);
        Assert.True(plot.CanSteal_go.activeSelf);

        plot.setLandProductData(7, 1001, Now() - 601, 600, 0, 0, false, false);
        Assert.True(plot.CanSteal_go.activeSelf);
        // Changing the sixth argument to 1 gives type 4 and hides the marker.
        plot.setLandProductData(7, 1001, Now() - 601, 600, 0, 1, false, false);
        Assert.Equal(4, plot.getProductType());
        Assert.False(plot.CanSteal_go.activeSelf);
        // A crop missing from out_put has no protection.
        plot.setLandProductData(7, 4242, Now() - 1, 600, 0, 0, false, false);
        Assert.True(plot.CanSteal_go.activeSelf);
        // The seventh argument true hides the marker even for a crop long finished.
        plot.setLandProductData(7, 1001, Now() - 9999, 600, 0, 0, true, false);
        Assert.False(plot.CanSteal_go.activeSelf);
    }

    // ---- building markers and animals ----

    GameObject Farm()
    {
        GameObject farm = Obj("farmGame_1");
        foreach (string n in new[] { "ji_Skin_1", "ji_Skin_2", "zhu_Skin_1", "zhu_Skin_2", "nainiu_Skin_1", "nainiu_Skin_2" })
            Obj(n, farm, typeof(Animator));
        foreach (string n in new[] { "yan_1", "yan_1_2", "yan_1_3", "yan_1_4" }) Obj(n, farm);
        return farm;
    }

    BuildingAnimationAndFuffManager Building(GameObject go, GameObject buff)
    {
        return Make<BuildingAnimationAndFuffManager>(go, b =>
        {
            b.showFinish_go = Obj("finish", go);
            b.showBuff_list_go = new List<GameObject> { buff };
            b.showBuff_animator_go = Obj("buffAnim", go, typeof(Animator)).GetComponent<Animator>();
        });
    }

    [Fact]
    public void BuildingShowsMarkersAnimalAndFadesIn()
    {
        Scene(false);
        GameObject farm = Farm();
        GameObject buff = Obj("buff");
        BuildingAnimationAndFuffManager b = Building(Obj("pigsty", null, typeof(SpriteRenderer)), buff);
        Assert.False(buff.activeSelf || b.showFinish_go.activeSelf || b.showBuff_animator_go.enabled);

        // With 101008 and list id 1, the building drives zhu_Skin_2.
        b.setCfgIdAndListId(101008, 1);
        Animator pig = farm.transform.Find("zhu_Skin_2").GetComponent<Animator>();
        b.setShowFinish(true);
        Assert.True(pig.GetBool("Idle"));
        Assert.False(pig.GetBool("Eat"));
        EngineHost.Run(0.5f);
        // The finish marker grows above scale 1.1 and rises while it is shown.
        Assert.True(b.showFinish_go.transform.localScale.x > 1.1f);
        Assert.True(b.showFinish_go.transform.localPosition.y > 0.1f);

        // Showing the buff activates its object, yan_1 and the buff animator, and switches the pig
        // from Idle to Eat.
        b.setShowBuff(true);
        Assert.True(buff.activeSelf);
        Assert.True(farm.transform.Find("yan_1").gameObject.activeSelf);
        Assert.True(b.showBuff_animator_go.enabled);
        Assert.True(pig.GetBool("Eat"));
        Assert.False(pig.GetBool("Idle"));

        b.setShowAlpha();
        SpriteRenderer sr = b.GetComponent<SpriteRenderer>();
        EngineHost.Run(0.75f);
        Assert.InRange(sr.color.a, 0.1f, 0.99f);
        pig.SetTrigger("Eat");
        EngineHost.Run(0.9f);
        // The fade runs longer than 0.75 s and ends at alpha 1 by 1.65 s. By then the pig is back
        // to Idle.
        Assert.Equal(1f, sr.color.a);
        Assert.True(pig.GetBool("Idle"));
        Assert.False(pig.GetBool("Eat"));
    }

    [Fact]
    public void AnimalsArePickedByCfgAndListIdAndHiddenWithTheirBuilding()
    {
        Scene(false);
        GameObject farm = Farm();
        BuildingAnimationAndFuffManager cow = Building(Obj("cowshed"), Obj("b1"));
        // With list id 2, the cow shed appends yan_1_4 to the buff list. setShowFinish(false) sets
        // Eat on nainiu_Skin_1 only.
        cow.setCfgIdAndListId(101007, 2);
        Assert.Same(farm.transform.Find("yan_1_4").gameObject, cow.showBuff_list_go[1]);
        cow.setShowFinish(false);
        Assert.True(farm.transform.Find("nainiu_Skin_1").GetComponent<Animator>().GetBool("Eat"));
        Assert.False(farm.transform.Find("nainiu_Skin_2").GetComponent<Animator>().GetBool("Eat"));

        BuildingAnimationAndFuffManager coop = Building(Obj("coop"), Obj("b2"));
        coop.setCfgIdAndListId(101006, 1);
        Assert.Single(coop.showBuff_list_go);
        coop.gameObject.SetActive(false);
        // While the coop is inactive, setShowFinish(true) hides ji_Skin_2 and leaves its Idle
        // unset.
        coop.setShowFinish(true);
        GameObject hen = farm.transform.Find("ji_Skin_2").gameObject;
        Assert.False(hen.activeSelf);
        Assert.False(hen.GetComponent<Animator>().GetBool("Idle"));

        // A CanvasGroup building fades in too.
        BuildingAnimationAndFuffManager shop = Building(Obj("shop", null, typeof(CanvasGroup)), Obj("b3"));
        shop.setShowAlpha();
        EngineHost.Run(1.6f);
        Assert.Equal(1f, shop.GetComponent<CanvasGroup>().alpha);
    }

    // ---- countdown over a building ----

    [Fact]
    public void CountdownFollowsBuildingZoomAndTimeThenTellsLua()
    {
        Scene(true);
        GameObject go = Obj("timer", null, typeof(RectTransform));
        Obj("foreground", go, typeof(RectTransform), typeof(Image));
        Obj("time", go, typeof(RectTransform), typeof(Text));
        BuildConstructionTimePanel panel = go.AddComponent<BuildConstructionTimePanel>();
        Image fill = go.transform.Find("foreground").GetComponent<Image>();
        Text text = go.transform.Find("time").GetComponent<Text>();

        // 25 s remain of 100 s, so the fill shows 1 - 25/100 = 0.75. World (2, 1) maps to UI (104,
        // 2), with z set to 0.
        panel.setPostionAndTime("b7", new Vector3(2, 1, 5), 100, Now() + 25);
        // The clock may tick a second between setting and reading.
        Assert.InRange(fill.fillAmount, 0.74f, 0.77f);
        Assert.Contains(text.text, new[] { "25秒", "24秒" });
        EngineHost.Step();
        Near(new Vector3(104, 2, 0), go.transform.position);

        main.transform.position = new Vector3(1, 0, -10);
        main.orthographicSize = 2.5f;
        move.scale_number = 2;
        Later(10);
        EngineHost.Step();
        // The camera is now at x 1 and size 2.5, which is a quarter of the UI size, so (2 - 1, 1)
        // × 4 + (100, 0) = (104, 4). The scale follows scale_number 2. After 10 more seconds, 15 s
        // remain, so the fill is 0.85.
        Near(new Vector3(104, 4, 0), go.transform.position);
        Near(new Vector3(2, 2, 1), go.transform.localScale);
        Assert.InRange(fill.fillAmount, 0.84f, 0.87f);
        Assert.Equal("", (string)Util.CallMethod("T", "Built")[0]);

        Later(16);
        EngineHost.Step();
        EngineHost.Step();
        Assert.Equal(1f, fill.fillAmount);
        // Once time is up the fill is 1, and each frame after that reports "b7" to Lua again, so
        // two frames leave "b7;b7;".
        Assert.Equal("b7;b7;", (string)Util.CallMethod("T", "Built")[0]);
    }

    // ---- labels pinned over the map ----

    [Fact]
    public void LabelsFollowTheirWorldPointThroughBothCameras()
    {
        Scene(false);
        GameObject site = Obj("site", null, typeof(RectTransform));
        FarmBuildConstructionPanel build = site.AddComponent<FarmBuildConstructionPanel>();
        GameObject lockGo = Obj("lock", null, typeof(RectTransform));
        FarmShowLockLevelPanel lockLabel = lockGo.AddComponent<FarmShowLockLevelPanel>();
        // The lock label moves itself under "ShowLockPanel".
        Assert.Equal("ShowLockPanel", lockGo.transform.parent.name);

        build.setPostion(new Vector3(2, 1, 7));
        lockLabel.setPosshi(new Vector3(-3, 2, 0), new Vector3(20, 20, 1));
        move.scale_number = 1.5f;
        EngineHost.Step();
        Near(new Vector3(104, 2, 0), site.transform.position);
        // (-3, 2) maps to (94, 4). The label's scale is the given 20 divided by 8.5, times
        // scale_number 1.5, which is about 3.53.
        Near(new Vector3(94, 4, 0), lockGo.transform.position);
        Near(new Vector3(20 / 8.5f * 1.5f, 20 / 8.5f * 1.5f, 1), lockGo.transform.localScale);

        main.transform.position = new Vector3(1, 0, -10);
        EngineHost.Step();
        // With the main camera at x 1, both labels shift left by 2 UI units.
        Near(new Vector3(102, 2, 0), site.transform.position);
        Near(new Vector3(92, 4, 0), lockGo.transform.position);
    }

    // ---- culling ----

    [Fact]
    public void CullingShowsOnlyWhatIsInFrontAndInTheWidenedView()
    {
        Scene(false);
        move.scale_number = 0;
        // Half width of the view is 5 * 1280 / 720; viewport x 0.85 lies at world x 6.22.
        GameObject centre = Obj("centre"), edge = Obj("edge"), left = Obj("left"), behind = Obj("behind");
        // At scale_number 0, points at ±6.22 lie outside the visible range and are hidden. The
        // point at z -20 lies behind the camera at z -10 and stays hidden at every zoom.
        edge.transform.position = new Vector3(6.22f, 0, 0);
        left.transform.position = new Vector3(-6.22f, 0, 0);
        behind.transform.position = new Vector3(0, 0, -20);
        FarmShowOrHidePanel cull = new GameObject("cull").AddComponent<FarmShowOrHidePanel>();
        cull.showOrHideList = new List<GameObject> { centre, edge, left, behind };

        EngineHost.Step();
        Assert.True(centre.activeSelf);
        Assert.False(edge.activeSelf);
        Assert.False(left.activeSelf);
        Assert.False(behind.activeSelf);

        // scale_number 0.1 widens the range enough to show both side points.
        move.scale_number = 0.1f;
        EngineHost.Step();
        Assert.True(edge.activeSelf);
        Assert.True(left.activeSelf);
        Assert.False(behind.activeSelf);

        UnityEngine.Object.DestroyImmediate(move);
        // Without a FarmCameraMove, the next frame hides every listed object.
        EngineHost.Step();
        Assert.False(centre.activeSelf);
        Assert.False(edge.activeSelf);
    }

    // ---- car, ship and balloon ----

    static List<GameObject> Path(params float[] xs)
    {
        List<GameObject> path = new List<GameObject>();
        foreach (float x in xs) path.Add(Obj("p" + path.Count));
        // The first waypoint sits at y 0 and the others at y 5.
        for (int i = 0; i < xs.Length; i++) path[i].transform.position = new Vector3(xs[i], i == 0 ? 0 : 5, 0);
        return path;
    }

    [Fact]
    public void CarDrivesThePathAndStops()
    {
        Scene(false);
        GameObject go = Obj("car", null, typeof(Animator));
        List<GameObject> path = Path(0, 30, 40);
        FarmCarManager car = Make<FarmCarManager>(go, c =>
        {
            c.carPathList = path;
            c.animator_go = go.GetComponent<Animator>();
            c.ps_go = Obj("dust", go, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        });
        // setMoveCar places the car at the last waypoint and starts the animator and the dust.
        car.setMoveCar();
        Near(path[2].transform.position, go.transform.position);
        Assert.True(car.animator_go.enabled);
        Assert.True(car.ps_go.isPlaying);

        Vector3 jumped = Vector3.zero;
        // The loop steps until the car's x scale turns non-negative, for at most 90 frames. The
        // position seen at that flip is the middle waypoint.
        for (int i = 0; i < 90 && go.transform.localScale.x < 0; i++) { EngineHost.Step(); jumped = go.transform.position; }
        Near(path[1].transform.position, jumped);
        EngineHost.Run(1f);
        // After driving on, the car stops within about 2.27 units of the last waypoint, with its
        // animator disabled and the dust stopped.
        Assert.True(Vector3.Distance(go.transform.position, path[2].transform.position) < 34f * 2 / 30);
        Assert.False(car.animator_go.enabled);
        Assert.True(car.ps_go.isStopped);
    }

    [Fact]
    public void ShipAndBalloonParkOrTravelAndAdvanceTheirState()
    {
        Scene(false);
        List<GameObject> path = Path(0, 20, -20);
        GameObject hull = Obj("hull"), sway = Obj("sway", hull), carrier = Obj("carrier"), basket = Obj("basket", carrier);
        FarmCargoShipManager ship = Make<FarmCargoShipManager>(Obj("ship"), s =>
        {
            s.cargoShipPathList = path;
            s.moveCargoShip_go = hull;
            s.doTweenCargoship_tran = sway.transform;
        });
        FarmBalloonManager balloon = Make<FarmBalloonManager>(Obj("balloon"), b =>
        {
            b.BalloonPathList = path;
            b.moveBalloon_go = carrier;
            b.balloon_go = basket;
        });
        // Awake parks both the ship and the balloon at the middle waypoint.
        Near(path[1].transform.position, hull.transform.position);
        Near(path[1].transform.position, carrier.transform.position);

        ship.setMoveCargoShip(1);
        balloon.setMoveBalloon(2);
        // State 1 puts the ship at the first waypoint and state 2 puts the balloon at the last
        // one, and the basket starts to sway.
        Near(path[0].transform.position, hull.transform.position);
        Near(path[2].transform.position, carrier.transform.position);
        EngineHost.Run(0.5f);
        Assert.True(basket.transform.localPosition.x > 0.01f);
        EngineHost.Run(1f);
        // After 1.5 s the ship is near the middle waypoint with state 3, and the balloon is at
        // state 0, where both it and its basket stand still.
        Assert.Equal(3, ship.stateType);
        Assert.Equal(0, balloon.stateType);
        Assert.True(Vector3.Distance(hull.transform.position, path[1].transform.position) < 20f * 2 / 30);
        Vector3 at = carrier.transform.position;
        float x = basket.transform.localPosition.x;
        EngineHost.Run(0.5f);
        Assert.Equal(at, carrier.transform.position);
        Assert.Equal(x, basket.transform.localPosition.x);

        ship.setMoveCargoShip(2);
        EngineHost.Run(1.5f);
        Assert.Equal(0, ship.stateType);
        ship.setMoveCargoShip(3);
        float y = sway.transform.localPosition.y;
        EngineHost.Run(0.5f);
        // In state 3 the hull's sway is frozen. Setting state 0 moves the hull back to the first
        // waypoint, and the sway starts again.
        Assert.Equal(y, sway.transform.localPosition.y);
        ship.setMoveCargoShip(0);
        Near(path[0].transform.position, hull.transform.position);
        EngineHost.Run(0.5f);
        Assert.NotEqual(y, sway.transform.localPosition.y);
    }
}
