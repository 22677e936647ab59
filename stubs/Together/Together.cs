// Stand-in for the Together (Yomob) ads SDK's components Example and YomobManager. Plain stand-ins: components
// with no members; Global adds them and nothing calls them, so they show no ad.
using UnityEngine;

public class Example : MonoBehaviour { }

public class YomobManager : MonoBehaviour { }
