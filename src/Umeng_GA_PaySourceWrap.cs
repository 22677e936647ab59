/*
 * Exposes the PaySource enum to Lua through the ToLua binding layer. Register builds a Lua enum
 * table in which every named member becomes a field backed by a getter, and it adds an IntToEnum
 * function that turns a Lua number into the enum. Each getter pushes one enum value onto the Lua
 * stack and reports one result. Register also installs CheckType and Push as the per-type hooks
 * that generic marshalling code uses to test and push PaySource values, so it must run on a
 * LuaState before Lua code uses this enum.
 */
using System;
using LuaInterface;

public class Umeng_GA_PaySourceWrap
{
    /// <summary>
    /// Fields and the function go between BeginEnum and EndEnum so they land in the enum's table.
    /// Each field gets a getter and a null setter, so this table offers Lua no way to assign them.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginEnum(typeof(global::Umeng.GA.PaySource));
        L.RegVar("AppStore", get_AppStore, null);
        L.RegVar("支付宝", get_支付宝, null);
        L.RegVar("网银", get_网银, null);
        L.RegVar("财付通", get_财付通, null);
        L.RegVar("移动", get_移动, null);
        L.RegVar("联通", get_联通, null);
        L.RegVar("电信", get_电信, null);
        L.RegVar("Paypal", get_Paypal, null);
        L.RegVar("Source9", get_Source9, null);
        L.RegVar("Source10", get_Source10, null);
        L.RegVar("Source11", get_Source11, null);
        L.RegVar("Source12", get_Source12, null);
        L.RegVar("Source13", get_Source13, null);
        L.RegVar("Source14", get_Source14, null);
        L.RegVar("Source15", get_Source15, null);
        L.RegVar("Source16", get_Source16, null);
        L.RegVar("Source17", get_Source17, null);
        L.RegVar("Source18", get_Source18, null);
        L.RegVar("Source19", get_Source19, null);
        L.RegVar("Source20", get_Source20, null);
        L.RegVar("微信", get_微信, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        // These static hooks are shared per type rather than per LuaState, so calling Register
        // again simply overwrites them with the same delegates.
        TypeTraits<global::Umeng.GA.PaySource>.Check = CheckType;
        StackTraits<global::Umeng.GA.PaySource>.Push = Push;
    }
 
    /// <summary>
    /// Forwards to the general ToLua.Push overload for this enum; Register stores it in StackTraits
    /// so generic code can push a PaySource without knowing this class.
    /// </summary>
    static void Push(IntPtr L, global::Umeng.GA.PaySource arg)
    {
        ToLua.Push(L, arg);
    }
 
    /// <summary>
    /// Reports whether the Lua value at stack index pos is accepted as this enum, by passing the
    /// enum's Type to TypeChecker.
    /// </summary>
    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(global::Umeng.GA.PaySource), L, pos);
    }

    /// <summary>
    /// Each getter leaves exactly one value on the Lua stack and returns 1, which Lua reads as the
    /// number of results; every getter below follows this pattern.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AppStore(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.AppStore);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_支付宝(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.支付宝);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_网银(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.网银);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_财付通(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.财付通);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_移动(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.移动);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_联通(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.联通);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_电信(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.电信);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Paypal(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Paypal);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source9(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source9);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source10(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source10);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source11(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source11);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source12(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source12);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source13(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source13);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source14(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source14);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source15(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source15);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source16(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source16);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source17(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source17);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source18(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source18);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source19(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source19);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Source20(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.Source20);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_微信(IntPtr L)
    {
        ToLua.Push(L, global::Umeng.GA.PaySource.微信);
        return 1;
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // Reads argument 1 as a Lua number and truncates it toward zero with the int cast, so 3.9
        // becomes 3. In the standard Lua C API, lua_tonumber gives 0 for a non-numeric argument.
        int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
        // The enum cast does no range check, so a number that matches no named member still yields
        // a PaySource holding that integer.
        global::Umeng.GA.PaySource o = (global::Umeng.GA.PaySource)arg0;
        ToLua.Push(L, o);
        return 1;
    }
}
