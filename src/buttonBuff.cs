/*
 * Animates a button with looping DOTween tweens: the wings swing back and forth, and rotation_go
 * pulses while Update spins it. Each star in hideOrShowGo_list pulses, rotates, appears at a
 * random spot inside the button and fades out. Each finished fade calls nextShowStar, which
 * re-shows the first faded star, so the stars keep cycling.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class buttonBuff : MonoBehaviour {

    public GameObject rotation_go;
    private float run_circle_z;
    private float run_circle_speed=50;

    public RectTransform wing_1;
    public RectTransform wing_2;

    public List<GameObject> hideOrShowGo_list;
    private Vector2 showSizeV2;

    void Awake () {
        if (wing_1)
        {
            (wing_1.DOLocalRotate(new Vector3(0, 220, 0), 0.5f)).SetLoops(-1, LoopType.Yoyo);
            (wing_2.DOLocalRotate(new Vector3(0, -40, 0), 0.5f)).SetLoops(-1, LoopType.Yoyo);
        }

        // The button size is captured once here and bounds every later star placement.
        showSizeV2 = gameObject.GetComponent<RectTransform>().sizeDelta;
        if (rotation_go!=null)
        {
	        (rotation_go.transform.DOScale(new Vector3(1.2f,1.2f,1), 1.1f)).SetLoops(-1, LoopType.Yoyo);
	    }
	    if (hideOrShowGo_list != null && hideOrShowGo_list.Count>0)
	    {
	        for (int i = 0; i < hideOrShowGo_list.Count; i++)
	        {
                (hideOrShowGo_list[i].transform.DOScale(new Vector3(1.2f, 1.2f, 1), Random.Range(0.9f, 1.5f))).SetLoops(-1, LoopType.Yoyo);
                (hideOrShowGo_list[i].transform.DOLocalRotate(new Vector3(0,0,90), Random.Range(0.9f, 1.5f))).SetLoops(-1, LoopType.Restart);
                hideOrShowGo_list[i].SetActive(true);
                showStar(i);
	        }
	    }
	}
	
    public void showStar(int _index)
    {
        if (_index < hideOrShowGo_list.Count)
        {
            // Keeps stars in the middle 60% of the button, e.g. a 200×100 size gives x in -60..60
            // and y in -30..30.
            hideOrShowGo_list[_index].transform.localPosition = new Vector3(Random.Range(showSizeV2.x * 0.2f,showSizeV2.x * 0.8f) - showSizeV2.x * 0.5f
                , Random.Range(showSizeV2.y * 0.2f, showSizeV2.y  * 0.8f) - showSizeV2.y * 0.5f, 0);
            hideOrShowGo_list[_index].GetComponent<CanvasGroup>().alpha = 1;
            // Fades over a random 0.9–1.5 s and then triggers the next star.
            hideOrShowGo_list[_index].transform.GetComponent<CanvasGroup>().DOFade(0, Random.Range(0.9f, 1.5f)).OnComplete(delegate () { nextShowStar(); });
        }
    }
	public void nextShowStar()
    {
        for (int i = 0; i < hideOrShowGo_list.Count; i++)
        {
            // Only the first fully faded star is re-shown per completed fade.
            if (hideOrShowGo_list[i].GetComponent<CanvasGroup>().alpha<=0)
            {
                showStar(i);
                break;
            }
        }
    }


    // Update is called once per frame
    void Update () {
	    if (rotation_go != null&& rotation_go.activeSelf)
	    {
	        // The angle grows 50 degrees per second and wraps at 720. The mod 360 and negation
	        // then give a steady spin in the negative z direction. Only localRotation is set here,
	        // so the scale pulse from Awake keeps running.
	        run_circle_z += run_circle_speed*Time.deltaTime;
	        run_circle_z %= 720;
	        rotation_go.transform.localRotation = Quaternion.Euler( new Vector3(0, 0, -run_circle_z % 360));
	    }
	}
}
