/*
 * Shows one modal warning box with a title, a message and an optional confirm button, scaled in
 * and out with DOTween. Callers open it with C# actions through showCSWarnBox, or with a Lua
 * module, function and parameter through the static showWarnBox. The button handlers start Hide,
 * and the end of its tween runs the Lua call on confirm and then deactivates the panel.
 * is_animation blocks clicks while a tween runs.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using LuaInterface;
using LuaFramework;

public class WarnBoxPanel : MonoBehaviour
{
	/// <summary>
	/// Instance finds this by name or creates it from the Hint prefab under Canvas. The static
	/// showWarnBox uses it directly, so Instance must have been read first.
	/// </summary>
	private static WarnBoxPanel m_instance = null;

	public Text title_name;
	public Text warn_msg;

	public GameObject Confirm_btn;

	private bool is_animation;
	private string warn_lua_name;
	private string warn_lua_function;
	private string warn_lua_parameter;

	public GameObject show_view;

	// 按键事件c#回调
	System.Action ok_btn_action;
	System.Action cancel_btn_action;

	public static WarnBoxPanel Instance
	{
		get
		{
			if(m_instance == null)
			{
				var goUI = GameObject.Find("WarnBoxPanel");
				if(goUI == null){
					var wndUI = Resources.Load("Hint/WarnBoxPanel");
					goUI = Instantiate(wndUI) as GameObject;
					var goCanvas = GameObject.Find("Canvas");
					goUI.transform.SetParent(goCanvas.transform);
					goUI.transform.localPosition = Vector3.zero;
					goUI.transform.localScale = Vector3.one;
					goUI.GetComponent<RectTransform>().offsetMax = new Vector2(0,0);
					goUI.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);
				}
				m_instance = goUI.GetComponent<WarnBoxPanel>();
			}
			return m_instance;
		}
	}

	/**
	 * c#层的提示框
	 */
	public void showCSWarnBox(string _title,string _msg,bool _isConfirm,System.Action _okbtn,System.Action _cancelbtn)
	{
		// Show runs before SetActive(true), so that a hide tween completed by Show's DOKill
		// deactivates the panel before it is made active again.
		m_instance.Show();
		m_instance.gameObject.transform.SetAsLastSibling();
		m_instance.gameObject.SetActive(true);
		m_instance.title_name.text = _title;
		m_instance.warn_msg.text = _msg;
		m_instance.Confirm_btn.SetActive(_isConfirm);
		// No Lua callback of an earlier Lua warn box runs for this one.
		m_instance.warn_lua_name = m_instance.warn_lua_function = null;
		// A null action leaves any action from an earlier call in place.
		if(_okbtn != null){
			ok_btn_action = _okbtn;
		}
		if(_cancelbtn != null){
			cancel_btn_action = _cancelbtn;
		}
	}

	public static void showWarnBox(string _title,string _msg,bool _isConfirm,string _lua_name,
	                               string _lua_function,string _parameter)
	{
		m_instance.Show();
		m_instance.gameObject.transform.SetAsLastSibling();
		m_instance.gameObject.SetActive(true);

		m_instance.title_name.text = _title;
		m_instance.warn_msg.text = _msg;
		m_instance.Confirm_btn.SetActive(_isConfirm);

		m_instance.warn_lua_name = _lua_name;
		m_instance.warn_lua_function = _lua_function;
		m_instance.warn_lua_parameter = _parameter;

		// Sets the farm camera's showWarnBox flag while the box is open; Hide's completion clears
		// it again.
		if(FarmCameraMove.m_instance != null)
		{
			FarmCameraMove.m_instance.showWarnBox = true;
		}
	}

	public void OnCloseClick()
	{
		if(is_animation){
			return;
		}
		// For these two Lua function names, closing counts as confirming, so the Lua callback runs
		// as well.
		if("KickOffClick" == m_instance.warn_lua_function || "网络异常请从新登陆" == m_instance.warn_lua_function)
		{
			Hide(true);
		}else{
			Hide(false);
		}
		if(cancel_btn_action != null){
			cancel_btn_action.Invoke();
			cancel_btn_action = null;
		}
		if(ok_btn_action != null){
			ok_btn_action = null;
		}
	}

	public void OnConfirmClick()
	{
		if(is_animation){
			return;
		}
		// The OK action runs at once, whereas the Lua callback waits for the 0.3 s hide tween to
		// finish.
		Hide(true);
		if(ok_btn_action != null){
			ok_btn_action.Invoke();
			ok_btn_action = null;
		}
		// The cancel action is dropped unused, as OnCloseClick drops the OK action.
		if(cancel_btn_action != null){
			cancel_btn_action = null;
		}
	}

	public void Show()
	{
		// A tween still running finishes now, so a close can't hide the dialog shown next.
		show_view.transform.DOKill(true);
		// Re-showing while this message is still up leaves it as it is.
		if(m_instance.gameObject.activeSelf && m_instance.warn_msg.text.Equals("网络异常请从新登陆")){
			return;
		}
		is_animation = true;
		show_view.transform.localScale = new Vector3(0f,0f,1f);
		show_view.transform.DOScale(Vector3.one,0.6f).SetEase(Ease.OutBack).OnComplete(()=>{
			is_animation = false;
		});
	}
	
	public void Hide(bool _ok)
	{
		is_animation = true;
		show_view.transform.localScale = new Vector3(1f,1f,1f);
		show_view.transform.DOScale(new Vector3(0f,0f,1f),0.3f).SetEase(Ease.InBack).OnComplete(()=>{
			is_animation = false;
			//点击确认按钮时执行lua回调
			if(_ok && !String.IsNullOrEmpty(warn_lua_name))
			{
				Util.CallMethod(warn_lua_name, warn_lua_function, warn_lua_parameter);
			}
			if(FarmCameraMove.m_instance != null)
			{
				FarmCameraMove.m_instance.showWarnBox = false;
			}
			m_instance.gameObject.SetActive(false);
		});
	}

	private void OnDestroy()
	{
	}
}
