/*
 * Draws an underline under a child named "Text". The Text is cloned, the clone is stretched over
 * the original and shifted 5 units down, and it is filled with underscores until its width roughly
 * matches the original's. Awake finds the Text and Start builds the underline.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinkButton : MonoBehaviour
{
    #region Private Fields
    private Text linkText;
    #endregion

    #region MonoBehaviour CallBacks

    private void Awake()
    {
        linkText = transform.Find("Text").GetComponent<Text>();
    }

    private void Start()
    {
        CreateLink(linkText);
    }

    public void CreateLink(Text text)
    {
        if (text == null) return;
        var go = Instantiate(text);
        go.name = "Underline";
        go.transform.SetParent(text.transform);
        RectTransform rt = go.rectTransform;

        rt.anchoredPosition3D = Vector3.zero;
        rt.offsetMax = Vector2.zero;
        rt.offsetMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.anchorMin = Vector2.zero;
        rt.localScale = Vector3.one;
        rt.localPosition = Vector3.down*5;

        go.text = "_";
        float underscoreWidth = go.preferredWidth;
        float textWidth = text.preferredWidth;
        // For example, a text 100 wide with an underscore 12 wide gives 8.33, which rounds to 8.
        // The loop then adds 7 underscores to the first one, giving 8 in total.
        int n = (int) Mathf.Round(textWidth/underscoreWidth);
        for (int i = 1; i < n; i++)
        {
            go.text += "_";
        }
    }
    #endregion
}
