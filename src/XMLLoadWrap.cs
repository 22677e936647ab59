/// <summary>
/// Exposes the static methods of XMLLoad to Lua scripts through the ToLua bridge. Register builds a
/// Lua class table for XMLLoad and binds each Lua-visible name to a static callback in this class.
/// When Lua calls one of those names, the callback checks the count and types of the arguments on
/// the Lua stack, forwards them to the XMLLoad method of the same name, and pushes the return value
/// back. Most callbacks take an XmlNode followed by string keys and return one string; a few take
/// only strings, take numbers, return a string array or an integer, or return nothing. Any C#
/// exception raised while checking or calling is caught and re-raised as a Lua error.
/// </summary>
public class XMLLoadWrap
{
	/// <summary>
	/// Register must run against a Lua state before any script can reach XMLLoad. Every RegFunction
	/// call between BeginClass and EndClass attaches to the class table that BeginClass opened, so
	/// a new binding has to be added inside that pair and not after EndClass.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the Lua class table for XMLLoad and names System.Object as its base type; the
		// RegFunction calls that follow fill this table until EndClass closes it.
		L.BeginClass(typeof(XMLLoad), typeof(System.Object), null);
		// The string is the name Lua code uses and the second argument is the callback defined
		// below. The two are tied together only here, so renaming the string changes what scripts
		// must call without touching the C# method, and a callback left out of this list cannot be
		// reached from Lua.
		L.RegFunction("Getgame_stageInfo", Getgame_stageInfo);
		L.RegFunction("Getstore_levelInfo", Getstore_levelInfo);
		L.RegFunction("GetbuildInfo", GetbuildInfo);
		L.RegFunction("GetbuildingInfo", GetbuildingInfo);
		L.RegFunction("Getbuilding_makeInfo", Getbuilding_makeInfo);
		L.RegFunction("Getbuilding_recycleInfo", Getbuilding_recycleInfo);
		L.RegFunction("Getbuilding_unlockInfo", Getbuilding_unlockInfo);
		L.RegFunction("Getbuilding_initialInfo", Getbuilding_initialInfo);
		// This List name and Getbuilding_initialInfo above are separate bindings with their own
		// argument counts. From Lua they are two distinct functions, not overloads of one
		// function.
		L.RegFunction("Getbuilding_initialInfoList", Getbuilding_initialInfoList);
		L.RegFunction("Getplayer_levelInfo", Getplayer_levelInfo);
		L.RegFunction("Getout_putInfo", Getout_putInfo);
		L.RegFunction("Getout_putProtectSec", Getout_putProtectSec);
		L.RegFunction("GetanimationInfo", GetanimationInfo);
		L.RegFunction("GetlikabilityInfo", GetlikabilityInfo);
		L.RegFunction("GetlikabilityMaxInfo", GetlikabilityMaxInfo);
		L.RegFunction("Getmission_nameInfo", Getmission_nameInfo);
		L.RegFunction("Getmission_poolInfo", Getmission_poolInfo);
		L.RegFunction("Getmission_dataInfo", Getmission_dataInfo);
		L.RegFunction("Getsteal_strengthInfo", Getsteal_strengthInfo);
		L.RegFunction("Getsteal_numberInfo", Getsteal_numberInfo);
		L.RegFunction("GetAchieveIDInfo", GetAchieveIDInfo);
		L.RegFunction("GetAchieveInfo", GetAchieveInfo);
		L.RegFunction("GetprizeInfo", GetprizeInfo);
		L.RegFunction("GetPrize_freeInfo", GetPrize_freeInfo);
		L.RegFunction("GetPrize_redpaperInfo", GetPrize_redpaperInfo);
		// Redpaper7Day and Redpaper are bound to different callbacks that take two arguments and
		// one argument respectively.
		L.RegFunction("Redpaper7Day", Redpaper7Day);
		L.RegFunction("Redpaper", Redpaper);
		L.RegFunction("GetbuffInfo", GetbuffInfo);
		L.RegFunction("GetAudioClip", GetAudioClip);
		L.RegFunction("GetputcashInfo", GetputcashInfo);
		L.RegFunction("GetInvitationInfo", GetInvitationInfo);
		L.RegFunction("GetfamilyLevelInfo", GetfamilyLevelInfo);
		L.RegFunction("GetfamilyJobInfo", GetfamilyJobInfo);
		L.RegFunction("GetFixedNpcInfo", GetFixedNpcInfo);
		// This get/set pair, like the steal-data and name-head pairs further down, takes plain
		// strings with no XmlNode in front.
		L.RegFunction("getNpcPetPKData", getNpcPetPKData);
		L.RegFunction("setNpcPetPKData", setNpcPetPKData);
		L.RegFunction("GetNpcIcon", GetNpcIcon);
		L.RegFunction("GetRandomdNpcInfo", GetRandomdNpcInfo);
		L.RegFunction("GetRandomdLevelNpcInfo", GetRandomdLevelNpcInfo);
		L.RegFunction("GetyindaoInfo", GetyindaoInfo);
		L.RegFunction("ReadCensorWordsStrings", ReadCensorWordsStrings);
		L.RegFunction("getNpcStealData", getNpcStealData);
		L.RegFunction("setNpcStealData", setNpcStealData);
		L.RegFunction("SetNpcNameHead", SetNpcNameHead);
		L.RegFunction("GetNpcNameHead", GetNpcNameHead);
		L.RegFunction("GetMonthCardInfo", GetMonthCardInfo);
		L.RegFunction("GetShopStoreInfoList", GetShopStoreInfoList);
		L.RegFunction("GetShopStoreInfo", GetShopStoreInfo);
		L.RegFunction("GetFirstPayInfo", GetFirstPayInfo);
		L.RegFunction("GetcropgetmoneyInfo", GetcropgetmoneyInfo);
		L.RegFunction("GettimeInfo", GettimeInfo);
		L.RegFunction("GetparcelInfo", GetparcelInfo);
		L.RegFunction("GetBalloonInfo", GetBalloonInfo);
		L.RegFunction("GetPetsLevelInfo", GetPetsLevelInfo);
		L.RegFunction("GetPetsMedalInfo", GetPetsMedalInfo);
		L.RegFunction("GetPetsMoreInfo", GetPetsMoreInfo);
		L.RegFunction("GetPetsRankInfo", GetPetsRankInfo);
		// GetPetsStatsInfo and GetRechargeData are the only bindings in this list whose callbacks
		// accept more than one argument count.
		L.RegFunction("GetPetsStatsInfo", GetPetsStatsInfo);
		L.RegFunction("GetShareAward", GetShareAward);
		L.RegFunction("GetNewMonthInfo", GetNewMonthInfo);
		L.RegFunction("GetfuhaoInfo", GetfuhaoInfo);
		L.RegFunction("GetadvertInfo", GetadvertInfo);
		L.RegFunction("GetFamilyNumberInfo", GetFamilyNumberInfo);
		L.RegFunction("GetGiftInfoList", GetGiftInfoList);
		L.RegFunction("GetGiftInfo", GetGiftInfo);
		L.RegFunction("GetCityInfo", GetCityInfo);
		L.RegFunction("GetCityInfoData", GetCityInfoData);
		L.RegFunction("GetRechargeData", GetRechargeData);
		L.RegFunction("GoldenEgg", GoldenEgg);
		L.RegFunction("GetHuoyueTaskInfo", GetHuoyueTaskInfo);
		L.RegFunction("GetHuoyueRewardInfo", GetHuoyueRewardInfo);
		L.RegFunction("LoadUserSkill", LoadUserSkill);
		L.RegFunction("GetPetsAdventureInfo", GetPetsAdventureInfo);
		// Lua creates instances with XMLLoad.New(), which goes through _CreateXMLLoad rather than
		// straight to the C# constructor.
		L.RegFunction("New", _CreateXMLLoad);
		// The __tostring metamethod lets Lua's tostring() describe an XMLLoad instance through
		// ToLua's shared op_ToString helper.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// This attribute marks the method as a native callback so that ahead-of-time builds such as
	/// IL2CPP can pass it to the Lua library as a function pointer. Every callback in this class
	/// carries it, and a new callback needs it too.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateXMLLoad(System.IntPtr L)
	{
		// Every callback wraps its whole body in try so that a C# exception becomes a Lua error
		// through toluaL_exception and does not unwind through native Lua frames.
		try
		{
			// On entry a C function's stack holds only the arguments it was called with, so
			// lua_gettop gives their number.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the zero-argument form is accepted. XMLLoad.New(x) with any argument falls
			// through to the error branch.
			if (count == 0)
			{
				XMLLoad obj = new XMLLoad();
				// PushObject places the new instance on the Lua stack. Returning 1 tells Lua that
				// one result was pushed.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error with this message. Its int is returned only to
				// satisfy the callback signature.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: XMLLoad.New");
			}
		}
		catch (System.Exception e)
		{
			// toluaL_exception turns the caught exception into a Lua error, so the script sees a
			// failure and does not get a return value.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getgame_stageInfo(System.IntPtr L)
	{
		// All callbacks below follow the same shape: check the argument count, read each argument
		// by stack position, call XMLLoad, push the result, and return how many values were
		// pushed.
		try
		{
			// CheckArgsCount raises a Lua error unless exactly three arguments were passed: the
			// node and two strings. The target is static, so Lua must call it with a dot. A colon
			// call on an XMLLoad instance adds the instance as an extra first argument, makes the
			// count four and fails here.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			// Stack positions start at 1, so position 1 is the first Lua argument.
			// CheckObject<XmlNode> raises a Lua error when that value is of some other type.
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			// Arguments are read in stack order. Lua's second and third arguments map to the
			// second and third parameters of the XMLLoad method.
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			// The result is exactly what XMLLoad.Getgame_stageInfo returns; this wrapper adds no
			// lookup or processing of its own.
			string o = XMLLoad.Getgame_stageInfo(arg0, arg1, arg2);
			// The arguments stay on the stack beneath the pushed string. Lua takes only the top
			// value because the callback returns 1.
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getstore_levelInfo(System.IntPtr L)
	{
		try
		{
			// Two arguments are required: the node at position 1 and one string key at position 2.
			// Calling with just the node, or with a third value, fails this check.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getstore_levelInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetbuildInfo(System.IntPtr L)
	{
		try
		{
			// GetbuildInfo takes only the node. Passing even one extra value, such as a key,
			// raises a Lua error here.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.GetbuildInfo(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetbuildingInfo(System.IntPtr L)
	{
		try
		{
			// Same two-argument shape as Getstore_levelInfo: node first, then a string, with a
			// single string pushed back.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetbuildingInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getbuilding_makeInfo(System.IntPtr L)
	{
		try
		{
			// The make, recycle, unlock and initial bindings that follow each check for exactly
			// two arguments, node then string, before forwarding to the XMLLoad method of the same
			// name.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getbuilding_makeInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getbuilding_recycleInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getbuilding_recycleInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getbuilding_unlockInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getbuilding_unlockInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getbuilding_initialInfo(System.IntPtr L)
	{
		try
		{
			// Unlike Getbuilding_initialInfoList below, this form needs the string as well as the
			// node.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getbuilding_initialInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getbuilding_initialInfoList(System.IntPtr L)
	{
		try
		{
			// The List variant accepts only the node, so calling it with the key that
			// Getbuilding_initialInfo takes raises a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.Getbuilding_initialInfoList(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getplayer_levelInfo(System.IntPtr L)
	{
		try
		{
			// Node plus one string. Both are checked before XMLLoad is called, so a type mismatch
			// never reaches the XMLLoad method.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getplayer_levelInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getout_putInfo(System.IntPtr L)
	{
		try
		{
			// The output and protect-seconds bindings share this node-plus-string shape. Both
			// results come back to Lua as strings even where the name suggests a numeric meaning.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getout_putInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getout_putProtectSec(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getout_putProtectSec(arg0, arg1);
			// The value is pushed as a Lua string, so a script that wants a number has to convert
			// it itself.
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetanimationInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetanimationInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetlikabilityInfo(System.IntPtr L)
	{
		try
		{
			// GetlikabilityInfo takes three arguments, while GetlikabilityMaxInfo below takes two.
			// The pair is not interchangeable from Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			string o = XMLLoad.GetlikabilityInfo(arg0, arg1, arg2);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetlikabilityMaxInfo(System.IntPtr L)
	{
		try
		{
			// Two arguments: node and one string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetlikabilityMaxInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getmission_nameInfo(System.IntPtr L)
	{
		try
		{
			// Getmission_nameInfo takes only the node, unlike the pool and data lookups after it,
			// which each also need a string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.Getmission_nameInfo(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getmission_poolInfo(System.IntPtr L)
	{
		try
		{
			// Node and one string key are required, in that order. Swapping them makes CheckObject
			// fail on position 1.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getmission_poolInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getmission_dataInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getmission_dataInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getsteal_strengthInfo(System.IntPtr L)
	{
		try
		{
			// The two steal bindings share this node-plus-string shape.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getsteal_strengthInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Getsteal_numberInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Getsteal_numberInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetAchieveIDInfo(System.IntPtr L)
	{
		try
		{
			// GetAchieveIDInfo takes only the node, while GetAchieveInfo below needs the node and
			// a string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.GetAchieveIDInfo(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetAchieveInfo(System.IntPtr L)
	{
		try
		{
			// Node plus string, returning a string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetAchieveInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetprizeInfo(System.IntPtr L)
	{
		try
		{
			// The prize, free-prize and red-paper prize bindings all take the node and one string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetprizeInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPrize_freeInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetPrize_freeInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPrize_redpaperInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetPrize_redpaperInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Redpaper7Day(System.IntPtr L)
	{
		try
		{
			// Redpaper7Day requires a string after the node, whereas Redpaper below takes only the
			// node.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.Redpaper7Day(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Redpaper(System.IntPtr L)
	{
		try
		{
			// Redpaper takes a single argument. Calling it with Redpaper7Day's two arguments fails
			// this count check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.Redpaper(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetbuffInfo(System.IntPtr L)
	{
		try
		{
			// Node plus one string, returning a string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetbuffInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetAudioClip(System.IntPtr L)
	{
		try
		{
			// GetAudioClip takes only the node.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			// Unlike most bindings here, the XMLLoad method returns a string array.
			string[] o = XMLLoad.GetAudioClip(arg0);
			// ToLua.Push hands the whole array to Lua as one value, so the script receives a
			// single result and not one result per element.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetputcashInfo(System.IntPtr L)
	{
		try
		{
			// The cash, invitation, family-level and family-job bindings that follow all check for
			// the node and one string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetputcashInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetInvitationInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetInvitationInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetfamilyLevelInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetfamilyLevelInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetfamilyJobInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetfamilyJobInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetFixedNpcInfo(System.IntPtr L)
	{
		try
		{
			// GetFixedNpcInfo takes only the node and returns a string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.GetFixedNpcInfo(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getNpcPetPKData(System.IntPtr L)
	{
		try
		{
			// getNpcPetPKData has no XmlNode parameter: both positions 1 and 2 must hold strings.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			int o = XMLLoad.getNpcPetPKData(arg0, arg1);
			// The XMLLoad method returns an int, which lua_pushinteger delivers to Lua as a number
			// and not as a string.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int setNpcPetPKData(System.IntPtr L)
	{
		try
		{
			// setNpcPetPKData takes the same two string arguments as its getter.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			XMLLoad.setNpcPetPKData(arg0, arg1);
			// The XMLLoad method returns nothing, so the callback returns 0 and Lua receives no
			// values. A Lua assignment from this call gets nil.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetNpcIcon(System.IntPtr L)
	{
		try
		{
			// GetNpcIcon takes the node and one string, unlike the string-only NPC get/set
			// bindings.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetNpcIcon(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRandomdNpcInfo(System.IntPtr L)
	{
		try
		{
			// Node plus one string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetRandomdNpcInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRandomdLevelNpcInfo(System.IntPtr L)
	{
		try
		{
			// GetRandomdLevelNpcInfo is the only binding here that takes numbers after the node.
			// Three arguments are required.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			// luaL_checknumber raises a Lua error when position 2 is not a number. The double it
			// returns is cast to int, which truncates toward zero: 3.7 becomes 3 and -2.5 becomes
			// -2. Lua cannot pass a fractional value through this parameter.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The third argument is read and truncated in the same way as the second, for example
			// 10.9 becomes 10.
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			string o = XMLLoad.GetRandomdLevelNpcInfo(arg0, arg1, arg2);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetyindaoInfo(System.IntPtr L)
	{
		try
		{
			// GetyindaoInfo takes three arguments: the node and two strings.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			string o = XMLLoad.GetyindaoInfo(arg0, arg1, arg2);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReadCensorWordsStrings(System.IntPtr L)
	{
		try
		{
			// ReadCensorWordsStrings takes no arguments at all. Passing anything, even the class
			// table through a colon call, raises a Lua error here.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// No XmlNode is involved; the string array comes from XMLLoad alone and is pushed as
			// one value, like GetAudioClip's result.
			string[] o = XMLLoad.ReadCensorWordsStrings();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getNpcStealData(System.IntPtr L)
	{
		try
		{
			// getNpcStealData takes a single string, with no node, and returns a string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string o = XMLLoad.getNpcStealData(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int setNpcStealData(System.IntPtr L)
	{
		try
		{
			// setNpcStealData takes two strings and, like setNpcPetPKData, pushes nothing back.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			XMLLoad.setNpcStealData(arg0, arg1);
			// A return of 0 means no results are pushed.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetNpcNameHead(System.IntPtr L)
	{
		try
		{
			// SetNpcNameHead requires three strings. The matching getter below takes two, so the
			// getter's two arguments are the setter's first two only if XMLLoad defines them that
			// way.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			XMLLoad.SetNpcNameHead(arg0, arg1, arg2);
			// Nothing is returned to Lua.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetNpcNameHead(System.IntPtr L)
	{
		try
		{
			// GetNpcNameHead takes two strings and returns one string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetNpcNameHead(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetMonthCardInfo(System.IntPtr L)
	{
		try
		{
			// GetMonthCardInfo takes only the node.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.GetMonthCardInfo(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetShopStoreInfoList(System.IntPtr L)
	{
		try
		{
			// GetShopStoreInfoList takes only the node, while GetShopStoreInfo below also needs a
			// string. This is the same List split seen with the building bindings.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.GetShopStoreInfoList(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetShopStoreInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetShopStoreInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetFirstPayInfo(System.IntPtr L)
	{
		try
		{
			// GetFirstPayInfo takes only the node.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.GetFirstPayInfo(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetcropgetmoneyInfo(System.IntPtr L)
	{
		try
		{
			// Node plus one string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetcropgetmoneyInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GettimeInfo(System.IntPtr L)
	{
		try
		{
			// GettimeInfo takes only the node and returns a string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.GettimeInfo(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetparcelInfo(System.IntPtr L)
	{
		try
		{
			// The parcel, balloon, pet-level and pet-medal bindings that follow each take the node
			// and one string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetparcelInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetBalloonInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetBalloonInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPetsLevelInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetPetsLevelInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPetsMedalInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetPetsMedalInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPetsMoreInfo(System.IntPtr L)
	{
		try
		{
			// GetPetsMoreInfo takes only the node, unlike the neighbouring pet bindings.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.GetPetsMoreInfo(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPetsRankInfo(System.IntPtr L)
	{
		try
		{
			// Node plus one string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetPetsRankInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPetsStatsInfo(System.IntPtr L)
	{
		try
		{
			// GetPetsStatsInfo picks between two XMLLoad overloads only by argument count, so it
			// reads the count directly instead of calling CheckArgsCount.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Three arguments select the three-parameter overload: for example
			// XMLLoad.GetPetsStatsInfo(node, "a", "b").
			if (count == 3)
			{
				System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				string arg2 = LuaInterface.ToLua.CheckString(L, 3);
				string o = XMLLoad.GetPetsStatsInfo(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4)
			{
				// In the four-argument form, positions 1 to 3 are checked exactly as in the
				// three-argument form, and position 4 adds one more string.
				System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				string arg2 = LuaInterface.ToLua.CheckString(L, 3);
				string arg3 = LuaInterface.ToLua.CheckString(L, 4);
				string o = XMLLoad.GetPetsStatsInfo(arg0, arg1, arg2, arg3);
				LuaInterface.LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				// Any other count, such as 2 or 5, ends here with a Lua error naming the method.
				// Types are checked only after a branch is chosen, so a wrong type in a valid
				// count raises a type error, not this message.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: XMLLoad.GetPetsStatsInfo");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetShareAward(System.IntPtr L)
	{
		try
		{
			// Node plus one string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetShareAward(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetNewMonthInfo(System.IntPtr L)
	{
		try
		{
			// The new-month, fuhao and advert bindings that follow all take the node and one
			// string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetNewMonthInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetfuhaoInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetfuhaoInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetadvertInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetadvertInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetFamilyNumberInfo(System.IntPtr L)
	{
		try
		{
			// GetFamilyNumberInfo takes only the node.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.GetFamilyNumberInfo(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetGiftInfoList(System.IntPtr L)
	{
		try
		{
			// GetGiftInfoList takes only the node, while GetGiftInfo below needs the node and a
			// string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.GetGiftInfoList(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetGiftInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetGiftInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetCityInfo(System.IntPtr L)
	{
		try
		{
			// GetCityInfo and GetCityInfoData both take the node and one string but call different
			// XMLLoad methods.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetCityInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetCityInfoData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetCityInfoData(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRechargeData(System.IntPtr L)
	{
		try
		{
			// GetRechargeData also dispatches by argument count, here between two and three
			// arguments.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Two arguments go to the two-parameter overload: for example
			// XMLLoad.GetRechargeData(node, "a").
			if (count == 2)
			{
				System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				string o = XMLLoad.GetRechargeData(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 3)
			{
				// With three arguments the extra string at position 3 selects the three-parameter
				// overload.
				System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				string arg2 = LuaInterface.ToLua.CheckString(L, 3);
				string o = XMLLoad.GetRechargeData(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				// A count other than 2 or 3 raises this Lua error before any argument is read.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: XMLLoad.GetRechargeData");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GoldenEgg(System.IntPtr L)
	{
		try
		{
			// GoldenEgg takes only the node and returns a string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.GoldenEgg(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetHuoyueTaskInfo(System.IntPtr L)
	{
		try
		{
			// The two Huoyue bindings each take the node and one string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetHuoyueTaskInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetHuoyueRewardInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetHuoyueRewardInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LoadUserSkill(System.IntPtr L)
	{
		try
		{
			// LoadUserSkill takes only the node and, like the other node lookups, pushes one
			// string.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string o = XMLLoad.LoadUserSkill(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPetsAdventureInfo(System.IntPtr L)
	{
		try
		{
			// GetPetsAdventureInfo takes the node and one string, checked in the same order as the
			// other two-argument bindings.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)LuaInterface.ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string o = XMLLoad.GetPetsAdventureInfo(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
