using LuaInterface;

namespace LuaFramework
{
    /// <summary>
    /// Registers the wraps with the Lua state, bases before the classes that derive from them.
    /// </summary>
    public static class LuaBinder
    {
        public static void Bind(LuaState L)
        {
            L.BeginModule(null);
            XMLLoadWrap.Register(L);
            MintegralADManagerWrap.Register(L);
            L.BeginModule("System");
            L.BeginModule("Xml");
            System_Xml_XmlNodeWrap.Register(L);
            System_Xml_XmlDocumentWrap.Register(L);
            L.EndModule();
            L.EndModule();
            L.BeginModule("Umeng");
            L.BeginModule("GA");
            Umeng_GA_PaySourceWrap.Register(L);
            L.EndModule();
            L.EndModule();
            ManagerWrap.Register(L);
            L.EndModule();
        }
    }
}
