/*
 * Shows a spinner overlay for network waits, with an optional text message, and hides it on
 * request or after a countdown. Callers reach the single panel through Instance and then use
 * setShow, setShowMsg, setShowMsgAndTime and setHideMsg. These methods only set the shared flags
 * and timers. Each frame, Update reads those flags to turn the spinner, reveal it after a delay
 * and run the countdown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LuaFramework;

//类似菊花loading

public class HttpLoading : MonoBehaviour{

	/// <summary>
	/// Set by Awake and by Instance. Instance first looks for the panel object by name; otherwise
	/// it instantiates the prefab under Canvas and uses zero offsets so the panel fills the canvas.
	/// </summary>
	public static HttpLoading m_instance = null;
	private float run_circle_speed = 300f;// 菊花转的速度
	
	private GameObject loading_bj;
	
	private GameObject loading_img;

	// 提示语
    public Text showMsg;

	/// <summary>
	/// is_showLoading means the overlay has been requested, and showTime counts the seconds since
	/// that request while the overlay is still hidden.
	/// </summary>
	private bool is_showLoading;
	private float showTime;
	
	private float run_circle_z; // 菊花旋转位置Z
	private float end_time; // 延迟时间隐藏
	private bool is_end; // 是否延迟

	public static HttpLoading Instance{
		get{
			if(m_instance == null){
				var goUI = GameObject.Find("httpLoadingPanel");
				if(goUI == null){
					var wndUI = Resources.Load("Hint/httpLoadingPanel");
					goUI = Instantiate(wndUI) as GameObject;
					
					var goCanvas = GameObject.Find("Canvas");
					goUI.transform.SetParent(goCanvas.transform);
					goUI.transform.localPosition = Vector3.zero;
					goUI.transform.localScale = Vector3.one;
					goUI.GetComponent<RectTransform>().offsetMax = new Vector2(0,0);
					goUI.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);
				}
				m_instance = goUI.GetComponent<HttpLoading>();
			}
			return m_instance;
		}
	}
	
	/// <summary>
	/// While the background is shown, loading_img turns at 300 degrees a second; at 0.02 s a frame
	/// that is 6 degrees, and the angle wraps to 0 at 720. After a plain setShow(true), nothing
	/// appears until 0.4 s have passed, so quick requests never flash the spinner.
	/// </summary>
	private void Update(){
		if(loading_img != null){
			if(loading_bj.activeSelf){
				run_circle_z += run_circle_speed*Time.deltaTime;
				run_circle_z %= 720;
				loading_img.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,-run_circle_z%360f));
			}else if(is_showLoading){
				showTime += Time.deltaTime;
				if(showTime>0.4f){
					loading_bj.SetActive(is_showLoading);
				}
			}
			// Only setShowMsgAndTime starts this countdown; at zero, setShow(false) hides the
			// overlay and clears is_end.
			if(is_end){
				end_time -= Time.deltaTime;
				if(end_time<=0f){
					setShow(false);
				}
			}
		}
	}

	private void Awake(){
		m_instance = this;
		initResource();
	}

	private void initResource(){

		loading_bj = gameObject.transform.Find("loading_bg").gameObject;
		loading_img = gameObject.transform.Find("loading_bg/loading_img").gameObject;
	}
	
	/// <summary>
	/// Hiding takes effect at once, while showing clears the message and restarts the 0.4 s delay.
	/// SetAsLastSibling draws the panel above its siblings.
	/// </summary>
	public void setShow(bool _is){
		if(loading_bj == null){
			initResource();
		}
		is_showLoading = _is;
		is_end = false;
		end_time = 0f;
		if(is_showLoading){
			showMsg.text = string.Empty;
			showTime = 0f;
			m_instance.gameObject.transform.SetAsLastSibling();
		}else{
			loading_bj.SetActive(is_showLoading);
		}
	}
	// 显示提示信息
	public void setShowMsg(string _msg){
		loading_bj.SetActive(true);
		showTime = 0f;
		is_showLoading = true;
		m_instance.gameObject.transform.SetAsLastSibling();
		showMsg.text = _msg;
		is_end = false;
		end_time = 0f;
	}
	// 隐藏小菊花
	public void setHideMsg(){
		// Hides only when a message is showing, and then for good: Update brings back no spinner.
		if(showMsg.text != string.Empty){
			loading_bj.SetActive(false);
			showMsg.text = string.Empty;
			is_showLoading = false;
		}
		is_end = false;
		end_time = 0f;
	}

	// 显示提示信息，并隐藏
	public void setShowMsgAndTime(string _msg, float _time){
		loading_bj.SetActive(true);
		showTime = 0f;
		is_showLoading = true;
		m_instance.gameObject.transform.SetAsLastSibling();
		showMsg.text = _msg;
		is_end = true;
		end_time = _time;
	}
}
