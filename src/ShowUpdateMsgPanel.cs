/*
 * Shows a pop-up update message that scales in and out with DOTween. Instance finds or creates the
 * panel under "Canvas" and stretches it to its anchors. showUpdateMsg sets the text, brings the
 * panel to the front and starts the scale-in. Hide scales it out and deactivates it when the tween
 * completes. While either tween runs, is_animation blocks the close button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class ShowUpdateMsgPanel : MonoBehaviour
{
    private static ShowUpdateMsgPanel m_instance = null;
    public Text hint_msg;

    private bool is_animation = false;
    public GameObject show_view;

    public static ShowUpdateMsgPanel Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject game_obj = GameObject.Find("ShowUpdateMsgPanel");

                if (game_obj == null)
                {
                    UnityEngine.Object mObj = Resources.Load("Hint/ShowUpdateMsgPanel");
                    game_obj = Instantiate(mObj) as GameObject;

                    GameObject tempCanvas = GameObject.Find("Canvas");//必须先创建一个父物体Canvas

                    game_obj.transform.SetParent(tempCanvas.transform);

                    game_obj.transform.localPosition = Vector3.zero;

                    game_obj.transform.localScale = Vector3.one;

                    // Zero offsets put the rect's edges exactly on its anchors.
                    game_obj.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                    game_obj.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                }

                m_instance = game_obj.GetComponent<ShowUpdateMsgPanel>();
            }

            return m_instance;
        }
    }

    public void showUpdateMsg(string _msg)
    {
        m_instance.Show();
        // A null or empty message keeps the text shown before.
        if (!string.IsNullOrEmpty(_msg))
        {
            hint_msg.text = _msg;
        }
        m_instance.gameObject.transform.SetAsLastSibling();
        m_instance.gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
    }


    public void OnCloseClick()
    {
        // Clicks during the show or hide tween are ignored.
        if (is_animation)
        { return; }
        Hide();
    }

    public void Show()
    {
        // A close tween still running finishes now, so it can't hide the message shown next.
        show_view.transform.DOKill(true);
        is_animation = true;
        show_view.transform.localScale = new Vector3(0, 0, 1);
        // OutBack overshoots slightly before settling at full scale. is_animation clears only on
        // completion.
        show_view.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack).OnComplete(() => { is_animation = false; });
    }

    public void Hide()
    {
        is_animation = true;
        show_view.transform.localScale = new Vector3(1, 1, 1);
        // The scale-out starts from full size even if the show tween was cut short.
        show_view.transform.DOScale(new Vector3(0, 0, 1), 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            is_animation = false;
            // Deactivates through the static instance rather than this component's own object.
            ShowUpdateMsgPanel.m_instance.gameObject.SetActive(false);
        });
    }

}
