/*
 * Registers MintegralADManager with a tolua LuaState so Lua scripts can call its five instance
 * methods and read four static string fields plus the static Instance. Each callback reads its
 * arguments from the Lua stack, calls the matching C# member, pushes any result and returns how
 * many values it pushed. Any exception is caught and handed to toluaL_exception, which reports it
 * to Lua as an error instead of letting it escape the callback.
 */
using System;
using LuaInterface;
using UnityEngine;
using DG.Tweening;
using System.Xml.Serialization;

public class MintegralADManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing MonoBehaviour as the base type registers the class in Lua as a subclass of
		// MonoBehaviour.
		L.BeginClass(typeof(MintegralADManager), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("MinInitData", new LuaCSFunction(MinInitData));
		L.RegFunction("initMTGSDK", new LuaCSFunction(initMTGSDK));
		L.RegFunction("initAllAds", new LuaCSFunction(initAllAds));
		L.RegFunction("loadAdType", new LuaCSFunction(loadAdType));
		L.RegFunction("showAdType", new LuaCSFunction(showAdType));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// The setter argument is null, so this field, the three below and Instance can only be
		// read from Lua.
		L.RegVar("MTGSDKAppIDForiOS", new LuaCSFunction(get_MTGSDKAppIDForiOS), null);
		L.RegVar("MTGSDKApiKeyForiOS", new LuaCSFunction(get_MTGSDKApiKeyForiOS), null);
		L.RegVar("MTGSDKAppIDForAndroid", new LuaCSFunction(get_MTGSDKAppIDForAndroid), null);
		L.RegVar("MTGSDKApiKeyForAndroid", new LuaCSFunction(get_MTGSDKApiKeyForAndroid), null);
		L.RegVar("Instance", new LuaCSFunction(get_Instance), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int MinInitData(IntPtr L)
	{
		try
		{
			// Lua method-call syntax (obj:MinInitData()) passes the instance as argument 1, so a
			// count of 1 means no further arguments; any other count raises a Lua error.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error if argument 1 is not a MintegralADManager.
			MintegralADManager obj = (MintegralADManager)ToLua.CheckObject<MintegralADManager>(L, 1);
			obj.MinInitData();
			// Returning 0 tells Lua nothing was pushed, so the call yields no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int initMTGSDK(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MintegralADManager obj = (MintegralADManager)ToLua.CheckObject<MintegralADManager>(L, 1);
			obj.initMTGSDK();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int initAllAds(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MintegralADManager obj = (MintegralADManager)ToLua.CheckObject<MintegralADManager>(L, 1);
			obj.initAllAds();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int loadAdType(IntPtr L)
	{
		try
		{
			// Two arguments are the instance plus one string, as in obj:loadAdType(name).
			ToLua.CheckArgsCount(L, 2);
			MintegralADManager obj = (MintegralADManager)ToLua.CheckObject<MintegralADManager>(L, 1);
			// Argument 2 is read as a string; an argument of an unsuitable type raises a Lua error
			// before loadAdType runs.
			string arg0 = ToLua.CheckString(L, 2);
			obj.loadAdType(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int showAdType(IntPtr L)
	{
		try
		{
			// Same shape as loadAdType: the instance and one string, forwarded to showAdType.
			ToLua.CheckArgsCount(L, 2);
			MintegralADManager obj = (MintegralADManager)ToLua.CheckObject<MintegralADManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.showAdType(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so if either operand is not a UnityEngine.Object the
			// cast throws and the catch turns it into a Lua error.
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == treats a destroyed object as equal to null, so a destroyed
			// instance compares equal to nil here.
			bool o = obj == obj2;
			LuaDLL.lua_pushboolean(L, o);
			// Exactly one value, the boolean, was pushed.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_MTGSDKAppIDForiOS(IntPtr L)
	{
		try
		{
			// The static field is read on every Lua access, so a later change on the C# side shows
			// up in the next Lua read.
			LuaDLL.lua_pushstring(L, MintegralADManager.MTGSDKAppIDForiOS);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_MTGSDKApiKeyForiOS(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, MintegralADManager.MTGSDKApiKeyForiOS);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_MTGSDKAppIDForAndroid(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, MintegralADManager.MTGSDKAppIDForAndroid);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_MTGSDKApiKeyForAndroid(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, MintegralADManager.MTGSDKApiKeyForAndroid);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			// Like the string getters, Instance is read on each access rather than cached on the
			// Lua side.
			ToLua.Push(L, MintegralADManager.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
