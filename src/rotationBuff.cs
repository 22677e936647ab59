/*
 * Spins rotation_go clockwise about z at 50 degrees per second, but only while it is set and
 * active. The stored angle wraps at 720, and only its remainder modulo 360 is applied, negated.
 */
using UnityEngine;

public class rotationBuff : MonoBehaviour
{
    public GameObject rotation_go;
    private float run_circle_z;
    private float run_circle_speed = 50f;
    // Use this for initialization
    void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (rotation_go != null && rotation_go.activeSelf)
	    {
	        run_circle_z += run_circle_speed*Time.deltaTime;
	        run_circle_z %= 720;
	        rotation_go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -run_circle_z%360));
	    }
	}
}
