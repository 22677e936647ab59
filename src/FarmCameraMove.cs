using UnityEngine;

/// <summary>
/// The farm camera, as far as other scripts read it: the instance (set when it wakes), whether a
/// warning box is up (WarnBoxPanel sets and clears it), the zoom factor that pinned labels scale by
/// and the camera that looks at the map.
/// </summary>
public class FarmCameraMove : MonoBehaviour
{
	public static FarmCameraMove m_instance = null;

	public bool showWarnBox;
	public float scale_number;
	public Camera maps_camera;

	private void Awake()
	{
		m_instance = this;
	}
}
