/*
 * Keeps a UI element over a world point. Each LateUpdate projects the point through the main
 * camera to the screen and back through the UI camera, then flattens z. It scales the element by a
 * factor from setPosshi times the farm camera's scale_number.
 */
using UnityEngine;
using UnityEngine.UI;

public class FarmShowLockLevelPanel : MonoBehaviour {
	private GameObject _main_camera;
	private Camera _camera_go;
	private GameObject _ui_main_camera;
	private Camera _ui_camera_go;


	private Vector3 _pos;// 保存一下当前位置
	private Vector3 _scale_v;
	private RectTransform _rectTrans;
	private Vector3 temp_pos;
	float scale_base=1;
	
	private GameObject gameshowlevel_go;

	void Awake()
	{
		_main_camera = GameObject.Find("Main Camera");
		gameshowlevel_go=GameObject.Find("ShowLockPanel");
		//Then get it's camera component by just write:
		_camera_go = _main_camera.GetComponent<Camera>();
		_rectTrans = gameObject.GetComponent<RectTransform>();

		_ui_main_camera = GameObject.Find("UICamera");
		_ui_camera_go = _ui_main_camera.GetComponent<Camera>();
		// Reparents under the scene's ShowLockPanel object on wake-up.
		this.gameObject.transform.SetParent(gameshowlevel_go.transform);
	}
	void LateUpdate () {
		temp_pos = _camera_go.WorldToScreenPoint(_pos);
		_rectTrans.position=_ui_camera_go.ScreenToWorldPoint(temp_pos);
		_rectTrans.position=new Vector3(_rectTrans.position.x,_rectTrans.position.y,0);
		if(scale_base<=0){
			// The base is x over 8.5, clamped to 1..4: x 17 gives 2, x 50 gives 4, and x 4 gives
			// 1.
			scale_base=_scale_v.x/(8.5f);
			if(scale_base>4){
				scale_base=4;
			}else if(scale_base<1){
				scale_base=1;
			}
		}
		_rectTrans.localScale=new Vector3(scale_base*FarmCameraMove.m_instance.scale_number,scale_base*FarmCameraMove.m_instance.scale_number,1);
	}
	public void setPosshi(Vector3 _v,Vector3 _scale){
		_pos=_v;
		_scale_v=_scale;
		// Worked out again from the new scale on the next LateUpdate.
		scale_base=0;
	}
}
