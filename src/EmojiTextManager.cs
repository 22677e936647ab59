/*
 * Swaps numeric brace tags such as "{12}" in a UI Text for a wide space, and hands each tag's
 * atlas rectangle and position to an EmojiEffect that draws the icons. The tag rectangles come
 * from an XML config that is read on first use. Each entry becomes part of a per-type dictionary
 * list, and only type 0 is used for rendering. A coroutine does the rewrite: it sets the text,
 * waits a frame, then passes the icon list to the effect. With a positive scale it sets the text a
 * second time. Awake assigns m_instance, which the XML reader relies on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System.Xml;
using LuaInterface;
using LuaFramework;
using System.Globalization;

public class EmojiTextManager : MonoBehaviour
{
    private bool m_isInit = false;

    // 表情tag标签的长宽是相同的，用EmSpace占位

    const char emSpace = '\u2001';

    // 整个大场景的manager的class

    public static EmojiTextManager m_instance;
    /// <summary>
    /// Matches "{", any run of digits (possibly none, so "{}" also matches) and "}".
    /// </summary>
    const string regexTag = "{(?<id>\\d*)}";

    public void SetUITextAllIconByAtlas(Transform textToEditTransform, Texture atlas, LuaFunction func)
    {
        // This check must run here, because normalIConTags is read as an argument before the
        // callee's own init check runs. That string concatenates every loaded tag in load order,
        // so the text shows each icon once.
        if (!m_isInit) ReadIconXml();
        SetUITextThatHasIconByAtlas(textToEditTransform, normalIConTags, atlas, 0, func, float.MaxValue);
    }


    /// <summary>
    ///  传入一个GameObject，解析表情文字，填充给Text中ee
    /// </summary>
    /// <param name="textToEdit">传入的Text</param>
    /// <param name="inputString">需要替换的文字</param>
    /// <param name="scale">大小=scale/emSpace， 2-1；4-2 ....</param>
    public void SetUITextThatHasIconByAtlas(Transform textToEditTransform, string inputString, Texture atlas, int scale = 0, LuaFunction func = null, float limitWidth = System.Single.MaxValue)
    {
        if (!m_isInit) ReadIconXml();
        StartCoroutine(mSetUITextThatHasIconByAtlas(textToEditTransform, inputString, atlas, scale, func, limitWidth)); 
    }



    /// <summary>
    ///  传入一个GameObject，解析表情文字，填充给Text中ee
    /// </summary>
    /// <param name="textToEdit">传入的Text</param>
    /// <param name="inputString">需要替换的文字</param>
    /// <param name="scale">大小=scale/emSpace， 2-1；4-2 ....</param>
    private IEnumerator mSetUITextThatHasIconByAtlas(Transform textToEditTransform, string inputString, Texture atlas,  int scale, LuaFunction func, float limitWidth)
    {

        for (int i = 0; i < textToEditTransform.childCount; i++)
        {
            textToEditTransform.GetChild(i).gameObject.SetActive(false);
        }

        Text textToEdit = textToEditTransform.GetComponent<Text>();
        var dataMap = normalIcon[0];
        if (dataMap == null)
        {
            Debug.LogError("没有填充Type为：" + 0 + "的Map");
            yield return 0;
        }
        Regex regex = new Regex(regexTag);

        List<EmojiItem> replaceEmojiList = new List<EmojiItem>();

        EmojiEffect emojiEffect = textToEdit.GetComponent<EmojiEffect>();

        if (emojiEffect == null)
        {
            emojiEffect = textToEdit.gameObject.AddComponent<EmojiEffect>();
        }

        // Both counters grow only for tags found in the map, because unknown tags hit the continue
        // before reaching them.
        int tagLength = 0;
        int tagCounter = 0;
        foreach (Match match in regex.Matches(inputString))
        {
            string tmpEmoji = match.Value;
            // A tag missing from map 0 stays as typed and gets no icon.
            Rect atlasRect;
            if (!dataMap.TryGetValue(tmpEmoji, out atlasRect)) continue;
            // Position in the replaced string, where each known tag has shrunk to one character.
            // Example "a{12}b{3}": first tag at 1-0+0=1, second at 6-4+1=3, matching "a_b_".
            int pos = match.Index - tagLength + tagCounter;
            tagLength += tmpEmoji.Length;
            tagCounter++;
            replaceEmojiList.Add(new EmojiItem(pos, tmpEmoji, atlasRect));
        }

        string emStr = emSpace.ToString();
        // Only tags present in map 0 are replaced, which keeps the text aligned with the positions
        // computed above. The lambda captures emStr, so widening emStr later changes what it
        // yields.
        MatchEvaluator knownTag = m => dataMap.ContainsKey(m.Value) ? emStr : m.Value;
        string res = regex.Replace(inputString, knownTag);
        textToEdit.text = res;

        // The text is set first, and one frame passes before the effect receives the icon list.
        yield return null;

        if (emojiEffect != null)
        {
            emojiEffect.SetEmojiByEmojiRawImage(atlas, replaceEmojiList, scale, func, limitWidth);
        }

        if (scale > 0)
        {
            // Appends scale/2 - 1 spaces. Scale 6 runs i=1,2 and adds two spaces, scale 4 adds
            // one, and scale 2 adds none. Positions in replaceEmojiList were computed for
            // one-character replacements before this widening.
            for (int i = 1; i < scale / 2; i++)
            {
                emStr += " ";
            }
            res = regex.Replace(inputString, knownTag);
            textToEdit.text = res;
        }
    }

    /// <summary>
    /// Counts every brace tag, including ones that are not in any map.
    /// </summary>
    public int GetEmojiCount(string inputString)
    {
        Regex regex = new Regex(regexTag);
        int tagCounter = 0;
        foreach (Match match in regex.Matches(inputString))
        {
            tagCounter++;
        }

        return tagCounter;
    }

#region 使用aleas图片的代码
    // 几种Icon的common集合

    List<Dictionary<string, Rect>> normalIcon = new List<Dictionary<string, Rect>>();

    void Awake()
    {
        // ReadIconXml reaches ParseNormalIcon through this static instance.
        m_instance = this;
    }

    /// <summary>
    /// 解析Icon的Xml
    /// </summary>
    private void ReadIconXml()
    {
        // The flag is set before loading, so if loading throws, later calls do not retry it.
        m_isInit = true;
        XmlNode cfgRoot = LuaHelper.GetResManager().LoadXmlStr("QQIconXml");
        foreach (XmlElement itemElement in cfgRoot)
        {
            // Packs one element as "tag|x|y|w|h|0", so every XML entry is filed under type 0.
            string tmpStr = itemElement["textTag"].InnerText + "|" + itemElement["rectX"].InnerText + "|" + itemElement["rectY"].InnerText + "|" + itemElement["rectWidth"].InnerText + "|" + itemElement["rectHeight"].InnerText + "|0";
            m_instance.ParseNormalIcon(tmpStr);
        }
    }
    string normalIConTags = string.Empty;
    /// <summary>
    /// 解析普通IconTag数据
    /// </summary>
    /// <param name="inputString"></param>
    public void ParseNormalIcon(string inputString)
    {
        string[] tempDatas = inputString.Split('|');
        /*
         * <textTag>[微笑]</textTag>
			<rectX>341</rectX>
			<rectY>1</rectY>
			<rectWidth>54</rectWidth>
			<rectHeight>27</rectHeight>
            */
        float x = float.Parse(tempDatas[1],CultureInfo.InvariantCulture);
        float y = float.Parse(tempDatas[2], CultureInfo.InvariantCulture);
        float width = float.Parse(tempDatas[3], CultureInfo.InvariantCulture);
        float height = float.Parse(tempDatas[4], CultureInfo.InvariantCulture);
        int type = int.Parse(tempDatas[5], CultureInfo.InvariantCulture);
        // Grows the list so that index type exists. For example, type 2 on an empty list adds
        // three dictionaries.
        if (normalIcon.Count < type + 1)
        {
            int len = (type + 1) - normalIcon.Count;
            for (int i = 0; i < len; i++)
            {
                normalIcon.Add( new Dictionary<string, Rect> ());
            }
        }
        if (normalIcon[type] == null) 
        {
            normalIcon[type] = new Dictionary<string, Rect>();
        }

        // A repeated tag overwrites its earlier rectangle, but the next line still appends the tag
        // to normalIConTags again.
        normalIcon[type][tempDatas[0]] = new Rect(x, y, width, height);

        normalIConTags += tempDatas[0];
    }
#endregion
}
