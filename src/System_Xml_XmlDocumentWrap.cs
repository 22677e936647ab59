/*
 * Exposes System.Xml.XmlDocument to Lua scripts through the tolua binding layer, as a class
 * derived from the already bound XmlNode. Register names every method, property and event, and
 * maps each to a static callback that reads arguments off the Lua stack, calls the matching .NET
 * member and pushes any result back. In every callback stack index 1 holds the document itself and
 * real arguments start at index 2, so argument counts include that receiver. Overloads are chosen
 * at run time by argument count and, where counts tie, by testing argument types in a fixed order.
 * Any .NET exception thrown inside a callback is caught and turned into a Lua error.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds only static members, so it keeps no state of its own; everything a call needs comes from
/// the Lua stack of that call.
/// </summary>
public class System_Xml_XmlDocumentWrap
{
	/// <summary>
	/// Must run once while the Lua state is being set up, before scripts touch XmlDocument; every
	/// registration below has to sit between BeginClass and EndClass so it lands in this class's
	/// table.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing XmlNode as the base type lets members not registered here, such as child-node
		// navigation, be found through the base class binding.
		L.BeginClass(typeof(System.Xml.XmlDocument), typeof(System.Xml.XmlNode));
		L.RegFunction("CloneNode", CloneNode);
        L.RegFunction("CreateAttribute", CreateAttribute);
        L.RegFunction("CreateCDataSection", CreateCDataSection);
        L.RegFunction("CreateComment", CreateComment);
        L.RegFunction("CreateDocumentFragment", CreateDocumentFragment);
        L.RegFunction("CreateDocumentType", CreateDocumentType);
        L.RegFunction("CreateElement", CreateElement);
        L.RegFunction("CreateEntityReference", CreateEntityReference);
        L.RegFunction("CreateNavigator", CreateNavigator);
        L.RegFunction("CreateNode", CreateNode);
        L.RegFunction("CreateProcessingInstruction", CreateProcessingInstruction);
        L.RegFunction("CreateSignificantWhitespace", CreateSignificantWhitespace);
        L.RegFunction("CreateTextNode", CreateTextNode);
        L.RegFunction("CreateWhitespace", CreateWhitespace);
        L.RegFunction("CreateXmlDeclaration", CreateXmlDeclaration);
        L.RegFunction("GetElementById", GetElementById);
        L.RegFunction("GetElementsByTagName", GetElementsByTagName);
        L.RegFunction("ImportNode", ImportNode);
        L.RegFunction("Load", Load);
        L.RegFunction("LoadXml", LoadXml);
        L.RegFunction("ReadNode", ReadNode);
        L.RegFunction("Save", Save);
        L.RegFunction("WriteContentTo", WriteContentTo);
        L.RegFunction("WriteTo", WriteTo);
        L.RegFunction("Validate", Validate);
		// "New" is the constructor seen from Lua, for example System.Xml.XmlDocument.New() or
		// New(nameTable).
		L.RegFunction("New", _CreateSystem_Xml_XmlDocument);
		// Lets Lua's tostring() on a document go through the shared ToLua string conversion
		// instead of printing a raw userdata.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// A null setter makes a property read-only from Lua; a null getter, as for XmlResolver
		// below, makes it write-only.
		L.RegVar("BaseURI", get_BaseURI, null);
		L.RegVar("DocumentElement", get_DocumentElement, null);
		L.RegVar("DocumentType", get_DocumentType, null);
		L.RegVar("Implementation", get_Implementation, null);
		// InnerXml and PreserveWhitespace are the only plain properties here that both read and
		// write, along with Schemas.
		L.RegVar("InnerXml", get_InnerXml, set_InnerXml);
		L.RegVar("IsReadOnly", get_IsReadOnly, null);
		L.RegVar("LocalName", get_LocalName, null);
		L.RegVar("Name", get_Name, null);
		L.RegVar("NameTable", get_NameTable, null);
		L.RegVar("NodeType", get_NodeType, null);
		L.RegVar("OwnerDocument", get_OwnerDocument, null);
		L.RegVar("PreserveWhitespace", get_PreserveWhitespace, set_PreserveWhitespace);
		L.RegVar("XmlResolver", null, set_XmlResolver);
		L.RegVar("ParentNode", get_ParentNode, null);
		L.RegVar("Schemas", get_Schemas, set_Schemas);
		L.RegVar("SchemaInfo", get_SchemaInfo, null);
		// Events are registered as variables: the getter hands back an event helper and the setter
		// applies += or -= on the .NET event.
		L.RegVar("NodeChanged", get_NodeChanged, set_NodeChanged);
		L.RegVar("NodeChanging", get_NodeChanging, set_NodeChanging);
		L.RegVar("NodeInserted", get_NodeInserted, set_NodeInserted);
		L.RegVar("NodeInserting", get_NodeInserting, set_NodeInserting);
		L.RegVar("NodeRemoved", get_NodeRemoved, set_NodeRemoved);
		L.RegVar("NodeRemoving", get_NodeRemoving, set_NodeRemoving);
		// Closes the class table opened by BeginClass; registering anything after this would not
		// attach to XmlDocument.
		L.EndClass();
	}

	/// <summary>
	/// Builds a new XmlDocument; with no arguments it uses the default constructor, with one
	/// argument it expects an XmlNameTable to share name atoms with other documents or readers.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSystem_Xml_XmlDocument(IntPtr L)
	{
		try
		{
			// Unlike instance methods, the constructor has no receiver on the stack, so the count
			// is the number of real arguments.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				System.Xml.XmlDocument obj = new System.Xml.XmlDocument();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1)
			{
				// CheckObject raises a Lua error if the single argument is not an XmlNameTable, so
				// New(5) fails here rather than in the .NET constructor.
				System.Xml.XmlNameTable arg0 = (System.Xml.XmlNameTable)ToLua.CheckObject<System.Xml.XmlNameTable>(L, 1);
				System.Xml.XmlDocument obj = new System.Xml.XmlDocument(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}

			// Reached for two or more arguments, since no constructor overload takes them.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: System.Xml.XmlDocument.New");
		}
		catch (Exception e)
		{
			// Converts the caught .NET exception into a Lua error for the script that made the
			// call.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Copies the document; the boolean at index 2 picks a deep copy of all child nodes when true
	/// or only the document node when false.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CloneNode(IntPtr L)
	{
		try
		{
			// Two slots means the receiver plus the flag; a call like doc:CloneNode() with no flag
			// fails the count check.
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			// Requires an actual Lua boolean, so passing 1 or nil for the flag is an argument
			// error.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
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
	/// Supports the three .NET overloads by stack size: 2 for a qualified name, 3 for qualified
	/// name plus namespace URI, 4 for prefix, local name and namespace URI.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateAttribute(IntPtr L)
	{
		try
		{
			// The count includes the receiver, so doc:CreateAttribute("id") gives a count of 2 and
			// takes the first branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				System.Xml.XmlAttribute o = obj.CreateAttribute(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				System.Xml.XmlAttribute o = obj.CreateAttribute(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				// With three strings the order is prefix, local name, namespace URI, matching the
				// .NET overload.
				System.Xml.XmlAttribute o = obj.CreateAttribute(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}

			// Any other count, for example doc:CreateAttribute() with a count of 1, ends here with
			// a Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Xml.XmlDocument.CreateAttribute");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Wraps the string at index 2 in a new CDATA node owned by this document but not yet inserted
	/// anywhere.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateCDataSection(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			System.Xml.XmlCDataSection o = obj.CreateCDataSection(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateComment(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			System.Xml.XmlComment o = obj.CreateComment(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs only the receiver; the fragment is an empty container for building nodes before
	/// inserting them in one step.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateDocumentFragment(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			System.Xml.XmlDocumentFragment o = obj.CreateDocumentFragment();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Five slots are the receiver plus name, public id, system id and internal subset, all read as
	/// strings in that order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateDocumentType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			string arg2 = ToLua.CheckString(L, 4);
			string arg3 = ToLua.CheckString(L, 5);
			System.Xml.XmlDocumentType o = obj.CreateDocumentType(arg0, arg1, arg2, arg3);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Mirrors CreateAttribute's dispatch: 2 means a qualified name, 3 adds a namespace URI, 4
	/// means prefix, local name and namespace URI.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateElement(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				System.Xml.XmlElement o = obj.CreateElement(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				System.Xml.XmlElement o = obj.CreateElement(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				System.Xml.XmlElement o = obj.CreateElement(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Xml.XmlDocument.CreateElement");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Creates an entity reference node from the name at index 2; the node is not attached to the
	/// tree.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateEntityReference(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			System.Xml.XmlEntityReference o = obj.CreateEntityReference(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns an XPath navigator positioned on this document, for XPath queries from Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateNavigator(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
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
	/// Three overloads share the name: two take four stack slots and differ only in the type of the
	/// first argument, so they are told apart by type tests rather than by count.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateNode(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

            // Checked first: if index 2 holds an XmlNodeType value and indexes 3 and 4 are
            // strings, the node type form is used, for example CreateNode(XmlNodeType.Element,
            // "item", "").
            if (count == 4 && TypeChecker.CheckTypes<System.Xml.XmlNodeType, string, string>(L, 2))
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				// Plain ToObject and ToString are enough here because CheckTypes has already
				// confirmed the types of indexes 2 to 4.
				System.Xml.XmlNodeType arg0 = (System.Xml.XmlNodeType)ToLua.ToObject(L, 2);
				string arg1 = ToLua.ToString(L,3);
				string arg2 = ToLua.ToString(L,4);
				System.Xml.XmlNode o = obj.CreateNode(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
            else if (count == 4 && TypeChecker.CheckTypes<string, string, string>(L, 2))
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				string arg0 = ToLua.ToString(L,2);
				string arg1 = ToLua.ToString(L,3);
				string arg2 = ToLua.ToString(L,4);
				System.Xml.XmlNode o = obj.CreateNode(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5)
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				// The non-generic CheckObject with an explicit type is used to read the enum value
				// from the stack.
				System.Xml.XmlNodeType arg0 = (System.Xml.XmlNodeType)ToLua.CheckObject(L, 2, typeof(System.Xml.XmlNodeType));
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				string arg3 = ToLua.CheckString(L, 5);
				System.Xml.XmlNode o = obj.CreateNode(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}

			// Also reached when a four-argument call matches neither type pattern, for example a
			// number at index 2.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Xml.XmlDocument.CreateNode");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes target and data strings, in that order, after the receiver.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateProcessingInstruction(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			System.Xml.XmlProcessingInstruction o = obj.CreateProcessingInstruction(arg0, arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Both whitespace factories take a single string that is expected to hold whitespace
	/// characters; the .NET methods reject other text.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateSignificantWhitespace(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			System.Xml.XmlSignificantWhitespace o = obj.CreateSignificantWhitespace(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateTextNode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			System.Xml.XmlText o = obj.CreateTextNode(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateWhitespace(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			System.Xml.XmlWhitespace o = obj.CreateWhitespace(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads version, encoding and standalone strings in that order; the .NET method validates the
	/// version and standalone values.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateXmlDeclaration(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			string arg2 = ToLua.CheckString(L, 4);
			System.Xml.XmlDeclaration o = obj.CreateXmlDeclaration(arg0, arg1, arg2);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Looks up an element by its ID attribute; the .NET lookup can return null, which is pushed as
	/// the result unchanged.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetElementById(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			System.Xml.XmlElement o = obj.GetElementById(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// With 2 slots it matches by qualified name; with 3 it matches by local name and namespace
	/// URI.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetElementsByTagName(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				System.Xml.XmlNodeList o = obj.GetElementsByTagName(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				System.Xml.XmlNodeList o = obj.GetElementsByTagName(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Xml.XmlDocument.GetElementsByTagName");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Copies a node from another document into this one; the boolean at index 3 selects a deep
	/// import of its subtree.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ImportNode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			System.Xml.XmlNode arg0 = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			System.Xml.XmlNode o = obj.ImportNode(arg0, arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Four one-argument overloads are tried in this order: TextReader, XmlReader, Stream, then
	/// string; the first type test that passes wins, and nothing is pushed since Load returns
	/// nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Load(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

            // Type tests come before the reads so that ToObject below can cast without further
            // checks.
            if (count == 2 && TypeChecker.CheckTypes<System.IO.TextReader>(L, 2))
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
                System.IO.TextReader arg0 = (System.IO.TextReader)ToLua.ToObject(L, 2);
				obj.Load(arg0);
				return 0;
			}
            else if (count == 2 && TypeChecker.CheckTypes<System.Xml.XmlReader>(L, 2))
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
                System.Xml.XmlReader arg0 = (System.Xml.XmlReader)ToLua.ToObject(L, 2);
				obj.Load(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<System.IO.Stream>(L, 2))
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
                System.IO.Stream arg0 = (System.IO.Stream)ToLua.ToObject(L, 2);
				obj.Load(arg0);
				return 0;
			}
            else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				// A string argument is handed to the .NET Load as a file path or URL to read from.
				string arg0 = ToLua.ToString(L,2);
				obj.Load(arg0);
				return 0;
			}

			// Reached when the count is not 2 or the argument is none of the four supported types.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Xml.XmlDocument.Load");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Parses the string at index 2 as XML text and replaces the document's contents; malformed XML
	/// raises an XmlException that becomes a Lua error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadXml(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.LoadXml(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds one node from the reader's current position; the reader must already be positioned on
	/// content.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReadNode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			System.Xml.XmlReader arg0 = (System.Xml.XmlReader)ToLua.CheckObject<System.Xml.XmlReader>(L, 2);
			System.Xml.XmlNode o = obj.ReadNode(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same dispatch order as Load, with TextWriter, XmlWriter, Stream and then a file name string.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Save(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

            if (count == 2 && TypeChecker.CheckTypes<System.IO.TextWriter>(L, 2))
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
                System.IO.TextWriter arg0 = (System.IO.TextWriter)ToLua.ToObject(L, 2);
				obj.Save(arg0);
				return 0;
			}
            else if (count == 2 && TypeChecker.CheckTypes<System.Xml.XmlWriter>(L, 2))
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
                System.Xml.XmlWriter arg0 = (System.Xml.XmlWriter)ToLua.ToObject(L, 2);
				obj.Save(arg0);
				return 0;
			}
            else if (count == 2 && TypeChecker.CheckTypes<System.IO.Stream>(L, 2))
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
                System.IO.Stream arg0 = (System.IO.Stream)ToLua.ToObject(L, 2);
				obj.Save(arg0);
				return 0;
			}
            else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				string arg0 = ToLua.ToString(L,2);
				obj.Save(arg0);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Xml.XmlDocument.Save");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// WriteContentTo writes only the children of the document, while WriteTo below writes the
	/// document node itself; both need an XmlWriter at index 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteContentTo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
			System.Xml.XmlWriter arg0 = (System.Xml.XmlWriter)ToLua.CheckObject<System.Xml.XmlWriter>(L, 2);
			obj.WriteContentTo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WriteTo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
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
	/// Validates against the document's Schemas; 2 slots validate the whole document, 3 slots
	/// validate only the subtree rooted at the node at index 3.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Validate(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				// CheckDelegate turns the Lua function at index 2 into a ValidationEventHandler
				// that is called for each validation issue.
				System.Xml.Schema.ValidationEventHandler arg0 = (System.Xml.Schema.ValidationEventHandler)ToLua.CheckDelegate<System.Xml.Schema.ValidationEventHandler>(L, 2);
				obj.Validate(arg0);
				return 0;
			}
			else if (count == 3)
			{
				System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 1);
				System.Xml.Schema.ValidationEventHandler arg0 = (System.Xml.Schema.ValidationEventHandler)ToLua.CheckDelegate<System.Xml.Schema.ValidationEventHandler>(L, 2);
				System.Xml.XmlNode arg1 = (System.Xml.XmlNode)ToLua.CheckObject<System.Xml.XmlNode>(L, 3);
				obj.Validate(arg0, arg1);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Xml.XmlDocument.Validate");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Property getters share one pattern: read the receiver, cast it, push the property value and
	/// return 1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_BaseURI(IntPtr L)
	{
		// Declared outside the try so the catch block can pass the receiver to the error helper
		// and report indexing a nil value.
		object o = null;

		try
		{
			// ToObject does no type check; a wrong receiver type surfaces as an
			// InvalidCastException in the cast below and is reported through the catch.
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			string ret = obj.BaseURI;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// Passing o lets the error helper use this message when the receiver was nil and the
			// original exception otherwise.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BaseURI on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DocumentElement(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			System.Xml.XmlElement ret = obj.DocumentElement;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index DocumentElement on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DocumentType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			System.Xml.XmlDocumentType ret = obj.DocumentType;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index DocumentType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Implementation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			System.Xml.XmlImplementation ret = obj.Implementation;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Implementation on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_InnerXml(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			string ret = obj.InnerXml;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index InnerXml on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsReadOnly(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			bool ret = obj.IsReadOnly;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsReadOnly on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LocalName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			string ret = obj.LocalName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LocalName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			string ret = obj.Name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NameTable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			System.Xml.XmlNameTable ret = obj.NameTable;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NameTable on a nil value");
		}
	}

	/// <summary>
	/// NodeType is an enum, so it goes through ToLua.Push rather than PushObject.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NodeType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			System.Xml.XmlNodeType ret = obj.NodeType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NodeType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_OwnerDocument(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			System.Xml.XmlDocument ret = obj.OwnerDocument;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OwnerDocument on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PreserveWhitespace(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			bool ret = obj.PreserveWhitespace;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PreserveWhitespace on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ParentNode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			System.Xml.XmlNode ret = obj.ParentNode;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ParentNode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Schemas(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			System.Xml.Schema.XmlSchemaSet ret = obj.Schemas;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Schemas on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SchemaInfo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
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
	/// Reading an event from Lua returns a fresh event helper tied to the handler type, which the
	/// script combines with += or -=; no document state is read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NodeChanged(IntPtr L)
	{
		ToLua.Push(L, new EventObject(typeof(System.Xml.XmlNodeChangedEventHandler)));
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NodeChanging(IntPtr L)
	{
		ToLua.Push(L, new EventObject(typeof(System.Xml.XmlNodeChangedEventHandler)));
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NodeInserted(IntPtr L)
	{
		ToLua.Push(L, new EventObject(typeof(System.Xml.XmlNodeChangedEventHandler)));
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NodeInserting(IntPtr L)
	{
		ToLua.Push(L, new EventObject(typeof(System.Xml.XmlNodeChangedEventHandler)));
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NodeRemoved(IntPtr L)
	{
		ToLua.Push(L, new EventObject(typeof(System.Xml.XmlNodeChangedEventHandler)));
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NodeRemoving(IntPtr L)
	{
		ToLua.Push(L, new EventObject(typeof(System.Xml.XmlNodeChangedEventHandler)));
		return 1;
	}

	/// <summary>
	/// Setters get the receiver at index 1 and the new value at index 2, and return 0 because
	/// nothing is pushed back.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_InnerXml(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			// CheckString requires a string value; assigning a number or nil to InnerXml raises an
			// argument error.
			string arg0 = ToLua.CheckString(L, 2);
			obj.InnerXml = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index InnerXml on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_PreserveWhitespace(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.PreserveWhitespace = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PreserveWhitespace on a nil value");
		}
	}

	/// <summary>
	/// The only way to change XmlResolver from Lua, since no getter is registered for it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_XmlResolver(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			System.Xml.XmlResolver arg0 = (System.Xml.XmlResolver)ToLua.CheckObject<System.Xml.XmlResolver>(L, 2);
			obj.XmlResolver = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index XmlResolver on a nil value");
		}
	}

	/// <summary>
	/// Replaces the schema set used later by Validate.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Schemas(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)o;
			System.Xml.Schema.XmlSchemaSet arg0 = (System.Xml.Schema.XmlSchemaSet)ToLua.CheckObject<System.Xml.Schema.XmlSchemaSet>(L, 2);
			obj.Schemas = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Schemas on a nil value");
		}
	}

	/// <summary>
	/// Applies doc.NodeChanged += fn or -= fn from Lua; the value at index 2 must be the event
	/// helper produced by that operator, carrying the operation and the delegate.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_NodeChanged(IntPtr L)
	{
		try
		{
			// Here the receiver is type-checked, unlike the property setters, so a non-document
			// receiver fails immediately.
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject(L, 1, typeof(System.Xml.XmlDocument));
			EventObject eo = null;

			// Anything that is not userdata means the script assigned a plain value, such as
			// doc.NodeChanged = fn, which events do not allow.
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				eo = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'System.Xml.XmlDocument.NodeChanged' can only appear on the left hand side of += or -= when used outside of the type 'System.Xml.XmlDocument'");
			}

			// The helper's op field picks subscribe or unsubscribe; func already holds the
			// delegate to add or remove.
			if (eo.op == EventOp.Add)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeChanged += dele;
			}
			else if (eo.op == EventOp.Sub)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeChanged -= dele;
			}

			// If op is neither Add nor Sub the call does nothing and still returns normally.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same pattern as set_NodeChanged, applied to the NodeChanging event that fires before a node
	/// value changes.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_NodeChanging(IntPtr L)
	{
		try
		{
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject(L, 1, typeof(System.Xml.XmlDocument));
			EventObject eo = null;

			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				eo = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'System.Xml.XmlDocument.NodeChanging' can only appear on the left hand side of += or -= when used outside of the type 'System.Xml.XmlDocument'");
			}

			if (eo.op == EventOp.Add)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeChanging += dele;
			}
			else if (eo.op == EventOp.Sub)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeChanging -= dele;
			}

			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same pattern, for the event raised after a node is inserted.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_NodeInserted(IntPtr L)
	{
		try
		{
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject(L, 1, typeof(System.Xml.XmlDocument));
			EventObject eo = null;

			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				eo = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'System.Xml.XmlDocument.NodeInserted' can only appear on the left hand side of += or -= when used outside of the type 'System.Xml.XmlDocument'");
			}

			if (eo.op == EventOp.Add)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeInserted += dele;
			}
			else if (eo.op == EventOp.Sub)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeInserted -= dele;
			}

			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same pattern, for the event raised before a node is inserted.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_NodeInserting(IntPtr L)
	{
		try
		{
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject(L, 1, typeof(System.Xml.XmlDocument));
			EventObject eo = null;

			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				eo = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'System.Xml.XmlDocument.NodeInserting' can only appear on the left hand side of += or -= when used outside of the type 'System.Xml.XmlDocument'");
			}

			if (eo.op == EventOp.Add)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeInserting += dele;
			}
			else if (eo.op == EventOp.Sub)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeInserting -= dele;
			}

			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same pattern, for the event raised after a node is removed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_NodeRemoved(IntPtr L)
	{
		try
		{
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject(L, 1, typeof(System.Xml.XmlDocument));
			EventObject eo = null;

			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				eo = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'System.Xml.XmlDocument.NodeRemoved' can only appear on the left hand side of += or -= when used outside of the type 'System.Xml.XmlDocument'");
			}

			if (eo.op == EventOp.Add)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeRemoved += dele;
			}
			else if (eo.op == EventOp.Sub)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeRemoved -= dele;
			}

			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same pattern, for the event raised before a node is removed; like the others, it does not
	/// report unsubscribing a delegate that was never added.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_NodeRemoving(IntPtr L)
	{
		try
		{
			System.Xml.XmlDocument obj = (System.Xml.XmlDocument)ToLua.CheckObject(L, 1, typeof(System.Xml.XmlDocument));
			EventObject eo = null;

			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				eo = (EventObject)ToLua.ToObject(L, 2);
			}
			else
			{
				return LuaDLL.luaL_throw(L, "The event 'System.Xml.XmlDocument.NodeRemoving' can only appear on the left hand side of += or -= when used outside of the type 'System.Xml.XmlDocument'");
			}

			if (eo.op == EventOp.Add)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeRemoving += dele;
			}
			else if (eo.op == EventOp.Sub)
			{
				System.Xml.XmlNodeChangedEventHandler dele = (System.Xml.XmlNodeChangedEventHandler)eo.func;
				obj.NodeRemoving -= dele;
			}

			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
