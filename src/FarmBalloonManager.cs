/*
 * Moves a balloon between path points. setMoveBalloon sets a state: states 1 and 2 start a
 * per-frame walk in Update toward a target point while a looping sway tween plays. On arrival the
 * walk stops, the tween pauses and the state advances by two modulo four.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class FarmBalloonManager : MonoBehaviour
{
	public static FarmBalloonManager m_instance;
	public List<GameObject> BalloonPathList;
	bool is_balloon_runmove;
	int run_id = 0;
	float run_speed = 20;
	public int stateType = 0;

	public GameObject balloon_go,moveBalloon_go;

	void Awake()
	{
		m_instance = this;
		setMoveBalloon(3);
		shake_balloon = balloon_go.transform.DOLocalMoveX (0.6f, 7.0f).SetLoops (-1, LoopType.Yoyo);
		shake_balloon.Pause();
	}
    void Update()
	{
		if (is_balloon_runmove) {
			BalloonMovePath ();
		}
	}
	DG.Tweening.Tweener shake_balloon;
	public void setMoveBalloon(int _type){
		stateType = _type;
		switch (stateType) {
		case  0:
		case 3:
			is_balloon_runmove = false;
			// State 0 parks the balloon at point 0 and state 3 parks it at point 1.
			moveBalloon_go.transform.position =  BalloonPathList [(stateType % 2)].transform.position;
			break;
		case 1:
		case 2:
			is_balloon_runmove = true;
			run_id = stateType % 2;
			// State 1 starts at point 0 and heads for point 1, while state 2 starts at point 2 and
			// heads for point 0.
			moveBalloon_go.transform.position =  BalloonPathList [ (stateType == 1 ? 0 : 2) ].transform.position;
			shake_balloon.PlayForward ();
			break;
		default:
			break;
		}
	}
	public void BalloonMovePath( )
	{
		float length = Vector3.Distance( moveBalloon_go.transform.position, BalloonPathList[run_id].transform.position );

		// The walk ends within two frame steps of the target, so state 1 becomes 3 and state 2
		// becomes 0.
		if(length > Time.deltaTime * run_speed * 2)
		{
			moveBalloon_go.transform.position = Vector3.MoveTowards( moveBalloon_go.transform.position, BalloonPathList[run_id].transform.position, Time.deltaTime * run_speed);

		}else {
			is_balloon_runmove = false;
			stateType +=2;
			stateType %=4;
			shake_balloon.Pause();
		}
	}



}
