using System;
using System.IO;
using LuaFramework;
using UnityEngine;

// LuaTestHost.Start(mainLua): EngineHost.Reset, mainLua as Main.lua in a temp folder, LuaManager on a new GameXyFarmManager, one Step (Main.lua and Main() run); returns the LuaManager, throws if Main.lua fails.
public static class LuaTestHost
{
    public static LuaManager Start(string mainLua)
    {
        EngineHost.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "farm-lua-" + Environment.ProcessId);
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "Main.lua"), mainLua);
        LuaManager.LuaFolder = dir;
        UnityEngine.Object.DontDestroyOnLoad(new GameObject("GameXyFarmManager"));
        LuaManager lua = AppFacade.Instance.AddManager<LuaManager>(ManagerName.Lua);
        EngineHost.Step();
        if (EngineHost.Exceptions.Count > 0) throw new Exception("Main.lua failed", EngineHost.Exceptions[0]);
        return lua;
    }
}
