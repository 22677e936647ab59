using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class FarmCargoShipManager : MonoBehaviour
{
    public static FarmCargoShipManager m_instance;

    public List<GameObject> cargoShipPathList;

    /// <summary>
    /// 货轮摆动轨迹时长
    /// </summary>
    public float duration = 3.0f;

    /// <summary>
    /// 货轮运行轨迹速度
    /// </summary>
    public float run_speed = 20f;

    private bool is_cargoShip_runmove = false;
    private int run_id = 0;

    /// <summary>
    /// 货轮状态
    /// </summary>
    public int stateType = 0;

    /// <summary>
    /// 货轮gameobject
    /// </summary>
    public GameObject moveCargoShip_go;
    public Transform doTweenCargoship_tran;

    Tweener shake_cargoship;//通过tweener来获得Pause方法

    void Awake()
    {
        m_instance = this;

        // The sway is created once here and reused; other methods only pause or resume it, so it
        // must exist before setMoveCargoShip runs below.
        shake_cargoship = doTweenCargoship_tran
            .DOLocalMoveY(-1.0f, duration)
            .SetLoops(-1, LoopType.Yoyo);
        setMoveCargoShip(3);
    }
    void Update()
    {
        if (is_cargoShip_runmove)
        {
            CargoShipMovePath();
        }
    }

    [ContextMenu("DoTween")]
    public void DoTween()
    {
        shake_cargoship.PlayForward();
    }

    [ContextMenu("0")]
    public void setMoveCargoShip0() {
        setMoveCargoShip(0);
    }

    [ContextMenu("1")]
    public void setMoveCargoShip1() {
        setMoveCargoShip(1);
    }

    [ContextMenu("2")]
    public void setMoveCargoShip2() {
        setMoveCargoShip(2);
    }

    [ContextMenu("3")]
    public void setMoveCargoShip3() {
        setMoveCargoShip(3);
    }

    /// <summary>
    /// State 0 parks the ship swaying at path point 0 and state 3 parks it still at point 1 (0%2 and
    /// 3%2 give 0 and 1), 1 starts at point 0 heading to point 1, 2 starts at point 2 heading to
    /// point 0; any other value changes nothing but stateType.
    /// </summary>
    public void setMoveCargoShip(int _type) {
        stateType = _type;
        switch (stateType) {
            case 0: {/* 摇晃 */
                    is_cargoShip_runmove = false;
                    moveCargoShip_go.transform.position = cargoShipPathList[stateType % 2].transform.position;
                    shake_cargoship.PlayForward();
                }
                break;
            case 3:{/* 静止 */
                    is_cargoShip_runmove = false;
                    moveCargoShip_go.transform.position = cargoShipPathList[stateType % 2].transform.position;
                    shake_cargoship.Pause();
                }
                break;
            case 1:
            case 2:{/* 摇晃+轨迹 */
                    is_cargoShip_runmove = true;
                    run_id = stateType % 2;
                    // The list needs at least three entries or state 2 throws.
                    moveCargoShip_go.transform.position = cargoShipPathList[(stateType == 1) ? 0 : 2].transform.position;
                    shake_cargoship.PlayForward();
                }
                break;
        }
    }

    /// <summary>
    /// 货轮移动
    /// </summary>
    public void CargoShipMovePath() {
        float dist = Vector3.Distance(moveCargoShip_go.transform.position, cargoShipPathList[run_id].transform.position);
        // Stops within two frames of travel so MoveTowards never overshoots; at run_speed 20 and
        // 0.016 s a frame that is about 0.64 units.
        if (dist > Time.deltaTime * run_speed * 2)
        {
            moveCargoShip_go.transform.position = Vector3.MoveTowards(moveCargoShip_go.transform.position, cargoShipPathList[run_id].transform.position, Time.deltaTime * run_speed);
        }
        else {
            is_cargoShip_runmove = false;
            // Arrival advances the state by two: 1 becomes 3 (parked at point 1, the sway paused), 2
            // becomes 0 (swaying at point 0).
            stateType += 2; stateType %= 4;
            if (stateType == 3) shake_cargoship.Pause();
        }
    }
}
