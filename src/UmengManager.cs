/*
 * Forwards Unity's application pause, resume and quit callbacks to the matching Umeng Analytics
 * calls.
 */
using UnityEngine;
using Umeng;

public class UmengManager : MonoBehaviour {


	void OnApplicationPause(bool isPause){

		if (isPause) {
		
			Analytics.onPause();
		} else {
		
			Analytics.onResume();
		}
	}

	void OnApplicationQuit(){
	
		Analytics.onKillProcess ();
	}

}
