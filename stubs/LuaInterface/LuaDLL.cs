// Stands in for ToLua's LuaDLL, LuaCSFunction, MonoPInvokeCallbackAttribute and Debugger (LuaInterface):
// the Lua C API calls the *Wrap.cs files make, over KeraLua. Checks throw LuaException, which the
// bridge turns into a Lua error; toluaL_exception and luaL_throw hand an error back to Lua.
using System;
using KeraLua;

// The wraps name it without a namespace (XMLLoadWrap has no using), so it sits at the top level.
[AttributeUsage(AttributeTargets.Method)]
public class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    public static class Debugger
    {
        public static void Log(string msg) { UnityEngine.Debug.Log(msg); }
        public static void LogWarning(string msg) { UnityEngine.Debug.LogWarning(msg); }
        public static void LogError(string msg) { UnityEngine.Debug.LogError(msg); }
    }

    public static class LuaDLL
    {
        static Lua Get(IntPtr L) { return LuaState.GetLua(L); }

        public static int lua_gettop(IntPtr L) { return Get(L).GetTop(); }
        public static void lua_pushvalue(IntPtr L, int index) { Get(L).PushCopy(index); }
        public static void lua_pushstring(IntPtr L, string s) { Get(L).PushString(s); }
        public static void lua_pushboolean(IntPtr L, bool b) { Get(L).PushBoolean(b); }
        public static void lua_pushinteger(IntPtr L, long n) { Get(L).PushInteger(n); }
        public static double lua_tonumber(IntPtr L, int index) { return Get(L).ToNumber(index); }
        public static int lua_isuserdata(IntPtr L, int index) { return Get(L).IsUserData(index) ? 1 : 0; }

        public static double luaL_checknumber(IntPtr L, int index)
        {
            Lua l = Get(L);
            if (!l.IsNumber(index)) throw ToLua.ArgError(L, index, "number");
            return l.ToNumber(index);
        }

        public static bool luaL_checkboolean(IntPtr L, int index)
        {
            Lua l = Get(L);
            if (l.Type(index) != LuaType.Boolean) throw ToLua.ArgError(L, index, "boolean");
            return l.ToBoolean(index);
        }

        // Leaves the message on the stack for the bridge to raise as a Lua error once the C# function returns.
        public static int luaL_throw(IntPtr L, string message)
        {
            Get(L).PushString(message);
            LuaState.errorPending = true;
            return -1;
        }

        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
        {
            if (o == null && msg != null) return luaL_throw(L, msg);
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return luaL_throw(L, e.Message);
        }

        // Replaces the object on top of the stack with a table whose [key] runs get(object, key) and set(object, key, value).
        public static void tolua_bindthis(IntPtr L, LuaCSFunction get, LuaCSFunction set)
        {
            LuaState s = LuaState.Get(L);
            Lua l = Get(L);
            s.PushHelper(l, "bindthis");
            l.Insert(-2);
            s.PushTrampoline(l, get, LuaState.currentFunction);
            if (set != null) s.PushTrampoline(l, set, LuaState.currentFunction);
            else l.PushNil();
            l.Call(3, 1);
        }
    }
}
