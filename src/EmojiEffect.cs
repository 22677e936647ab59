using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Added by EmojiTextManager to a Text. Shows atlas icons over the text's em-space placeholders: on
/// the Text's next mesh rebuild, each item gets one RawImage child cut from the atlas by its
/// atlasRect and laid over the character at its pos (moved on by the padding spaces that scale adds
/// after every tag), scale/2 characters large (one at least). Icons reaching past limitWidth from
/// the text's left edge stay hidden. The Lua function is called once the icons are placed.
/// </summary>
public class EmojiEffect : BaseMeshEffect
{
    Texture atlas;
    List<EmojiItem> items;
    int scale;
    LuaFunction func;
    float limitWidth;
    bool pending;
    readonly List<RawImage> images = new List<RawImage>();

    public void SetEmojiByEmojiRawImage(Texture atlas, List<EmojiItem> items, int scale, LuaFunction func, float limitWidth)
    {
        this.atlas = atlas;
        this.items = items;
        this.scale = scale;
        this.func = func;
        this.limitWidth = limitWidth;
        pending = true;
        graphic.SetVerticesDirty();
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || !pending) return;
        pending = false;
        int count = vh.currentVertCount;
        UIVertex v = new UIVertex();
        float left = float.MaxValue;
        for (int i = 0; i < count; i++)
        {
            vh.PopulateUIVertex(ref v, i);
            left = Mathf.Min(left, v.position.x);
        }
        int padding = Mathf.Max(0, scale / 2 - 1);
        int size = Mathf.Max(1, scale / 2);
        for (int i = 0; i < items.Count; i++)
        {
            // The character's quad runs top-left, top-right, bottom-right, bottom-left.
            int first = (items[i].pos + i * padding) * 4;
            if (first + 3 >= count) continue;
            UIVertex topLeft = new UIVertex(), topRight = new UIVertex(), bottomLeft = new UIVertex();
            vh.PopulateUIVertex(ref topLeft, first);
            vh.PopulateUIVertex(ref topRight, first + 1);
            vh.PopulateUIVertex(ref bottomLeft, first + 3);
            float width = (topRight.position.x - topLeft.position.x) * size;
            float height = (topLeft.position.y - bottomLeft.position.y) * size;
            if (topLeft.position.x + width - left > limitWidth) continue;

            RawImage image = Image(i);
            Rect r = items[i].atlasRect;
            image.texture = atlas;
            image.uvRect = new Rect(r.x / atlas.width, r.y / atlas.height, r.width / atlas.width, r.height / atlas.height);
            RectTransform rt = image.rectTransform;
            rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(width, height);
            rt.localScale = Vector3.one;
            rt.localPosition = new Vector3(topLeft.position.x + width / 2f, (topLeft.position.y + bottomLeft.position.y) / 2f, 0f);
            image.gameObject.SetActive(true);
        }
        if (func != null) func.Call();
    }

    // The i-th icon, made the first time it is needed and kept as a child of the text.
    RawImage Image(int i)
    {
        while (images.Count <= i)
        {
            GameObject go = new GameObject("emoji" + images.Count, typeof(RectTransform));
            go.transform.SetParent(transform, false);
            RawImage image = go.AddComponent<RawImage>();
            go.SetActive(false);
            images.Add(image);
        }
        return images[i];
    }
}
