/*
 * Tests the drag, hover, repeat-button, input and spin components of the farm UI against a Lua
 * state in which every global ending in Ctrl records its calls as text. The constructor starts Lua
 * with that recorder, adds a ResourceManager and an orthographic UI camera, and creates a fresh
 * canvas. Ui, Item, Ghost and Band build object trees under that canvas by path. Send and its
 * wrappers play the EventSystem's part by moving the mouse and calling the handlers directly. Most
 * tests compare the text read through Calls() with the calls the component should have made.
 */
using System;
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// ItemDrag, ItemGlide, RepeatButtonCtrl, InputCtrl/FixInputField and SpinWithMouse on
// panels built as the prefabs hold them. Every *Ctrl call reaching Lua is logged as text.
public class InputTests : IDisposable
{
    /// <summary>
    /// The __index hook on _G runs only for missing globals, and only names ending in Ctrl get a
    /// table; rawset caches that table so later lookups skip the hook. Every field of that table is
    /// a recording function, so LandCtrl.GetReadPlant(1002) is logged as exactly that text. Each
    /// argument goes through tostring with the " (UnityEngine.GameObject)" suffix removed, so a
    /// GameObject named FodderItem shows as FodderItem. Rec.Take joins the entries with single
    /// spaces and clears the log.
    /// </summary>
    const string MainLua = @"
Rec = {log = {}}
function Main() end
function Rec.Take() local s = table.concat(Rec.log, ' ') Rec.log = {} return s end
local function show(v) return (tostring(v):gsub(' %(UnityEngine%.GameObject%)', '')) end
setmetatable(_G, {__index = function(_, ctrl)
  if type(ctrl) ~= 'string' or not ctrl:match('Ctrl$') then return nil end
  local m = setmetatable({}, {__index = function(_, f)
    return function(...)
      local t = table.pack(...)
      for i = 1, t.n do t[i] = show(t[i]) end
      Rec.log[#Rec.log + 1] = ctrl .. '.' .. f .. '(' .. table.concat(t, ',', 1, t.n) .. ')'
    end end})
  rawset(_G, ctrl, m) return m end})
";

    /// <summary>
    /// Passed as pressEventCamera on every event that Send builds.
    /// </summary>
    readonly Camera cam;
    /// <summary>
    /// Root of every object the helpers make; xUnit builds a new class instance for each test, so
    /// each test gets a fresh canvas.
    /// </summary>
    readonly Transform canvas;

    public InputTests()
    {
        LuaTestHost.Start(MainLua);
        // GameObject.Find must return this object once Lua has started, or AddComponent throws.
        GameObject.Find("GameXyFarmManager").AddComponent<ResourceManager>();
        // Orthographic UI camera: one world unit a screen pixel, screen (0,0) at world (0,0).
        cam = new GameObject("UICamera").AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = 360;
        // z -100 keeps the camera in front of the UI objects, which sit at z 0.
        cam.transform.position = new Vector3(640, 360, -100);
        canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
    }

    public void Dispose()
    {
        // Exceptions raised inside engine callbacks during the test fail it here, before
        // EngineHost.Reset runs.
        Assert.Empty(EngineHost.Exceptions);
        EngineHost.Reset();
    }

    /// <summary>
    /// Each read empties the log, so an assertion sees only the calls made since the previous read,
    /// and "" means none.
    /// </summary>
    static string Calls() { return (string)Util.CallMethod("Rec", "Take")[0]; }

    // The objects of a path under the canvas (made where missing), with components on the last.
    GameObject Ui(string path, params Type[] components)
    {
        // Walks the path one name at a time with Transform.Find on direct children, so Ui("A/B/C")
        // after Ui("A/B") reuses A and B. New nodes get a RectTransform and are parented with
        // worldPositionStays false.
        Transform t = canvas;
        foreach (string n in path.Split('/'))
        {
            Transform c = t.Find(n);
            if (c == null) { c = new GameObject(n, typeof(RectTransform)).transform; c.SetParent(t, false); }
            t = c;
        }
        // Components go only on the last node and are added again on every call with the same
        // path, so each path is given its components once.
        foreach (Type type in components) t.gameObject.AddComponent(type);
        return t.gameObject;
    }

    GameObject Item(string path, Vector3 at, params Type[] scripts)
    {
        // Each item has an Image plus Text and Image children; the Text child is the one the land
        // drag test expects to be hidden during the drag and shown after it. The position is set
        // in world space after the tree exists.
        GameObject go = Ui(path, typeof(Image));
        foreach (Type type in scripts) go.AddComponent(type);
        Ui(path + "/Text");
        Ui(path + "/Image");
        go.transform.position = at;
        return go;
    }

    void Band()
    {
        // The drag tests start their items between these markers, at y 250 to 300, and drop them
        // at y 650, above both, when a drag should leave the list.
        Ui("Up_Right").transform.position = new Vector3(300, 600, 0);
        Ui("Down_Left").transform.position = new Vector3(900, 100, 0);
    }

    GameObject Ghost(string panel)
    {
        // MouseImage is the drag ghost. The tests read its sprite and position, and they assert
        // that it still has this name after each drop.
        GameObject ghost = Ui(panel + "/MouseImage", typeof(Image), typeof(CanvasGroup));
        Ui(panel + "/MouseImage/Image");
        Ui(panel + "/MouseImage/Tips", typeof(CanvasGroup));
        return ghost;
    }

    static void Lock(GameObject item)
    {
        // The ChangeGray material name is how the tests mark an item as locked: locked items
        // neither move when dragged nor send anything when tapped.
        item.GetComponent<Image>().material = new Material(Shader.Find("UI/Default")) { name = "ChangeGray" };
    }

    // As the EventSystem: the pointer moves to (x, y) and the handlers of enabled components get the event.
    void Send<T>(GameObject go, float x, float y, Action<T, PointerEventData> call) where T : IEventSystemHandler
    {
        // Input.mousePosition is set as well as the event position, so code that reads the mouse
        // directly sees the same point as the event.
        Input.mousePosition = new Vector3(x, y, 0);
        var data = new PointerEventData(null) { position = new Vector2(x, y), pressEventCamera = cam };
        foreach (T h in go.GetComponents<T>())
        {
            // Only active, enabled components receive the event, as with the EventSystem; the cast
            // through object assumes each handler is a Behaviour.
            if (((Behaviour)(object)h).isActiveAndEnabled) call(h, data);
        }
    }

    void Drag(GameObject item, params float[] xy)
    {
        // The first xy pair begins the drag, each later pair is one OnDrag, and the last pair also
        // ends it. Drag(item, 500, 300, 500, 650) begins at (500, 300), then drags to and ends at
        // (500, 650). With a single pair, no OnDrag is sent and the drag ends where it began.
        Send<IBeginDragHandler>(item, xy[0], xy[1], (h, d) => h.OnBeginDrag(d));
        for (int i = 2; i < xy.Length; i += 2) Send<IDragHandler>(item, xy[i], xy[i + 1], (h, d) => h.OnDrag(d));
        int e = xy.Length - 2;
        Send<IEndDragHandler>(item, xy[e], xy[e + 1], (h, d) => h.OnEndDrag(d));
    }

    /// <summary>
    /// Hover and press events are all sent at (0, 0), and the glide tests place every item at the
    /// origin.
    /// </summary>
    void Enter(GameObject go) { Send<IPointerEnterHandler>(go, 0, 0, (h, d) => h.OnPointerEnter(d)); }
    void Exit(GameObject go) { Send<IPointerExitHandler>(go, 0, 0, (h, d) => h.OnPointerExit(d)); }
    void Down(GameObject go) { Send<IPointerDownHandler>(go, 0, 0, (h, d) => h.OnPointerDown(d)); }
    void Up(GameObject go) { Send<IPointerUpHandler>(go, 0, 0, (h, d) => h.OnPointerUp(d)); }

    // ---- ItemDrag ----

    [Fact]
    public void DraggingASeedOutOfTheLandListPlacesItsGhostAndPutsItBack()
    {
        // The ScrollRect's content is assigned only after Item has created the Content node under
        // Viewport.
        GameObject list = Ui("LandPanel/ShowPlant", typeof(ScrollRect), typeof(CanvasGroup));
        GameObject ghost = Ghost("LandPanel");
        Band();
        GameObject seed = Item("LandPanel/ShowPlant/Viewport/Content/1002", new Vector3(500, 300, 0), typeof(ItemDrag));
        list.GetComponent<ScrollRect>().content = (RectTransform)seed.transform.parent;
        EngineHost.Step();

        Send<IBeginDragHandler>(seed, 500, 300, (h, d) => h.OnBeginDrag(d));
        // On begin drag, the id 1002 matches the seed's name, the ghost loads the icon_1002
        // sprite, and the list stops blocking raycasts.
        Assert.Equal("LandCtrl.ChangeCameraSate() LandCtrl.GetReadPlant(1002)", Calls());
        Assert.Equal("icon_1002", ghost.GetComponent<Image>().sprite.name);
        Assert.False(list.GetComponent<CanvasGroup>().blocksRaycasts);

        // Inside the list the drag scrolls it and the ghost stays on the seed.
        Send<IDragHandler>(seed, 500, 250, (h, d) => h.OnDrag(d));
        Assert.Equal(new Vector3(500, 250, 0), seed.transform.position);
        Assert.Equal(seed.transform.position, ghost.transform.position);
        // Past the list the ghost follows the pointer.
        Send<IDragHandler>(seed, 520, 650, (h, d) => h.OnDrag(d));
        Assert.Equal(new Vector3(520, 650, 0), ghost.transform.position);
        Assert.False(seed.transform.Find("Text").gameObject.activeSelf);

        // With the list's group faded to alpha 0 when the seed is dropped, the drop is also
        // expected to close the panel.
        list.GetComponent<CanvasGroup>().alpha = 0;
        Send<IEndDragHandler>(seed, 520, 650, (h, d) => h.OnEndDrag(d));
        Assert.Equal("LandCtrl.RestoreCameraSate() LandCtrl.GetReadPlant() LandCtrl.Close()", Calls());
        Assert.Equal("MouseImage", ghost.name);
        Assert.True(list.GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.True(seed.transform.Find("Text").gameObject.activeSelf);
        Assert.Equal(1f, seed.GetComponent<Image>().color.a);
    }

    [Fact]
    public void FactoryDropProducesOnlyOutsideTheListAndLockedItemsDoNotDrag()
    {
        Ui("FactoryPanel/ShowProduce", typeof(CanvasGroup));
        Ui("FactoryPanel/ShowProduce/ScrollView", typeof(ScrollRect));
        GameObject ghost = Ghost("FactoryPanel");
        Band();
        GameObject item = Item("FactoryPanel/ShowProduce/ScrollView/Viewport/Content/1001", new Vector3(500, 300, 0), typeof(ItemDrag));
        GameObject locked = Item("FactoryPanel/ShowProduce/ScrollView/Viewport/Content/2002", new Vector3(600, 300, 0), typeof(ItemDrag));
        Lock(locked);
        EngineHost.Step();

        // The drop at (500, 650) is above the Up_Right marker and outside the list, so it requests
        // production of item 1001.
        Drag(item, 500, 300, 500, 650);
        Assert.Equal("FactoryCtrl.C2SBuildingProductItemReq(1001)", Calls());
        // "Icon_1001" finds icon_1001 whatever the case, as in Unity.
        Assert.Equal("icon_1001", ghost.GetComponent<Image>().sprite.name);
        Assert.Equal("MouseImage", ghost.name);
        // A later drag that stays in the list only scrolls it.
        Drag(item, 500, 300, 500, 280);
        Assert.Equal("", Calls());

        // The locked item sends nothing and stays where it was, and the ghost keeps its name.
        Drag(locked, 600, 300, 600, 650);
        Assert.Equal("", Calls());
        Assert.Equal("MouseImage", ghost.name);
        Assert.Equal(new Vector3(600, 300, 0), locked.transform.position);
    }

    [Fact]
    public void FeedingItemFollowsThePointerAndReturns()
    {
        // The fodder carries its own CanvasGroup. It should stop blocking raycasts while it
        // follows the pointer, then return to (400, 100) with raycasts blocked again.
        GameObject fodder = Item("AnimalFeedingPanel/ShowProduce/FodderItem", new Vector3(400, 100, 0), typeof(CanvasGroup), typeof(ItemDrag));
        EngineHost.Step();

        Send<IBeginDragHandler>(fodder, 400, 100, (h, d) => h.OnBeginDrag(d));
        Send<IDragHandler>(fodder, 700, 300, (h, d) => h.OnDrag(d));
        Assert.Equal(new Vector3(700, 300, 0), fodder.transform.position);
        Assert.False(fodder.GetComponent<CanvasGroup>().blocksRaycasts);
        Send<IEndDragHandler>(fodder, 700, 300, (h, d) => h.OnEndDrag(d));
        Assert.Equal(new Vector3(400, 100, 0), fodder.transform.position);
        Assert.True(fodder.GetComponent<CanvasGroup>().blocksRaycasts);
    }

    // ---- ItemGlide ----

    [Fact]
    public void HoveringAndTappingALandSeedReachLandCtrl()
    {
        Ui("LandPanel/ShowPlant", typeof(CanvasGroup));
        // With a GuidePanel under the canvas, entering the seed logs Guide22 before ShowTips.
        Ui("GuidePanel");
        GameObject seed = Item("LandPanel/ShowPlant/Viewport/Content/1001", Vector3.zero, typeof(ItemGlide));
        EngineHost.Step();

        Enter(seed);
        Assert.Equal("LandCtrl.Guide22(1001) LandCtrl.ShowTips(1001)", Calls());
        Exit(seed);
        Assert.Equal("LandCtrl.HideTips(1001)", Calls());
        // A tap is Down, one frame, then Up; ClickCrop carries the id from the seed's name.
        Down(seed);
        EngineHost.Step();
        Up(seed);
        Assert.Equal("LandCtrl.ClickCrop(1001)", Calls());
    }

    [Fact]
    public void FactoryHoverPicksTipsOrGatherAndStorageSendsNoRequest()
    {
        GameObject product = Item("FactoryPanel/ShowProduce/ScrollView/Viewport/Content/2001", Vector3.zero, typeof(ItemGlide));
        // Slot0 has no ItemGlide and takes no events; Slot1 is faded to alpha 0 below, and Slot2
        // stays visible.
        Item("FactoryPanel/Queue/Slots/Slot0", Vector3.zero);
        GameObject faded = Item("FactoryPanel/Queue/Slots/Slot1", Vector3.zero, typeof(ItemGlide));
        GameObject ready = Item("FactoryPanel/Queue/Slots/Slot2", Vector3.zero, typeof(ItemGlide));
        GameObject stored = Item("FactoryPanel/Storage/3001", Vector3.zero, typeof(ItemGlide));
        faded.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        EngineHost.Step();

        Enter(product);
        Exit(product);
        Enter(ready);
        Enter(faded);
        // Entering the visible Slot2 requests a gather with 2, its slot number, and the faded
        // Slot1 sends nothing. Further down, tapping a stored item sends no production request.
        Assert.Equal("FactoryCtrl.ShowTips(2001) FactoryCtrl.HideTips() FactoryCtrl.C2SBuildingGatherReq(2)", Calls());

        Down(product);
        EngineHost.Step();
        Up(product);
        Down(stored);
        EngineHost.Step();
        Up(stored);
        Assert.Equal("FactoryCtrl.C2SBuildingProductItemReq(2001)", Calls());
    }

    [Fact]
    public void FeedingHoverFollowsFodderStateAndOnlyQuickStillUnlockedPressesClick()
    {
        Ui("AnimalFeedingPanel/Head/AnimalFeedingName", typeof(Text)).GetComponent<Text>().text = "鸡舍";
        GameObject fodder = Item("AnimalFeedingPanel/ShowProduce/FodderItem", Vector3.zero, typeof(CanvasGroup), typeof(ItemGlide));
        GameObject egg = Item("AnimalFeedingPanel/ShowProduce/EggProduction", Vector3.zero, typeof(ItemGlide));
        GameObject empty = Item("AnimalFeedingPanel/ShowProduce/SlotNull", Vector3.zero, typeof(ItemGlide));
        EngineHost.Step();

        // The egg and the empty slot are each entered twice, before and after the fodder stops
        // blocking raycasts, and the expected log has one request for each. The fodder's tips
        // carry its name and 102001, and leaving the fodder hides them.
        Enter(fodder);
        Enter(egg);
        Enter(empty);
        fodder.GetComponent<CanvasGroup>().blocksRaycasts = false;
        Enter(egg);
        Enter(empty);
        Exit(fodder);
        Assert.Equal("AnimalFeedingCtrl.ShowTips(FodderItem,102001) AnimalFeedingCtrl.C2SBuildingGatherReq(EggProduction) "
            + "AnimalFeedingCtrl.C2SBuildingProductItemReq(SlotNull) AnimalFeedingCtrl.HideTips()", Calls());

        // Two presses are expected to end with no click: one held for 1.2 s, and one during which
        // the item moves 5 units.
        Down(fodder);
        EngineHost.Run(1.2f);
        Up(fodder);
        Down(fodder);
        EngineHost.Step();
        fodder.transform.position = new Vector3(5, 0, 0);
        EngineHost.Step();
        Up(fodder);
        Assert.Equal("", Calls());

        // A quick press with the item unmoved feeds.
        Down(fodder);
        EngineHost.Step();
        Up(fodder);
        Assert.Equal("AnimalFeedingCtrl.ClickFeed()", Calls());

        // Building the path with the name FodderItem would make Ui reuse the existing fodder, so
        // the item is built as LockedFodder and renamed; even with that name, a locked item sends
        // nothing.
        GameObject locked = Item("AnimalFeedingPanel/ShowProduce/LockedFodder", Vector3.zero, typeof(ItemGlide));
        locked.name = "FodderItem";
        Lock(locked);
        EngineHost.Step();
        Down(locked);
        EngineHost.Step();
        Up(locked);
        Assert.Equal("", Calls());
    }

    // ---- RepeatButtonCtrl ----

    [Fact]
    public void HoldingAddRepeatsAfterTheDelayAndReleaseStops()
    {
        GameObject add = Ui("SellPanel/AddBtn", typeof(RepeatButtonCtrl));
        GameObject minus = Ui("SellPanel/MinusBtn", typeof(RepeatButtonCtrl));
        EngineHost.Step();

        // The add button sends nothing during the first 0.9 s, logs five calls by 2.0 s in total,
        // and logs none after release; holding minus for 1.1 s logs one call. Splitting on spaces
        // counts the calls because calls without arguments contain no spaces.
        Down(add);
        EngineHost.Run(0.9f);
        Assert.Equal("", Calls());
        EngineHost.Run(1.1f);
        Assert.Equal(5, Calls().Split(' ').Length);
        Up(add);
        EngineHost.Run(1.5f);
        Assert.Equal("", Calls());

        Down(minus);
        EngineHost.Run(1.1f);
        Up(minus);
        Assert.Equal("SellCtrl.ItemNumMinus()", Calls());
    }

    // ---- InputCtrl and FixInputField ----

    [Fact]
    public void EndEditSendsTheNameWithoutEmojiAndClears()
    {
        GameObject field = Ui("AnimalFeedingPanel/NameInput", typeof(InputField), typeof(InputCtrl), typeof(FixInputField));
        InputField input = field.GetComponent<InputField>();
        EngineHost.Step();

        // FixInputField strips the emoji as soon as the text is set, before the edit ends, and
        // plain text with a space is kept.
        input.text = "小花😀❤️";
        Assert.Equal("小花", input.text);
        input.text = "Bob 2";
        Assert.Equal("Bob 2", input.text);
        // onEndEdit is called directly; under AnimalFeedingPanel it sends the nickname and then
        // empties the field.
        field.GetComponent<InputCtrl>().onEndEdit();
        Assert.Equal("AnimalFeedingCtrl.ChangeNicknamee(Bob 2)", Calls());
        Assert.Equal("", input.text);
    }

    [Fact]
    public void EndEditGoesToThePetPanelOrNowhere()
    {
        GameObject field = Ui("PlayerInfoMisPanel/NameInput", typeof(InputField), typeof(InputCtrl));
        InputField input = field.GetComponent<InputField>();
        EngineHost.Step();

        input.text = "Rex";
        field.GetComponent<InputCtrl>().onEndEdit();
        Assert.Equal("PlayerInfoMisCtrl.ChangePetName(Rex)", Calls());

        // The field is moved to the canvas root first so that it survives the panel's destruction.
        // With no known panel above it, ending the edit sends nothing but still clears the text.
        field.transform.SetParent(canvas, false);
        UnityEngine.Object.DestroyImmediate(canvas.Find("PlayerInfoMisPanel").gameObject);
        input.text = "Max";
        field.GetComponent<InputCtrl>().onEndEdit();
        Assert.Equal("", Calls());
        Assert.Equal("", input.text);
    }

    // ---- SpinWithMouse ----

    [Fact]
    public void HeldLeftButtonWithMouseMovementSpinsThePet()
    {
        // The pet is a Pet object under a PetShowCamera root, apart from the canvas, and
        // SpinWithMouse sits on PetShowPanel.
        GameObject pet = new GameObject("Pet");
        pet.transform.SetParent(new GameObject("PetShowCamera").transform, false);
        Ui("PetShowPanel", typeof(SpinWithMouse));
        EngineHost.Step();

        // Mouse X stays at 2 for the rest of the test, so the left button alone decides whether
        // the pet turns. Without the button it stays at 0; with the button it reaches 340, which
        // eulerAngles reports for a turn of −20 degrees. After release it does not turn further.
        Input.SetAxis("Mouse X", 2);
        EngineHost.Step(0.1f);
        Assert.Equal(0f, pet.transform.eulerAngles.y, 3);
        Input.SetMouseButton(0, true);
        EngineHost.Step(0.1f);
        Assert.Equal(340f, pet.transform.eulerAngles.y, 3);
        Input.SetMouseButton(0, false);
        EngineHost.Step(0.1f);
        EngineHost.Step(0.1f);
        Assert.Equal(340f, pet.transform.eulerAngles.y, 3);
    }
}
