using System.IO;
using LuaInterface;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Opens the Lua state with the wraps bound (Awake), runs the game's Main.lua and its Main() (Start),
    /// and calls Lua functions for the scripts.
    /// </summary>
    public class LuaManager : Manager
    {
        /// <summary>
        /// Folder of the game's Lua scripts (Main.lua and what it requires); null means Util.DataPath + "lua/".
        /// </summary>
        public static string LuaFolder;

        LuaState lua;

        public static string LuaPath
        {
            get { return LuaFolder ?? Util.DataPath + "lua/"; }
        }

        void Awake()
        {
            lua = new LuaState();
            LuaBinder.Bind(lua);
            DelegateFactory.Init();
        }

        void Start()
        {
            if (!File.Exists(Path.Combine(LuaPath, "Main.lua")))
            {
                Debug.LogError("LuaManager: no Main.lua in " + LuaPath + " (the game's Lua scripts go there)");
                return;
            }
            lua.AddSearchPath(LuaPath);
            lua.DoFile("Main.lua");
            LuaFunction main = lua.GetFunction("Main");
            if (main != null)
            {
                main.Call();
                main.Dispose();
            }
        }

        /// <summary>
        /// Calls the Lua function at a dotted name and returns its results; logs and gives null when Lua lacks it.
        /// </summary>
        public object[] CallFunction(string funcName, params object[] args)
        {
            LuaFunction func = lua == null ? null : lua.GetFunction(funcName);
            if (func == null)
            {
                Debug.LogWarning("LuaManager: no Lua function " + funcName);
                return null;
            }
            try
            {
                return func.Call(args);
            }
            finally
            {
                func.Dispose();
            }
        }

        void OnDestroy()
        {
            if (lua != null) lua.Dispose();
            lua = null;
        }
    }
}
