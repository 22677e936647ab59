/*
 * Drives this object once along carPathList per setMoveCar call: Update calls CarMovePath only
 * while is_car_runmove is set, and the animator and particles run only during that trip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FarmCarManager : MonoBehaviour {	
public static FarmCarManager m_instance;
	

	private float run_speed = 34f;
	public List<GameObject> carPathList;

	private bool is_car_runmove = false;
	private int run_id =0;

	public Animator animator_go;
	public ParticleSystem ps_go;
	void Awake () {	
		m_instance = this;

		animator_go.enabled = false;
		ps_go.Stop ();
	}	
	void Update () {	
		if (is_car_runmove)
		{
			CarMovePath ();
		}
	}	

	public void setMoveCar()
	{
		is_car_runmove = true;
		run_id = 0;

		animator_go.enabled = true;
		ps_go.Simulate (0.1f);
		ps_go.Play ();
		// The trip starts at the last waypoint, mirrored, heading for waypoint 0.
		gameObject.transform.position = carPathList [carPathList.Count - 1].transform.position;

		gameObject.transform.localScale = new Vector3 (-1, 1, 1);
	}

	public void CarMovePath()
	{
		var distancePos = Vector3.Distance (gameObject.transform.position, carPathList [run_id].transform.position);
		// Arrival counts within two frame steps, e.g. 0.02s deltaTime gives 1.36 units, so the car
		// does not overshoot and oscillate.
		if (distancePos > Time.deltaTime * run_speed * 2f) 
		{				
			gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, carPathList [run_id].transform.position, Time.deltaTime * run_speed);
		} 
		else 
		{
			run_id++;
			// After waypoint 0 the car jumps straight to waypoint 1 unmirrored; with three
			// waypoints it then drives to index 2 and stops.
			if (run_id == 1) 
			{
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.position = carPathList [run_id].transform.position;
				run_id++;
			}else if (run_id >= 2) {
				gameObject.transform.localScale = new Vector3 (-1, 1, 1);
			}else {
				gameObject.transform.localScale = Vector3.one;
			}


			if (carPathList.Count <= run_id) {
				run_id = 0;
				is_car_runmove = false;

				animator_go.enabled = false;
				ps_go.Stop ();
			}
		}

}

}
