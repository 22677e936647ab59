/*
 * Keeps a UI panel placed over a world point: setPostion stores the point, and every LateUpdate
 * projects it through the main camera to the screen and back through the UI camera, flattening z
 * to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class FarmBuildConstructionPanel : MonoBehaviour
{
    private GameObject _main_camera;
    private Camera _camera_go;

    private GameObject _ui_main_camera;
    private Camera _ui_camera_go;
    private float scale_base = 1f;

    private Vector3 _pos;
    private RectTransform _rectTrans;
    private float add_y = 0;

    private Vector3 temp_pos;

    void Awake()
    {
        this._main_camera = GameObject.Find("Main Camera");
        this._camera_go = this._main_camera.GetComponent<Camera>();
        this._rectTrans = this.gameObject.GetComponent<RectTransform>();
        this._ui_main_camera = GameObject.Find("UICamera");
        this._ui_camera_go = this._ui_main_camera.GetComponent<Camera>();
    }

    void LateUpdate()
    {
        // LateUpdate runs after every Update of the frame, so any camera movement done in Update
        // is already applied here.
        this.temp_pos = this._camera_go.WorldToScreenPoint(this._pos);
        this._rectTrans.position = this._ui_camera_go.ScreenToWorldPoint(this.temp_pos);
        this._rectTrans.position = new Vector3(this._rectTrans.position.x, this._rectTrans.position.y, 0);
    }

    public void setPostion(Vector3 _v)
    {
        // add_y is 0, so the stored point is the given x and y with z dropped.
        this._pos = new Vector3(_v.x, _v.y + this.add_y, 0);
    }

}
