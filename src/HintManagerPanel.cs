/*
 * Shows short hint messages as a stack of reusable item panels under one manager panel. Instance
 * finds or creates that panel and caches it. add_Prompt and its static twin addPrompt do the same
 * work. They nudge each moving item up, give the new text to the first idle item, and hide any
 * other idle ones. They create a new item only when none is idle. Update hides every item that has
 * stopped moving. The item list is static, so it is shared and outlives any one panel until
 * OnDestroy clears it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 提示信息管理脚本
/// </summary>
public class HintManagerPanel : MonoBehaviour
{
    /// <summary>
    /// Created lazily on the first add. Items are only ever appended, never removed, so the list
    /// grows to the largest number of hints moving at once.
    /// </summary>
    private static List<HintItemPanel> prompt_list;//提示信息管理列表
    private static HintManagerPanel m_instance = null;
    /// <summary>
    /// Looks for a scene object named "HintManagerPanel" first. If there is none, it instantiates
    /// the Resources prefab under the object named "Canvas", with local position and scale reset.
    /// The result is cached in m_instance, which is the only place it is set.
    /// </summary>
    public static HintManagerPanel Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject game_obj = GameObject.Find("HintManagerPanel");

                if (game_obj == null)
                {
                    Object mObj = Resources.Load("Hint/HintManagerPanel");
                    game_obj = Instantiate(mObj) as GameObject;

                    GameObject tempCanvas = GameObject.Find("Canvas");//必须先创建一个父物体Canvas

                    game_obj.transform.SetParent(tempCanvas.transform);

                    game_obj.transform.localPosition = Vector3.zero;

                    game_obj.transform.localScale = Vector3.one;

                }

                m_instance = game_obj.GetComponent<HintManagerPanel>();
            }

            return m_instance;
        }
    }


    /// <summary>
    /// Walks the list from the end and hides any active item whose is_move is false. An item
    /// therefore stays visible only while it is moving.
    /// </summary>
    void Update()
    {
        if (prompt_list != null && prompt_list.Count > 0)
        {
            for (int i = prompt_list.Count - 1; i >= 0; i--)
            {
                var temp = prompt_list[i];
                if (temp.gameObject.activeSelf&& !temp.is_move)
                {
                    temp.gameObject.SetActive(false);
                }
            }
        }
    }

    public void add_Prompt(string _name)
    {
        // Moving the panel to the last sibling draws it above its sibling UI elements.
        m_instance.gameObject.transform.SetAsLastSibling();

        bool _isCheck = true;//true：当前提示对象没有影藏过
        if (prompt_list == null)
        {
            prompt_list = new List<HintItemPanel>();
        }
 
        // Example: with [moving A, idle B, idle C], A is shifted up, B is shown with the new text,
        // and C is hidden. No new object is created.
        if (prompt_list.Count > 0)
        {
            for (int i = 0; i < prompt_list.Count; i++)
            {
                if (prompt_list[i].is_move)
                {
                    prompt_list[i].addUpPositionY();

                }
                else if (_isCheck)
                {
                    prompt_list[i].gameObject.SetActive(true);
                    prompt_list[i].SetShowString(_name);
                    _isCheck = false;
                }
                else
                {
                    //其余未移动的对象隐藏
                    prompt_list[i].gameObject.SetActive(false);
                }
            }
        }

        // Still true only if the list was empty or every item was moving. In that case a fresh
        // item is instantiated and appended.
        if (_isCheck)
        {
            Object mObj = Resources.Load("Hint/HintInfoPanel");
            GameObject gameObj = Instantiate(mObj) as GameObject;
            if (gameObj != null)
            {
                // Passing false keeps the prefab's local transform values instead of preserving
                // its world position.
                gameObj.transform.SetParent(m_instance.gameObject.transform, false);
                gameObj.transform.localScale = Vector3.one;
                gameObj.transform.localPosition = Vector3.zero;

                HintItemPanel script = gameObj.GetComponent<HintItemPanel>();
                if (script != null)
                {
                    prompt_list.Add(script);
                    script.SetShowString(_name);
                }
            }
        }
    }


    /// <summary>
    /// 静态接口调用方法
    /// </summary>
    /// <param name="_name">提示信息</param>
    public static void addPrompt(string _name)
    {
        // Reads the static m_instance directly. The Instance getter must therefore have run first,
        // because it is the only code that sets it.
        m_instance.gameObject.transform.SetAsLastSibling();

        bool _isCheck = true;//true：当前提示对象没有影藏过
        if (prompt_list == null)
        {
            prompt_list = new List<HintItemPanel>();
        }

        if (prompt_list.Count > 0)
        {
            for (int i = 0; i < prompt_list.Count; i++)
            {
                if (prompt_list[i].is_move)
                {
                    prompt_list[i].addUpPositionY();
                }
                else if (_isCheck)
                {
                    prompt_list[i].gameObject.SetActive(true);
                    prompt_list[i].SetShowString(_name);
                    _isCheck = false;
                }
                else
                {
                    //其余未移动的对象隐藏
                    prompt_list[i].gameObject.SetActive(false);
                }
            }
        }

        if (_isCheck)
        {
            Object mObj = Resources.Load("Hint/HintInfoPanel");
            GameObject gameObj = Instantiate(mObj) as GameObject;
            if (gameObj != null)
            {
                gameObj.transform.SetParent(m_instance.gameObject.transform, false);
                gameObj.transform.localScale = Vector3.one;
                gameObj.transform.localPosition = Vector3.zero;

                HintItemPanel script = gameObj.GetComponent<HintItemPanel>();
                if (script != null)
                {
                    prompt_list.Add(script);
                    script.SetShowString(_name);
                }
            }
        }
    }

    /// <summary>
    /// The list is static, so it is emptied and nulled here. A later panel then starts clean
    /// instead of holding items destroyed with this one.
    /// </summary>
    private void OnDestroy()
    {
        if (prompt_list != null)
        {
            prompt_list.Clear();
            prompt_list = null;
        }
    }
}
