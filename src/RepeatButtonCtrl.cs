/*
 * While pressed, waits delay seconds and then calls SellCtrl's ItemNumAdd (for an object named
 * AddBtn) or ItemNumMinus (any other name) at most once per interval. Both press and release reset
 * the countdown. With the defaults, a held button starts repeating after about one second, then
 * fires about five times per second.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RepeatButtonCtrl : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    private bool isPointDown;
    private float lastInvokeTime;
    public float interval = 0.2f;
    public float delay = 1.0f;
    private float m_Delay;
    // Use this for initialization
    void Start ()
    {
	    m_Delay = delay;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (isPointDown)
	    {
	        // The countdown is decremented in the same test, each frame while held.
	        if ((m_Delay -=Time.deltaTime)>0)
	        {
	            return;
	        }
	        if (Time.time - lastInvokeTime > interval)
	        {
                if (gameObject.name == "AddBtn")
                {
                    LuaFramework.Util.CallMethod("SellCtrl", "ItemNumAdd");
	            }
	            else
	            {
	                LuaFramework.Util.CallMethod("SellCtrl", "ItemNumMinus");
                }
	            lastInvokeTime = Time.time;
	        }
	    }
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointDown = true;
        m_Delay = delay;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointDown = false;
        m_Delay = delay;
    }

}
