/*
 * Maps NotiConst.DISPATCH_MESSAGE to SocketCommand, then adds each manager as a component under
 * its ManagerName key. GetManager, LuaHelper and Base.ResManager find the managers by these keys,
 * so a key that does not match gives them null.
 */
namespace LuaFramework
{
    /// <summary>
    /// Sent once by AppFacade.StartUp: registers the socket command and adds the managers to
    /// GameXyFarmManager.
    /// </summary>
    public class StartUpCommand : ControllerCommand
    {
        public override void Execute(IMessage message)
        {
            AppFacade.Instance.RegisterCommand(NotiConst.DISPATCH_MESSAGE, typeof(SocketCommand));

            // AddManager hands back the live component already stored under a key, so running this
            // again adds no second copy. LuaManager's Start, which runs Main.lua, comes only after
            // this call has added all five managers.
            AppFacade.Instance.AddManager<LuaManager>(ManagerName.Lua);
            AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource);
            AppFacade.Instance.AddManager<SoundManager>(ManagerName.Sound);
            AppFacade.Instance.AddManager<NetworkManager>(ManagerName.Network);
            AppFacade.Instance.AddManager<SDKManager>(ManagerName.SDK);
        }
    }

    public class ManagerName
    {
        public const string Lua = "LuaManager";
        public const string Resource = "ResourceManager";
        public const string Sound = "SoundManager";
        public const string Network = "NetworkManager";
        public const string SDK = "SDKManager";
    }
}
