/*
 * Drives the startup screen: the login panel, the loading progress bar with its cow marker, and a
 * "connecting" text animation. Start fills in the version label, measures the bar and cow widths,
 * and wires the WeChat login button to call into Lua. Each frame, Update runs one of three
 * branches. If the bar is visible, it animates the fill toward TargetValue (when IsLoading) or
 * toward loadingSlideNumber, and keeps the cow on the fill edge. If the bar is hidden but a login
 * is pending, it cycles dots and periodically asks Lua to reconnect. Otherwise it clears the
 * warning text. ExigenStop resets the bar and either quits or offers a store update.
 */
using LuaFramework;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework
{
    public class GameStartUp : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the most recently awakened instance is the one exposed.
        /// </summary>
        public static GameStartUp Instance;

        /// <summary>
        /// Chooses which branch of Update animates the bar. When true, the fill follows
        /// TargetValue. When false, it follows loadingSlideNumber from ShowLoadingPanel.
        /// </summary>
        public bool IsLoading;

        public Text HnitMsg;//警告消息

        public Button WXLogin; //游戏微信登录按钮
        public Button GuestBtn; //游戏游客登录按钮
        public GameObject LoginObj; //游戏登录界面

        public InputField NickNameInput;//输入框，使用微信登录不需要输入昵称（暂留）

        public GameObject SliderObj;//进度条对象
        public Image LoadingSlider;//滑条
        public GameObject LoadingCow;//小牛对象

        public Text Hint;

        private float loadingSlider_width;//滑条宽
        private float loadingCow_width;//小牛宽

        private float targetValue;//滑条进度目标值
        public float TargetValue
        {
            get
            {
                return targetValue;
            }
            set
            {
                targetValue = value;
            }
        }

        [SerializeField]
        private Image setVersion;
        /// <summary>
        /// Each read rewrites the child Text from the stored version string.
        /// </summary>
        public Image SetVersion
        {
            get
            {
                Util.Log("设置版本号");
                setVersion.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("renvonor_Farm_Vec");
                return setVersion;
            }
        }

        public Text warnMsgText;//警告消息
        private float warnMsgTime;//警告消息计时
        private bool is_warnMsg=false;


        /// <summary>
        /// Counts 0.3-second ticks of the connecting animation. After the eleventh tick, a
        /// reconnect is requested.
        /// </summary>
        int reconnectionTime;//防断线计数
        private int sliderSpeed = 1; //滑条加速度

        /// <summary>
        /// Cycles 0 to 3 and selects how many dots the connecting text shows.
        /// </summary>
        private int warnMsgNumber=1;//消息数量

        private Vector3 oldLoadingCowPos;//小牛原来的坐标

        private float loadingSlideNumber;//进度条数值

        private void Awake()
        {
            Instance = this;
        }
        
        private void Start()
        {
            // Falls back to Application.version when no version string has been stored.
            if(string.IsNullOrEmpty(PlayerPrefs.GetString("renvonor_Farm_Vec")))
            {
                setVersion.GetComponentInChildren<Text>().text = Application.version;
            }
            else
            {
                setVersion.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("renvonor_Farm_Vec");
            }
            // The bar width gets 5 extra units. The cow value is half its width, and it serves as
            // the margin that keeps the cow inside the bar.
            loadingSlider_width = LoadingSlider.gameObject.GetComponent<RectTransform>().sizeDelta.x + 5;
            loadingCow_width = LoadingCow.GetComponent<RectTransform>().sizeDelta.x * 0.5f;
            oldLoadingCowPos = LoadingCow.transform.localPosition;

            //微信登录点击事件
            WXLogin.onClick.AddListener(delegate()
            {
                // Sets is_warnMsg so that Update starts the connecting animation once the login
                // panel is hidden. Resetting reconnectionTime makes the first reconnect wait a
                // full eleven ticks.
                PlayerPrefs.SetInt("Farm_IsWx", 0);
                Util.CallMethod("Game", "OnInitOK_WX");
                is_warnMsg = true;
                LoginObj.SetActive(false);
                reconnectionTime = 0;
            });
            // Hidden at start. StartLogin and ImmediateLogin show it only when "farmsyvertypearr"
            // is "1".
            GuestBtn.gameObject.SetActive(false);
        }  

        //游戏进入tower游戏场景（非初始场景），加载资源显示进度条
        public void StartLoading(string msg)
        {
            // The fill itself is not reset here. Update only raises the fill toward TargetValue,
            // so a partly filled bar stays put until TargetValue passes it.
            TargetValue = 0f;
            IsLoading = true;
            Hint.text = msg;
            SliderObj.SetActive(true);
        }
        //隐藏登录界面
        public void HideLoginBtn()
        {
            LoginObj.SetActive(false);
            is_warnMsg = false;
        }
        //隐藏微信登录界面按钮 和 显示微信
        public void setHideWXLoginBtn(int _id)
        {
            //sy_farm_p01_uid（游客ID）>0说明之前游客登录过
			if(_id != 1 && PlayerPrefs.GetInt("sy_farm_p01_uid") > 0)
            {
                PlayerPrefs.SetInt("Farm_IsWx", 0);

                Util.CallMethod("Game", "OnInitOK_WX");
                is_warnMsg = true;
                LoginObj.SetActive(false);
                reconnectionTime = 0;
            }else
            {
                WXLogin.gameObject.SetActive(_id != 1);
            }
        }

        //显示登录界面
        public void StartLogin()
        {
            LoginObj.SetActive(true);
            // A negative value takes the reset path and hides the bar.
            ShowLoadingPanel(-1);
            //开关开游客替换按钮名字
            if(PlayerPrefs.GetString("farmsyvertypearr") == "1")
            {
                setHideWXLoginBtn(1);
                GuestBtn.gameObject.SetActive(true);
            }else
            {
                setHideWXLoginBtn(0);
                GuestBtn.gameObject.SetActive(false);
            }
        }

        //立刻显示登录界面
        public void ImmediateLogin()
        {
            LoginObj.SetActive(true);

            if (PlayerPrefs.GetString("farmsyvertypearr") == "1")
            {
                setHideWXLoginBtn(1);
                GuestBtn.gameObject.SetActive(true);
            }
            else
            {
                setHideWXLoginBtn(0);
                GuestBtn.gameObject.SetActive(false);
            }

            // Picks the Lua entry point from the stored login kind: 0 means WeChat, and any other
            // value means guest.
            if (PlayerPrefs.GetInt("Farm_IsWx") == 0)
            {
                Util.CallMethod("Game", "OnInitOK_WX");
            }else
            {
                Util.CallMethod("Game", "OnInitOK_Guest");
            }
        }

        //恢复进度条初始值
        void RecoverSlider()
        {
            IsLoading = false;
            LoadingCow.transform.localPosition = oldLoadingCowPos;
            LoadingSlider.fillAmount = 0;
            Hint.text = string.Empty;
            SliderObj.SetActive(false);
        }

        /// <summary>
        /// 处理一些异常情况，强制退出或者更新游戏
        /// </summary>
        /// <param name="type">1：强制退出，2：下载更新</param>
        public void ExigenStop(int type,string url=null)
        {
            Util.Log("ExigenStop 处理异常情况,type="+type+"url"+url);

            RecoverSlider();

            // Type 1 shows the message box, appends text that depends on whether the network is
            // reachable, and quits.
            if (type == 1)
            {
                HnitMsg.transform.parent.gameObject.SetActive(true);

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    HnitMsg.text += "与服务器连接中断，请重启游戏";
                }
                else
                {
                    HnitMsg.text += "更新出现错误，请重启游戏";
                }

                Application.Quit();
            }

            // Both choices in the dialog quit, and confirming opens the store URL first. Type 2
            // without a URL only resets the bar.
            if (type == 2 && !string.IsNullOrEmpty(url))
            {
                WarnBoxPanel.Instance.showCSWarnBox("更新提示", "发现了最新游戏版本需要下载最新的游戏包，是否下载", true,
                delegate ()
                {
                    //调用商店地址更新
                    OpenAppStore(url);
                    Application.Quit();
                }, delegate ()
                {
                    Application.Quit();
                });
            }
        }

        /// <summary>
        /// 剩余容量检测
        /// </summary>
        /// <returns></returns>
        public float CheckMemory()
        {
            try
            {

                using AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                using AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                return currentActivity.CallStatic<long>("GetFreeDiskSpace");
            }
            catch (Exception E)
            {
                Debug.LogError(E.ToString());
            }


            return 1024;
        }


        /// <summary>
        /// 点击跳转不同平台的应用商店
        /// </summary>
        public void OpenAppStore(string url)
        {
            Application.OpenURL(url);
        }


        /// <summary>
        /// 进度条显示
        /// </summary>
        /// <param name="_f"></param>
        public void ShowLoadingPanel(float _f)
        {
            // Zero or below resets and hides the bar. A positive value becomes the target for the
            // non-loading branch of Update.
            if (_f <= 0)
            {
                RecoverSlider();
            }
            else
            {
                SliderObj.SetActive(true);
                loadingSlideNumber = _f;
                Hint.text = "服务器连接中...";
            }

        }

        private void Update()
        {
            if (SliderObj.activeSelf)
            {
                if (IsLoading)
                {
                    if (TargetValue > LoadingSlider.fillAmount)
                    {
                        // This is an eased approach. With fill 0.2, target 1 and deltaTime 0.02, t
                        // is 0.02, so the fill moves to 0.216. The snap below ends the slow tail
                        // once the gap is under 0.01.
                        LoadingSlider.fillAmount = Mathf.Lerp(LoadingSlider.fillAmount, TargetValue, (sliderSpeed * Time.deltaTime));
                        if (Mathf.Abs(LoadingSlider.fillAmount - TargetValue) < 0.01f)
                        {
                            LoadingSlider.fillAmount = TargetValue;
                        }
                    }


                    // The fill never passes TargetValue, so this reset and hide happen only when
                    // TargetValue is 1.
                    if (LoadingSlider.fillAmount == 1) { RecoverSlider(); }


                    warnMsgText.text = string.Empty;
                    warnMsgNumber = 0;
                    warnMsgTime = 0f;
                }
                else
                {
                    if (loadingSlideNumber > LoadingSlider.fillAmount)
                    {
                        // The factor of 20 makes this approach much faster. There is no snap, so
                        // the fill only nears loadingSlideNumber.
                        LoadingSlider.fillAmount = Mathf.Lerp(LoadingSlider.fillAmount, loadingSlideNumber, (20 * Time.deltaTime));
                    }
                }

                // The bar spans ±W/2 around 0, so a fill f maps to x = (f - 0.5)·W. Example with W
                // = 405 and margin 20: f = 0.02 gives 8.1 < 20, so the cow is clamped to -182.5. f
                // = 0.3 gives x = -81.
                if (LoadingSlider.fillAmount < 0.5f)
                {
                    if (LoadingSlider.fillAmount * loadingSlider_width < loadingCow_width)
                    {
                        LoadingCow.transform.localPosition = new Vector3(-0.5f * loadingSlider_width + loadingCow_width, LoadingCow.transform.localPosition.y, 0);
                    }
                    else
                    {
                        LoadingCow.transform.localPosition = new Vector3((LoadingSlider.fillAmount - 0.5f) * loadingSlider_width, LoadingCow.transform.localPosition.y, 0);
                    }
                }
                else
                {
                    // This test equals f > 1 - margin/W. With W = 405 and margin 20, f = 0.96
                    // gives 194.4 > 192.5, so the cow is clamped to 182.5.
                    if (LoadingSlider.fillAmount * loadingSlider_width * 0.5f > loadingSlider_width * 0.5f - loadingCow_width * 0.5f)
                    {

                        LoadingCow.transform.localPosition = new Vector3(0.5f * loadingSlider_width - loadingCow_width, LoadingCow.transform.localPosition.y, 0);
                    }
                    else
                    {
                        LoadingCow.transform.localPosition = new Vector3((LoadingSlider.fillAmount - 0.5f) * loadingSlider_width, LoadingCow.transform.localPosition.y, 0);
                    }
                }
            }
            else if (is_warnMsg && !LoginObj.activeSelf)
            {
                warnMsgTime += Time.deltaTime;
                if (warnMsgTime >= 0.3f)
                {
                    warnMsgTime = 0f;
                    warnMsgNumber++;
                    // When the count reaches 0, no case matches and the previous three-dot text
                    // stays for that tick.
                    warnMsgNumber %= 4;


                    reconnectionTime++;
                    // Fires on the eleventh tick, about 3.3 seconds in, and then restarts the
                    // count.
                    if (reconnectionTime >10)
                    {
                        Util.CallMethod("Game", "ReconnectionLogin");
                        reconnectionTime = 0;
                    }

                    switch (warnMsgNumber)
                    {
                        case 1:
                            warnMsgText.text = "与服务器建立连接中.";
                            break;
                        case 2:
                            warnMsgText.text = "与服务器建立连接中..";
                            break;
                        case 3:
                            warnMsgText.text = "与服务器建立连接中...";
                            break;
                    }
                }
            }
            else
            {
                warnMsgText.text = string.Empty;
                warnMsgNumber = 0;
                warnMsgTime = 0f;
            }
        }

        void SetCloudAnim()
        {
        }
    }
}
