/*
 * Each late update shows or hides every listed object depending on whether its world position
 * falls inside a padded viewport window of the shared farm map camera. The check needs the object
 * to be in front of the camera and inside bounds widened on every side by the camera's
 * scale_number. Without a camera instance, every object is hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarmShowOrHidePanel : MonoBehaviour
{

    public List<GameObject> showOrHideList;

    private Transform camTransform;
    private Vector2 viewPos;
    private Vector3 dir;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void LateUpdate()
    {
        if (showOrHideList != null && showOrHideList.Count > 0)
        {
            for (int i = 0; i < showOrHideList.Count; i++)
            {
                showOrHideList[i].SetActive(IsInView(showOrHideList[i].transform.position));
            }
        }
    }

    bool IsInView(Vector3 _worldPos)
    {
        if (FarmCameraMove.m_instance != null)
        {
            camTransform = FarmCameraMove.m_instance.maps_camera.transform;
            viewPos = FarmCameraMove.m_instance.maps_camera.WorldToViewportPoint(_worldPos);
            dir = (_worldPos - camTransform.position).normalized;

            float dot = Vector3.Dot(camTransform.forward, dir);//判断物体是否在相机前面
            // With scale_number 0.1, x must lie in [0.1, 0.9) and y in [-0.1, 1.45], so the window
            // reaches above the top of the screen.
            if (dot > 0
                && viewPos.x >= 0.2f - FarmCameraMove.m_instance.scale_number
                && viewPos.x < 0.8f + FarmCameraMove.m_instance.scale_number
                && viewPos.y >= 0 - FarmCameraMove.m_instance.scale_number && viewPos.y <= 1.35f + FarmCameraMove.m_instance.scale_number)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        return false;
    }

}
