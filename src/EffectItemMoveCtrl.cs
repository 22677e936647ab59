/*
 * Moves an object along a randomly bent quadratic Bézier curve toward a target point and then
 * deactivates it. setMovePosition picks a control point offset from the current position toward
 * the target, and setPointList samples the curve into the point list. LateUpdate then advances one
 * sample every stepTime seconds. It does nothing while point is null, so setMovePosition must be
 * called before any movement happens.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectItemMoveCtrl : MonoBehaviour {

    private List<Vector3> point;

    private float Timer;
    private Vector3 endVer;
    private Vector3 middleVer;
    private float middle_x;
    private float middle_y;
    private int next_id ;

    private float mini_number;
    private float max_number;

    private float Speed = 40;
    private int  addSpeedNumber = 7;
    private float  stepTime = 0.02f;

    public void setMovePosition(Vector3 _end)
    {
        
        endVer = _end;
        stepTime = 0.02f;

        // A horizontal gap over 100 units uses a fixed 50–100 offset range; otherwise the range is
        // 30%–90% of the gap, e.g. a gap of 60 gives 18–54.
        if (Mathf.Abs(endVer.x - transform.position.x)>100)
        {
            mini_number = 50;
            max_number = 100;
        }
        else
        {
            mini_number = Mathf.Abs(endVer.x - transform.position.x) * 0.3f;
            max_number = mini_number * 3;
        }
        if (endVer.x > transform.position.x)
        {

            middle_x = transform.position.x + Random.Range(mini_number,max_number);
        }
        else
        {
            middle_x = transform.position.x - Random.Range(mini_number, max_number);
        }

        if (Mathf.Abs(endVer.y - transform.position.y)>100)
        {
            mini_number = 40;
            max_number = 120;
        }
        else
        {
            mini_number = Mathf.Abs(endVer.x - transform.position.x) * 0.4f;
            max_number = mini_number * 3.5f;
        }
        if (endVer.y > transform.position.y)
        {
            // Random.Range with int arguments returns 20..59, pushed to the target's side.
            middle_y = transform.position.y +Random.Range(20,60);
        }
        else
        {
            middle_y = transform.position.y - Random.Range(20, 60);
        }
        middleVer= new Vector3(middle_x, middle_y, 0);

        setPointList();
    }

    private void setPointList()
    {
        point = new List<Vector3>();

        next_id = 1;

        // With Speed 40 this yields 41 samples at t = i/40 for i = 1..41.
        for (int i = 1; i < Speed+2; i++)
        {
            Vector3 p1 = Vector3.Lerp(transform.position, middleVer, i / Speed);
            Vector3 p2 = Vector3.Lerp(middleVer, endVer, i / Speed);
            point.Add(Vector3.Lerp(p1, p2, i / Speed));
        }
    }

    private void LateUpdate()
    {
        if (point!=null && point.Count>=Speed-2)
        {
            Timer += Time.deltaTime;

            if (Timer > stepTime)
            {
                Timer = 0;

                // Places the object 2% of the way from the previous sample toward the current one.
                transform.position = Vector3.Lerp(point[next_id-1],point[next_id],stepTime);
                next_id++;
                // After the last sample the list is dropped and the object hidden, so reuse needs
                // a new setMovePosition call.
                if (next_id >= point.Count)
                {
                    point = null;
                    next_id = 1;

                    gameObject.SetActive(false);
                }
            }
        }
    }
}
