/*
 * Keeps a construction progress bar pinned over a building in the world view. Each LateUpdate
 * projects the stored world point through the main camera to the screen and back through the UI
 * camera, scales the bar with the farm camera zoom, and refreshes the fill and the remaining-time
 * text from the current time. Once the finish time is reached, the bar is filled and a Lua method
 * is asked to change the building icon.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;

public class BuildConstructionTimePanel : MonoBehaviour
{
    private GameObject _main_camera;
    private Camera _camera_go;
    private float scale_base = 1f;

    private Vector3 _pos;
    private RectTransform _rectTrans;
    private GameObject gameshowlevel_go;
    private float add_y = 0;
    private string build_name_or_id;

    private Image foreground_img;
    private Text time_text;

    private int finish_time;
    private int total_time;
    private int present_time;
    private int remaining_time;

    private GameObject _ui_main_camera;
    private Camera _ui_camera_go;

    private Vector3 temp_pos;

    void Awake()
    {
        this._main_camera = GameObject.Find("Main Camera");
        this.gameshowlevel_go = GameObject.Find("ShowLockPanel");
        this._camera_go = this._main_camera.GetComponent<Camera>();
        this._rectTrans = this.gameObject.GetComponent<RectTransform>();
        // Parenting under the ShowLockPanel object places the bar in that UI hierarchy, so that
        // object and both cameras must exist when this component wakes.
        this.gameObject.transform.SetParent(this.gameshowlevel_go.transform);
        this.foreground_img = this.gameObject.transform.Find("foreground").GetComponent<Image>();
        this.time_text = this.gameObject.transform.Find("time").GetComponent<Text>();
        this._ui_main_camera = GameObject.Find("UICamera");
        this._ui_camera_go = this._ui_main_camera.GetComponent<Camera>();
    }
    
    void LateUpdate()
    {
        this.temp_pos = this._camera_go.WorldToScreenPoint(this._pos);
        this.temp_pos = this._ui_camera_go.ScreenToWorldPoint(this.temp_pos);
        this._rectTrans.position = new Vector3(this.temp_pos.x, this.temp_pos.y, 0);
        // The scale follows the farm camera zoom factor, so the bar grows and shrinks with the
        // buildings it labels.
        this._rectTrans.localScale = new Vector3(this.scale_base * FarmCameraMove.m_instance.scale_number, this.scale_base * FarmCameraMove.m_instance.scale_number, 1);

        this.setTimeFillAmount();
    }

    private void setTimeFillAmount()
    {
        this.present_time = DateTimeUtil.GetNowInt();

        // This branch is taken on every LateUpdate once the time is up, so the Lua call is made
        // each frame while the panel stays active, and the time text keeps its last value.
        if (this.present_time >= this.finish_time)
        {
            this.foreground_img.fillAmount = 1;
            Util.CallMethod("FarmBuildolliderCtrl", "ChangeCreateBuildIcon", this.build_name_or_id);
        }
        else
        {
            this.remaining_time = this.finish_time - this.present_time;
            // Example: total 100, finish at 1000, now 960 gives remaining 40 and fill 1 - 40/100 =
            // 0.6.
            this.foreground_img.fillAmount = 1 - (float)this.remaining_time / this.total_time;
            this.time_text.text = DateTimeUtil.showSurplusTimeString(this.remaining_time);
        }
    }

    /// <summary>
    /// Until this runs, finish_time is 0 and the panel counts as finished, so call it right after
    /// the panel is created.
    /// </summary>
    public void setPostionAndTime(string _id, Vector3 _v, int _totalTime, int _finish_time)
    {
        this.build_name_or_id = _id;
        this._pos = new Vector3(_v.x, _v.y + this.add_y, 0);
        this.finish_time = _finish_time;
        this.total_time = _totalTime;
        this.setTimeFillAmount();
    }
}
