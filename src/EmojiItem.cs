/*
 * Holds one icon's character position in a text, plus the tag string, atlas rectangle or sprite.
 * Each constructor fills only its own arguments; other fields keep their defaults.
 */
using UnityEngine;

public class EmojiItem {
    public int pos;//GetEmojiAtPoint获得该表情在本字符串中的第几个字符位置
    public string emoji;
    public Rect atlasRect;
    public Sprite sprite;

    public EmojiItem(int p, string s)
    {
        pos = p;
        emoji = s;
    }

    public EmojiItem (int p,Rect r) {
        pos = p;
        atlasRect = r;
    }

    public EmojiItem(int p, string s, Rect r)
    {
        pos = p;
        emoji = s;
        atlasRect = r;
    }

    public EmojiItem(int p, Sprite s)
    {
        pos = p;
        sprite = s;
    }
}
