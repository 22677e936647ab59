/*
 * From Awake onward, pulses its own object's scale toward 1.2 and back with an OutBack ease, each
 * half second.
 */
using UnityEngine;
using DG.Tweening;
using LuaFramework;

public class mapSelcetRect : MonoBehaviour {

	void Awake () {
		setAnimation();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void setAnimation(){
		gameObject.transform.DOScale(new Vector3(1.2f,1.2f,1.2f),0.5f).SetEase(Ease.OutBack).SetLoops(-1,LoopType.Yoyo).Play();
	}
}
