/*
 * Exposes System.Xml.XmlNode to Lua through the tolua binding layer. Register opens a class entry
 * for XmlNode, maps Lua-visible names to the static callbacks below, and then closes the entry.
 * Each callback reads its arguments from the Lua stack, with the node itself at index 1. It calls
 * the matching XmlNode member, pushes any result, and returns how many values it pushed.
 * Exceptions raised on the .NET side are caught in every callback and handed to toluaL_exception,
 * so they are reported to Lua as errors. Methods either demand an exact argument count or pick an
 * overload from the stack size, while property accessors fetch the node with ToObject and leave a
 * nil receiver to fail inside the try block.
 */
using System;
using LuaInterface;

public class System_Xml_XmlNodeWrap
{
	/// <summary>
	/// Holds no state; every registration and callback in the class is static.
	/// </summary>
	public System_Xml_XmlNodeWrap() { }

	/// <summary>
	/// Each RegFunction name becomes a method on XmlNode values in Lua. Each RegVar pairs a getter
	/// with a setter, and a null setter leaves that property read-only from Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Opens the XmlNode entry with System.Object named as its base type; every registration up
		// to EndClass attaches to this entry.
		L.BeginClass(typeof(System.Xml.XmlNode), typeof(System.Object));
		// Exposes the C# indexer as an ordinary method, so Lua can call it with a name, or with a
		// local name and namespace URI, without going through the this helper.
		L.RegFunction("get_Item", get_Item);
		L.RegFunction("AppendChild", AppendChild);
		L.RegFunction("Clone", Clone);
		L.RegFunction("CloneNode", CloneNode);
		L.RegFunction("CreateNavigator", CreateNavigator);
		L.RegFunction("GetEnumerator", GetEnumerator);
		L.RegFunction("GetNamespaceOfPrefix", GetNamespaceOfPrefix);
		L.RegFunction("GetPrefixOfNamespace", GetPrefixOfNamespace);
		L.RegFunction("InsertAfter", InsertAfter);
		L.RegFunction("InsertBefore", InsertBefore);
		L.RegFunction("Normalize", Normalize);
		L.RegFunction("PrependChild", PrependChild);
		L.RegFunction("RemoveAll", RemoveAll);
		L.RegFunction("RemoveChild", RemoveChild);
		L.RegFunction("ReplaceChild", ReplaceChild);
		L.RegFunction("SelectNodes", SelectNodes);
		L.RegFunction("SelectSingleNode", SelectSingleNode);
		L.RegFunction("Supports", Supports);
		L.RegFunction("WriteContentTo", WriteContentTo);
		L.RegFunction("WriteTo", WriteTo);
		// Reading the this property returns a helper bound to the node that sends indexing to
		// _get_this. No setter is passed, so nothing is bound for assignment through it.
		L.RegVar("this", _this, null);
		// Routes Lua's tostring on an XmlNode value to ToLua.op_ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Only InnerText, InnerXml, Prefix and Value receive setters in the list that follows;
		// every other property is get-only from Lua.
		L.RegVar("Attributes", get_Attributes, null);
		L.RegVar("BaseURI", get_BaseURI, null);
		L.RegVar("ChildNodes", get_ChildNodes, null);
		L.RegVar("FirstChild", get_FirstChild, null);
		L.RegVar("HasChildNodes", get_HasChildNodes, null);
		L.RegVar("InnerText", get_InnerText, set_InnerText);
		L.RegVar("InnerXml", get_InnerXml, set_InnerXml);
		L.RegVar("IsReadOnly", get_IsReadOnly, null);
		L.RegVar("LastChild", get_LastChild, null);
		L.RegVar("LocalName", get_LocalName, null);
		L.RegVar("Name", get_Name, null);
		L.RegVar("NamespaceURI", get_NamespaceURI, null);
		L.RegVar("NextSibling", get_NextSibling, null);
		L.RegVar("NodeType", get_NodeType, null);
		L.RegVar("OuterXml", get_OuterXml, null);
		L.RegVar("OwnerDocument", get_OwnerDocument, null);
		L.RegVar("ParentNode", get_ParentNode, null);
		L.RegVar("Prefix", get_Prefix, set_Prefix);
		L.RegVar("PreviousSibling", get_PreviousSibling, null);
		L.RegVar("Value", get_Value, set_Value);
		L.RegVar("SchemaInfo", get_SchemaInfo, null);
		// Closes the entry opened by BeginClass; the two calls must stay paired around all
		// registrations for XmlNode.
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a native callback, which lets it be handed to the Lua runtime on
	/// ahead-of-time compiled platforms; every callback in this class carries the same attribute.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _get_this(IntPtr L)
	{
		try
		{
			// The count includes the node at index 1. A count of 2 therefore means one key (an
			// element name), and a count of 3 means a local name plus a namespace URI.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				// The XmlNode indexer returns the first child element with that name, or null if
				// none matches; that value is what gets pushed.
				System.Xml.XmlElement o = obj[arg0];
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				System.Xml.XmlElement o = obj[arg0,arg1];
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Any stack size other than 2 or 3, such as a bare node or four values, raises a
				// Lua error naming the operator.
				return LuaDLL.luaL_throw(L, "invalid arguments to operator method: System.Xml.XmlNode.this");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter registered for the this property; it produces the indexer helper rather than an
	/// element.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _this(IntPtr L)
	{
		try
		{
			// Copies the node from index 1 to the top of the stack, so tolua_bindthis binds that
			// node. _get_this is the getter, and null means no setter.
			LuaDLL.lua_pushvalue(L, 1);
			LuaDLL.tolua_bindthis(L, _get_this, null);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same overload choice and lookup as _get_this, differing only in the error text. A change to
	/// one should be mirrored in the other so both access paths keep behaving alike.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Item(IntPtr L)
	{
		try
		{
			// As in _get_this, the node occupies index 1, so counts 2 and 3 select the one-key and
			// two-key indexer overloads.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Xml.XmlElement o = obj[arg0];
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				System.Xml.XmlElement o = obj[arg0,arg1];
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Xml.XmlNode.get_Item");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lua form is node:AppendChild(child). The callback pushes the node that AppendChild returns,
	/// so calls can be chained.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AppendChild(IntPtr L)
	{
		try
		{
			// Requires exactly the node and one argument; extra or missing values are rejected
			// before any XmlNode work happens.
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			// CheckObject rejects a value at index 2 that is not an XmlNode, so plain Lua tables
			// or strings cannot be appended.
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 2);
			System.Xml.XmlNode o = obj.AppendChild(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only the node and pushes the copy that Clone returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clone(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.Xml.XmlNode o = obj.Clone();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The boolean at index 2 is the deep flag of CloneNode. True copies the whole subtree; false
	/// copies only the node itself.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CloneNode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			// luaL_checkboolean requires an actual Lua boolean at index 2.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			System.Xml.XmlNode o = obj.CloneNode(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes an XPathNavigator positioned for this node.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateNavigator(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.Xml.XPath.XPathNavigator o = obj.CreateNavigator();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes the child enumerator with the general ToLua.Push overload rather than PushObject,
	/// letting tolua choose how an IEnumerator is presented to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetEnumerator(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.Collections.IEnumerator o = obj.GetEnumerator();
			// This is the only method callback that pushes its object result through Push instead
			// of PushObject.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Resolves a prefix to a namespace URI using the declarations in scope at this node, and
	/// pushes the result as a Lua string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetNamespaceOfPrefix(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String o = obj.GetNamespaceOfPrefix(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The reverse lookup of GetNamespaceOfPrefix: it maps a namespace URI to a prefix in scope at
	/// this node.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPrefixOfNamespace(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String o = obj.GetPrefixOfNamespace(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lua form is node:InsertAfter(newChild, refChild). Stack order 2 and 3 must match the
	/// (newChild, refChild) parameter order of XmlNode.InsertAfter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InsertAfter(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 2);
			System.Xml.XmlNode arg1 = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 3);
			System.Xml.XmlNode o = obj.InsertAfter(arg0,arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lua form is node:InsertBefore(newChild, refChild), with the same argument order as
	/// InsertAfter. The pushed result is the inserted node.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InsertBefore(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 2);
			System.Xml.XmlNode arg1 = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 3);
			System.Xml.XmlNode o = obj.InsertBefore(arg0,arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Merges adjacent text nodes under this node; nothing is pushed, so the callback returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Normalize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			obj.Normalize();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Inserts the child as the first child and pushes it back, mirroring AppendChild at the other
	/// end.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PrependChild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 2);
			System.Xml.XmlNode o = obj.PrependChild(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Clears the node's children and attributes and pushes nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveAll(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			obj.RemoveAll();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lua form is node:RemoveChild(child). The detached child is pushed back to the caller.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveChild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 2);
			System.Xml.XmlNode o = obj.RemoveChild(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lua form is node:ReplaceChild(newChild, oldChild). XmlNode.ReplaceChild returns the node
	/// that was replaced, so the old child is what reaches Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReplaceChild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 2);
			System.Xml.XmlNode arg1 = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 3);
			System.Xml.XmlNode o = obj.ReplaceChild(arg0,arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Overload picked from the stack size. Two values run the XPath expression alone; three add an
	/// XmlNamespaceManager at index 3 for prefixed expressions.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SelectNodes(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Xml.XmlNodeList o = obj.SelectNodes(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				// The namespace manager must be a real XmlNamespaceManager object; CheckObject
				// rejects other values.
				System.Xml.XmlNamespaceManager arg1 = (System.Xml.XmlNamespaceManager)ToLua.CheckObject<System.Xml.XmlNamespaceManager>(L, 3);
				System.Xml.XmlNodeList o = obj.SelectNodes(arg0,arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Any count besides 2 or 3 raises a Lua error naming SelectNodes.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Xml.XmlNode.SelectNodes");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same two overloads as SelectNodes, but it pushes only the first match. That match is null
	/// when nothing matches the expression.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SelectSingleNode(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Xml.XmlNode o = obj.SelectSingleNode(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Xml.XmlNamespaceManager arg1 = (System.Xml.XmlNamespaceManager)ToLua.CheckObject<System.Xml.XmlNamespaceManager>(L, 3);
				System.Xml.XmlNode o = obj.SelectSingleNode(arg0,arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Xml.XmlNode.SelectSingleNode");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a feature name and a version string, and pushes the boolean answer from
	/// XmlNode.Supports.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Supports(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			System.Boolean o = obj.Supports(arg0,arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Writes only the node's children to the XmlWriter at index 2. WriteTo, by contrast, writes
	/// the node itself as well.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WriteContentTo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.Xml.XmlWriter arg0 = (System.Xml.XmlWriter)ToLua.CheckObject<System.Xml.XmlWriter>(L, 2);
			obj.WriteContentTo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Writes the node with its content to the XmlWriter and pushes nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WriteTo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 1);
			System.Xml.XmlWriter arg0 = (System.Xml.XmlWriter)ToLua.CheckObject<System.Xml.XmlWriter>(L, 2);
			obj.WriteTo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Property getters use ToObject instead of CheckObject. A nil receiver therefore reaches the
	/// member access as null and throws inside the try block.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Attributes(IntPtr L)
	{
		// Declared outside the try block so the catch can pass the receiver, still null if
		// ToObject found none, to toluaL_exception with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			System.Xml.XmlAttributeCollection ret = obj.Attributes;
			// Pushed with PushSealed, unlike the other object-valued getters, which use
			// PushObject.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Attributes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BaseURI(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			System.String ret = obj.BaseURI;
			// The string result is pushed with lua_pushstring; the same pattern is used by every
			// string getter in this class.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BaseURI on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ChildNodes(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			System.Xml.XmlNodeList ret = obj.ChildNodes;
			// Pushes the live child list object, not a copy built for Lua.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ChildNodes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_FirstChild(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// FirstChild is null for a node without children, and that null is what gets pushed.
			System.Xml.XmlNode ret = obj.FirstChild;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FirstChild on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HasChildNodes(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// Pushed as a Lua boolean, so Lua can test it directly in conditions.
			System.Boolean ret = obj.HasChildNodes;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HasChildNodes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_InnerText(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// InnerText concatenates the text of all descendants, so on a large subtree this
			// builds a single long string.
			System.String ret = obj.InnerText;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index InnerText on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_InnerXml(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// Serializes the children as markup; set_InnerXml is its counterpart that parses
			// markup back in.
			System.String ret = obj.InnerXml;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index InnerXml on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsReadOnly(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// Pushed as a Lua boolean.
			System.Boolean ret = obj.IsReadOnly;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsReadOnly on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LastChild(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			System.Xml.XmlNode ret = obj.LastChild;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LastChild on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LocalName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// LocalName omits any prefix, whereas Name below includes it.
			System.String ret = obj.LocalName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LocalName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			System.String ret = obj.Name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_NamespaceURI(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			System.String ret = obj.NamespaceURI;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NamespaceURI on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_NextSibling(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// NextSibling is null at the end of the sibling list.
			System.Xml.XmlNode ret = obj.NextSibling;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NextSibling on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_NodeType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			System.Xml.XmlNodeType ret = obj.NodeType;
			// The enum is pushed through the general ToLua.Push overload, not lua_pushstring or
			// PushObject.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NodeType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OuterXml(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// OuterXml includes the node's own markup as well as its children.
			System.String ret = obj.OuterXml;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OuterXml on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OwnerDocument(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// OwnerDocument is the XmlDocument that created the node.
			System.Xml.XmlDocument ret = obj.OwnerDocument;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OwnerDocument on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ParentNode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// ParentNode is null for a node that is detached or has no parent.
			System.Xml.XmlNode ret = obj.ParentNode;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ParentNode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Prefix(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			System.String ret = obj.Prefix;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Prefix on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_PreviousSibling(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			System.Xml.XmlNode ret = obj.PreviousSibling;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PreviousSibling on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Value(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			System.String ret = obj.Value;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Value on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SchemaInfo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// SchemaInfo is pushed as an object through PushObject.
			System.Xml.Schema.IXmlSchemaInfo ret = obj.SchemaInfo;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SchemaInfo on a nil value");
		}
	}

	/// <summary>
	/// Setters receive the node at index 1 and the assigned value at index 2, and they push nothing
	/// back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_InnerText(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// CheckString reads the assigned value from index 2.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.InnerText = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index InnerText on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_InnerXml(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// Assigning InnerXml parses the string as markup and replaces the node's children.
			// Malformed markup throws, and the catch below reports it.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.InnerXml = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index InnerXml on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Prefix(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// The assigned string is passed straight to the XmlNode.Prefix setter.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.Prefix = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Prefix on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Value(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlNode obj = (System.Xml.XmlNode)o;
			// XmlNode throws when Value is assigned on node types that carry no value, such as
			// elements. That exception ends up in the catch below like any other.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.Value = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Value on a nil value");
		}
	}
}
