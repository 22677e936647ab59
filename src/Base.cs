using LuaFramework;
using UnityEngine;

/// <summary>
/// Base of the framework's components: reaches the other managers through the facade.
/// </summary>
public class Base : MonoBehaviour
{
    ResourceManager m_ResMgr;

    protected ResourceManager ResManager
    {
        get
        {
            if (m_ResMgr == null)
            {
                m_ResMgr = AppFacade.Instance.GetManager<ResourceManager>(ManagerName.Resource);
            }
            return m_ResMgr;
        }
    }
}

public class Manager : Base
{
}
