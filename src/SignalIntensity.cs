/*
 * Polls Unity's reachability every frame. On a local-area connection it stores
 * SDKManager.m_instance.getObtainWifiInfo() in m_intensityNumber and sets is_wifi. In any other
 * state the last number is kept and is_wifi is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignalIntensity : MonoBehaviour
{
    public int m_intensityNumber = 0;
    public bool is_wifi;
    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
	{
	   switch (Application.internetReachability)
	   {
	         case NetworkReachability.NotReachable:
                break;
	         case NetworkReachability.ReachableViaCarrierDataNetwork:
                break;
	         case NetworkReachability.ReachableViaLocalAreaNetwork:
                //当前为Wifi上网状态
                m_intensityNumber = SDKManager.m_instance.getObtainWifiInfo();
                break;
	         default:
                break;
	   }

	    is_wifi = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
	}
}
