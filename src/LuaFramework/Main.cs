using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// The framework's entry component: starts the facade once it wakes.
    /// </summary>
    public class Main : MonoBehaviour
    {
        void Start()
        {
            AppFacade.Instance.StartUp();
        }
    }
}
