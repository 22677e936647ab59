/*
 * Keeps one lazily created facade that registers the start-up command while the framework
 * initializes, then sends it once from StartUp.
 */
using UnityEngine;
using LuaFramework;

public class AppFacade : Facade
{

    private static AppFacade _instance;
    public AppFacade()
        : base()
    {
    }

    public static AppFacade Instance
    {
        get
        {
            // The facade is built on first access, and later reads return that same object.
            if (_instance == null)
            {
                _instance = new AppFacade();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 初始化
    /// @InitFramework(启动游戏的时候，发一次Startup)
    /// </summary>
    protected override void InitFramework()
    {
        base.InitFramework();
        RegisterCommand(NotiConst.START_UP, typeof(StartUpCommand));
    }

    /// <summary>
    /// 启动框架
    /// @StartUpFramework
    /// </summary>
    public void StartUp()
    {
        SendMessageCommand(NotiConst.START_UP, null);
        // This runs only after the start-up message has been sent.
        RemoveMultiCommand(NotiConst.START_UP);
    }
}
