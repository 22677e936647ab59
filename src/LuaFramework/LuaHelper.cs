namespace LuaFramework
{
    /// <summary>
    /// The managers that scripts and Lua reach, found through the facade.
    /// </summary>
    public static class LuaHelper
    {
        public static ResourceManager GetResManager()
        {
            return AppFacade.Instance.GetManager<ResourceManager>(ManagerName.Resource);
        }

        public static NetworkManager GetNetManager()
        {
            return AppFacade.Instance.GetManager<NetworkManager>(ManagerName.Network);
        }

        public static LuaManager GetLuaManager()
        {
            return AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
        }
    }
}
