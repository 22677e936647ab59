/*
 * Stops a UI Text from wrapping at spaces by replacing each ordinary space with a non-breaking
 * one, first in Start and then whenever the text's vertices are marked dirty.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class NonBreakingSpaceTextComponent : MonoBehaviour
{
    protected Text mytext;
    public static readonly string no_breaking_space = "\u00A0"; // 不间断空格

    // Use this for initialization
    void Start()
    {
        mytext = GetComponent<Text>();
        mytext.RegisterDirtyVerticesCallback(SetMyText); // 注册text.text改变的监听方法
        SetMyText(); // 开始的时候要设置text的值，因为此时还不能监听到
    }

    public void SetMyText()
    {
        // 如果text包含了空格，就把空格替换为不间断的空格
        if (mytext.text.Contains(" "))
        {
            mytext.text = mytext.text.Replace(" ", no_breaking_space);
        }
    }

}
