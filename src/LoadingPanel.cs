/*
 * Drives the Loading scene's progress bar. It loads LoadingGlobal.Instance.nextSceneName in the
 * background, eases the bar toward the load progress and slides loadingCow along with it. The new
 * scene may activate only once the bar reads 100 percent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LuaFramework;
using LuaInterface;

public class LoadingPanel : MonoBehaviour
{
	public Image loadingSlider;
    public GameObject loadingCow;

    float loadingSlider_width;
    float loadingCow_width;

    private float loadingSpeed = 1;

	private float targetValue;
    private float loadingTime_max = 0.3f;
    private float loadingTime_count;
    private int loadingNum_count;

    private AsyncOperation operation;

    void Start ()
	{
        loadingSlider.fillAmount = 0;
        loadingTime_count = 0;
        loadingNum_count = 0;
        // The bar width plus 5, and half the cow's width; both serve as local x offsets from the
        // bar's centre.
        loadingSlider_width = loadingSlider.gameObject.GetComponent<RectTransform>().sizeDelta.x + 5;
        loadingCow_width = loadingCow.GetComponent<RectTransform>().sizeDelta.x*0.5f;

        // operation is assigned only in the Loading scene; elsewhere LateUpdate leaves the bar as it is.
        if (SceneManager.GetActiveScene().name == "Loading")
		{
			StartCoroutine (AsyncLoading ());
		}
	}

    IEnumerator AsyncLoading()
	{
        operation = SceneManager.LoadSceneAsync (LoadingGlobal.Instance.nextSceneName);
//		set false,当场景读取完成时,进度条不会消失，一直显示100%  
        operation.allowSceneActivation = false;
        yield return operation;
    }

    void LateUpdate()
	{
        if (operation == null) return;
        targetValue = operation.progress;
        if (operation.progress >= 0.9f) 
        {
		//operation.progress的值最大为0.9  
			targetValue = 1;
        }
        if (targetValue != loadingSlider.fillAmount) 
        {
            // Each frame closes a share of the gap: fill 0.5, target 1 and a 0.02 s frame give
            // 0.51. Once within 0.01 the fill snaps to the target; without that it would only
            // approach 1, and the check below would stay at 99.
            loadingSlider.fillAmount = Mathf.Lerp(loadingSlider.fillAmount, targetValue, Time.deltaTime * loadingSpeed);
            if (Mathf.Abs(loadingSlider.fillAmount - targetValue) < 0.01f) 
            {
                loadingSlider.fillAmount = targetValue;
            }
        }

        // Keeps the cow within the bar. Below half it follows the fill edge but stops at the left
        // end; above half it stops at the right end. With a width of 405 and a cow half width of
        // 30, fill 0.05 gives x -172.5, 0.3 gives -81 and 0.95 gives 172.5.
        if(loadingSlider.fillAmount<0.5f){
            if((loadingSlider.fillAmount*loadingSlider_width) < loadingCow_width){
                loadingCow.transform.localPosition = 
                    new Vector3(-0.5f*loadingSlider_width + loadingCow_width,loadingCow.transform.localPosition.y,0f);
            }else{
                loadingCow.transform.localPosition = 
                    new Vector3((loadingSlider.fillAmount-0.5f)*loadingSlider_width,loadingCow.transform.localPosition.y,0f);
            }
        }else{
            if((loadingSlider.fillAmount * loadingSlider_width * 0.5f) > (loadingSlider_width * 0.5f - loadingCow_width * 0.5f)) {
                loadingCow.transform.localPosition = 
                    new Vector3(0.5f * loadingSlider_width - loadingCow_width,loadingCow.transform.localPosition.y,0f);
            }else{
                loadingCow.transform.localPosition = 
                    new Vector3((loadingSlider.fillAmount-0.5f)*loadingSlider_width,loadingCow.transform.localPosition.y,0f);
            }
        }

		// The int cast truncates, so activation waits until the fill is exactly 1.
		if ((int)(loadingSlider.fillAmount * 100) == 100) 
        {
			operation.allowSceneActivation = true;
		}
	}

}
