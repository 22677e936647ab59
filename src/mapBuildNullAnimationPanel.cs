/*
 * Loops the assigned object endlessly: it widens by 20% and bobs up 0.5 local units with an
 * OutBack ease over each second; nothing happens if showFinish_go is unassigned.
 */
using UnityEngine;
using DG.Tweening;

public class mapBuildNullAnimationPanel : MonoBehaviour {
	public GameObject showFinish_go;
	float finish_scale_x=1;
	void Awake () {
		if(showFinish_go!=null){
			finish_scale_x=showFinish_go.transform.localScale.x;
			showFinish_go.transform.DOScaleX(finish_scale_x*1.2f,1f).SetEase(Ease.OutBack).SetLoops(-1,LoopType.Yoyo).Play();
			showFinish_go.transform.DOLocalMoveY(0.5f,1f).SetRelative(true).SetEase(Ease.OutBack).SetLoops(-1,LoopType.Yoyo).Play();
		}
	}
	
	
}
