/*
 * Tests UI components by building Text, image, renderer and dropdown objects, running a frame, and
 * reading the built mesh vertices, child RawImages, materials and captions. The emoji and
 * region-picker tests call back into Lua, so they start the game and its Lua state through
 * StartGame; the others only reset the engine host. Quad and Area put a character's mesh quad and
 * an icon's rectangle into the same space, so icon placement is checked by Rect equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Emoji text, link underline, gradient, non-breaking spaces, sorting, shaders, guide mask
// and the region picker.
public class UiEffectTests : IDisposable
{
    /// <summary>
    /// Emoji.Keep returns a closure that counts its calls for Emoji.Count, and OnSelectCity stores
    /// the id that the picker sends for City to read back.
    /// </summary>
    const string Main = @"
Emoji = { n = 0 }
function Emoji.Keep() return function() Emoji.n = Emoji.n + 1 end end
function Emoji.Count() return Emoji.n end
PlayerModel = {}
function PlayerModel.OnSelectCity(id) PlayerModel.city = id end
function PlayerModel.City() return PlayerModel.city end
";

    public void Dispose() { EngineHost.Reset(); }

    static void StartGame()
    {
        // FreshGame clears the facade before LuaTestHost starts Lua, so each test gets a new
        // AppFacade with its own managers.
        StartTests.FreshGame();
        LuaTestHost.Start(Main);
        AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource);
    }

    static Text NewText(string name, string text, int size)
    {
        Text t = new GameObject(name, typeof(RectTransform)).AddComponent<Text>();
        t.fontSize = size;
        t.text = text;
        return t;
    }

    // The character's quad in the text's mesh, and an icon's area in the text's space.
    static Rect Quad(Text t, int c)
    {
        // Each character takes four built vertices; index c*4 is read as the top-left corner and
        // c*4+2 as the bottom-right. The Rect is built from the left x, the bottom y, and the
        // width and height between the two.
        Vector3 tl = t.builtVertices[c * 4].position, br = t.builtVertices[c * 4 + 2].position;
        return new Rect(tl.x, br.y, br.x - tl.x, tl.y - br.y);
    }

    static Rect Area(RawImage image)
    {
        // The rect is relative to the pivot, so adding localPosition moves it into the parent
        // text's space, where Quad's vertices are.
        Rect r = image.rectTransform.rect;
        Vector3 p = image.rectTransform.localPosition;
        return new Rect(p.x + r.xMin, p.y + r.yMin, r.width, r.height);
    }

    // ---- emoji text ----

    static EmojiTextManager Emoji(out Text chat, out Texture2D atlas)
    {
        StartGame();
        chat = NewText("Chat", "", 20);
        // A 96x32 atlas holds three icons side by side, so tag {n} uses uv x (n-1)/3: {1} gives 0,
        // {2} gives 1/3 and {3} gives 2/3, each 1/3 wide.
        atlas = new Texture2D(96, 32);
        return new GameObject("Emoji").AddComponent<EmojiTextManager>();
    }

    [Fact]
    public void TagsBecomeEmSpacesEachUnderAnAtlasIcon()
    {
        EmojiTextManager manager = Emoji(out Text chat, out Texture2D atlas);
        LuaFunction done = (LuaFunction)Util.CallMethod("Emoji", "Keep")[0];

        manager.SetUITextThatHasIconByAtlas(chat.transform, "a{1}b{2}", atlas, 0, done);
        EngineHost.Step();

        Assert.Equal("a\u2001b\u2001", chat.text);
        RawImage[] icons = chat.GetComponentsInChildren<RawImage>();
        Assert.Equal(2, icons.Length);
        Assert.Equal(Quad(chat, 1), Area(icons[0]));
        Assert.Equal(Quad(chat, 3), Area(icons[1]));
        Assert.Same(atlas, icons[1].texture);
        Assert.Equal(new Rect(0f, 0f, 1 / 3f, 1f), icons[0].uvRect);
        Assert.Equal(new Rect(1 / 3f, 0f, 1 / 3f, 1f), icons[1].uvRect);
        Assert.Equal(1L, Util.CallMethod("Emoji", "Count")[0]);
        Assert.Equal(2, manager.GetEmojiCount("{}x{12}{3"));

        // With no text given, the text becomes one em space per atlas icon, three here, and the
        // icons follow atlas order.
        manager.SetUITextAllIconByAtlas(chat.transform, atlas, null);
        EngineHost.Step();

        Assert.Equal("\u2001\u2001\u2001", chat.text);
        icons = chat.GetComponentsInChildren<RawImage>();
        Assert.Equal(new[] { 0f, 1 / 3f, 2 / 3f }, icons.Select(i => i.uvRect.x));
        Assert.Equal(Quad(chat, 2), Area(icons[2]));
    }

    [Fact]
    public void ScalePadsTagsAndWidthLimitOrUnknownTagLeaveIconsOut()
    {
        EmojiTextManager manager = Emoji(out Text chat, out Texture2D atlas);

        // Scale 4: icons two characters large, the second after the first tag's padding space.
        manager.SetUITextThatHasIconByAtlas(chat.transform, "a{1}b{2}", atlas, 4);
        // Worked example: each tag gets an em space plus a padding space, so the second em space
        // moves to index 4. Its icon is 40x40 at font size 20, with its rect starting 10 below the
        // em quad's bottom.
        EngineHost.Step();
        Assert.Equal("a\u2001 b\u2001 ", chat.text);
        RawImage[] icons = chat.GetComponentsInChildren<RawImage>();
        Rect em = Quad(chat, 4);
        Assert.Equal(new Rect(em.x, em.y - 10f, 40f, 40f), Area(icons[1]));

        // Width 60 from the left edge takes the icon at the third character, not the sixth.
        manager.SetUITextThatHasIconByAtlas(chat.transform, "ab{3}cd{1}", atlas, 0, null, 60f);
        // "ab{3}cd{1}" gives em spaces at indexes 2 and 5, and the 60-unit width keeps only the
        // first, with the uv x 2/3 of tag {3}.
        EngineHost.Step();
        icons = chat.GetComponentsInChildren<RawImage>();
        Assert.Single(icons);
        Assert.Equal(Quad(chat, 2), Area(icons[0]));
        Assert.Equal(2 / 3f, icons[0].uvRect.x);

        // An unknown tag stays as typed with no icon; the known tag after it keeps its place.
        manager.SetUITextThatHasIconByAtlas(chat.transform, "x{9}{2}", atlas);
        EngineHost.Step();
        Assert.Empty(EngineHost.Exceptions);
        // "{9}" stays as three literal characters, so the em space for {2} lands at index 4 and is
        // the only icon.
        Assert.Equal("x{9}\u2001", chat.text);
        icons = chat.GetComponentsInChildren<RawImage>();
        Assert.Single(icons);
        Assert.Equal(Quad(chat, 4), Area(icons[0]));
    }

    // ---- link underline ----

    [Fact]
    public void LinkUnderlineIsAsWideAsTheText()
    {
        EngineHost.Reset();
        GameObject link = new GameObject("Link", typeof(RectTransform));
        Text text = NewText("Text", "Privacy", 10);
        text.transform.SetParent(link.transform, false);
        link.AddComponent<LinkButton>();
        // The Underline child gets one underscore per character of "Privacy", seven here, and is
        // placed 5 units below the text.
        EngineHost.Step();

        Text line = text.transform.Find("Underline").GetComponent<Text>();
        Assert.Equal("_______", line.text);
        Assert.Equal(Vector3.down * 5, line.transform.localPosition);
    }

    // ---- gradient ----

    [Fact]
    public void GradientRunsFromBottomToTopColour()
    {
        EngineHost.Reset();
        Text text = NewText("Title", "ab\ncd", 10);
        Gradient g = text.gameObject.AddComponent<Gradient>();
        g.topColor = new Color32(255, 0, 0, 255);
        g.bottomColor = new Color32(0, 0, 255, 255);
        // Forces the mesh to rebuild so the Gradient's vertex colours are present in
        // builtVertices.
        Canvas.ForceUpdateCanvases();

        Color32 mid = Color32.Lerp(g.bottomColor, g.topColor, 0.5f);
        Assert.Equal(g.topColor, text.builtVertices[0].color);
        // For the two-line text, vertex 0 (top of the first line) takes the top colour, and vertex
        // 3 takes the colour halfway between bottom and top. The last vertex (bottom of the second
        // line) takes the bottom colour.
        Assert.Equal(mid, text.builtVertices[3].color);
        Assert.Equal(g.bottomColor, text.builtVertices.Last().color);

        foreach (float c in new[] { 0f, 1f })
        {
            g.center = c;
            // Marks the mesh for rebuild so the new center is used; center 0 gives every vertex
            // the bottom colour and center 1 every vertex the top colour.
            text.SetVerticesDirty();
            Canvas.ForceUpdateCanvases();
            Assert.All(text.builtVertices, v => Assert.Equal(c == 0f ? g.bottomColor : g.topColor, v.color));
        }
    }

    // ---- non-breaking spaces ----

    [Fact]
    public void SpacesBecomeNonBreakingAtStartAndOnChange()
    {
        EngineHost.Reset();
        Text text = NewText("Name", "Old Farm", 10);
        text.gameObject.AddComponent<NonBreakingSpaceTextComponent>();
        EngineHost.Step();
        Assert.Equal("Old\u00A0Farm", text.text);

        // After start the conversion happens on assignment with no frame step, and each space is
        // replaced separately, so two spaces give two U+00A0.
        text.text = "New  Farm";
        Assert.Equal("New\u00A0\u00A0Farm", text.text);
    }

    // ---- sorting, shaders, guide mask ----

    [Fact]
    public void DepthShaderAndMaskSettingsReachTheirTargets()
    {
        EngineHost.Reset();
        UIDepth ui = new GameObject("Panel").AddComponent<UIDepth>();
        ui.order = 7;
        UIDepth fx = new GameObject("Fx").AddComponent<UIDepth>();
        fx.isUI = false;
        fx.order = 3;
        MeshRenderer mesh = new GameObject("Crop").AddComponent<MeshRenderer>();
        mesh.transform.SetParent(fx.transform);
        SkinnedMeshRenderer skin = new GameObject("Cow").AddComponent<SkinnedMeshRenderer>();
        skin.transform.SetParent(mesh.transform);
        Material bundled = new Material(new Shader { name = "Farm/Crop" });
        mesh.sharedMaterials = new[] { bundled, new Material(new Shader { name = "Farm/Leaf" }) };
        skin.sharedMaterial = new Material(new Shader { name = "Farm/Skin" });
        fx.gameObject.AddComponent<FixShader>();
        // A UIDepth with isUI left as is gets a Canvas with overrideSorting and its order. With
        // isUI false, the order goes to every renderer below it, including the nested
        // SkinnedMeshRenderer.
        EngineHost.Step();

        Canvas canvas = ui.GetComponent<Canvas>();
        Assert.True(canvas.overrideSorting);
        Assert.Equal(7, canvas.sortingOrder);
        Assert.Equal(new[] { 3, 3 }, new[] { mesh.sortingOrder, skin.sortingOrder });
        Assert.Same(Shader.Find("Farm/Crop"), mesh.sharedMaterials[0].shader);
        Assert.Same(Shader.Find("Farm/Leaf"), mesh.sharedMaterials[1].shader);
        Assert.Same(Shader.Find("Farm/Skin"), skin.sharedMaterial.shader);
        // The renderer's slots now use the shaders found by name, while the material first
        // assigned keeps its old shader, so FixShader gives the renderer new materials rather than
        // changing that one.
        Assert.NotSame(Shader.Find("Farm/Crop"), bundled.shader);

        Image guide = new GameObject("Guide", typeof(RectTransform)).AddComponent<Image>();
        guide.material = new Material(Shader.Find("UI/GuideMask"));
        MoveMask mask = guide.gameObject.AddComponent<MoveMask>();
        mask.SetPositionAndCircle(new Vector3(1, 2, 0), 10, 20);
        mask.SetPositionAndCircle2(new Vector3(3, 4, 0), 30, 40);
        // SetCircle overwrites only the first pair of radii (10, 20 becomes 11, 21), leaving the
        // second pair and both centres as set; centres are stored with z and w at 0.
        mask.SetCircle(11, 21);
        Material m = guide.material;
        Assert.Equal(new Vector4(1, 2, 0, 0), m.GetVector("_Center"));
        Assert.Equal(new Vector4(3, 4, 0, 0), m.GetVector("_Center2"));
        Assert.Equal(new[] { 11f, 21f, 30f, 40f }, new[] { m.GetFloat("_RadiusStart"), m.GetFloat("_RadiusEnd"), m.GetFloat("_RadiusStart2"), m.GetFloat("_RadiusEnd2") });
    }

    // ---- region picker ----

    static FarmregionPanel Picker()
    {
        StartGame();
        new GameObject("Canvas", typeof(RectTransform));
        GameObject go = new GameObject("FarmregionPanel");
        // The object stays inactive while the fields are assigned, because Unity defers Awake and
        // OnEnable of a component added to an inactive object until it is activated.
        go.SetActive(false);
        FarmregionPanel panel = go.AddComponent<FarmregionPanel>();
        panel.AddressDropdown_1 = Dropdown(go, "province");
        panel.AddressDropdown_2 = Dropdown(go, "city");
        panel.returnMask_btn = new GameObject("mask").AddComponent<Button>();
        panel.return_btn = new GameObject("return").AddComponent<Button>();
        panel.confirm_btn = new GameObject("confirm").AddComponent<Button>();
        go.SetActive(true);
        return panel;
    }

    static Dropdown Dropdown(GameObject parent, string name)
    {
        Dropdown d = new GameObject(name).AddComponent<Dropdown>();
        d.transform.SetParent(parent.transform);
        // The panel reads the selected names from these captions, so each dropdown needs a caption
        // Text.
        d.captionText = NewText("Label", "", 10);
        return d;
    }

    static string[] Names(Dropdown d) { return d.options.Select(o => o.text).ToArray(); }

    [Fact]
    public void PickerLoadsProvincesAndCitiesAndSendsTheCityId()
    {
        FarmregionPanel panel = Picker();
        Assert.Equal(new[] { "北京", "广东", "浙江" }, Names(panel.AddressDropdown_1));
        Assert.Equal(new[] { "北京市" }, Names(panel.AddressDropdown_2));
        Assert.Equal("北京", panel.AddressDropdown_1.captionText.text);

        // Changing the province refills the city list and selects its first city. The city picked
        // at index 2 is therefore dropped when the province changes to index 2, whose first city
        // is "杭州". Confirm then sends "302" as a string to OnSelectCity and hides the panel.
        panel.AddressDropdown_1.value = 1;
        Assert.Equal(new[] { "广州", "深圳", "珠海" }, Names(panel.AddressDropdown_2));
        Assert.Equal("广州", panel.AddressDropdown_2.captionText.text);
        panel.AddressDropdown_2.value = 2;
        panel.AddressDropdown_1.value = 2;
        Assert.Equal("杭州", panel.AddressDropdown_2.captionText.text);
        panel.AddressDropdown_2.value = 1;
        panel.confirm_btn.onClick.Invoke();

        Assert.Equal("302", Util.CallMethod("PlayerModel", "City")[0]);
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void UnknownCaptionPromptsAndReturnOrMaskClose()
    {
        FarmregionPanel panel = Picker();
        // Confirm checks the captions by name, so an unknown city caption and then an unknown
        // province caption each show a hint. No id reaches Lua and the panel stays open.
        panel.AddressDropdown_2.captionText.text = "火星";
        panel.confirm_btn.onClick.Invoke();
        panel.AddressDropdown_1.captionText.text = "火星";
        panel.confirm_btn.onClick.Invoke();

        Text[] hints = HintManagerPanel.Instance.GetComponentsInChildren<Text>(true);
        Assert.Contains(hints, t => t.text == "请选择一个市");
        Assert.Contains(hints, t => t.text == "请选择一个省");
        Assert.Null(Util.CallMethod("PlayerModel", "City")[0]);
        Assert.True(panel.gameObject.activeSelf);

        // Both the mask button and the return button hide the panel; it is shown again in between
        // so the second button is tested on its own.
        panel.returnMask_btn.onClick.Invoke();
        Assert.False(panel.gameObject.activeSelf);
        panel.gameObject.SetActive(true);
        panel.return_btn.onClick.Invoke();
        Assert.False(panel.gameObject.activeSelf);
    }
}
