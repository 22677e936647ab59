// Stands in for ToLua's ToLua, TypeChecker, TypeTraits<T>, StackTraits<T>, EventObject and the delegate
// registry (LuaInterface): moving values between the Lua stack and C#, argument checks for the wraps.
using System;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    public static class ToLua
    {
        internal static LuaException ArgError(IntPtr L, int pos, string expected)
        {
            Lua l = LuaState.GetLua(L);
            object o = LuaState.Get(L).ToUserObject(l, pos);
            string got = o != null ? o.GetType().Name : l.TypeName(pos);
            return new LuaException(string.Format("bad argument #{0} to '{1}' ({2} expected, got {3})", pos, LuaState.currentFunction, expected, got));
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count)
                throw new LuaException(string.Format("no overload for method '{0}' takes '{1}' arguments", LuaState.currentFunction, n));
        }

        public static object ToObject(IntPtr L, int index)
        {
            Lua l = LuaState.GetLua(L);
            switch (l.Type(index))
            {
                case LuaType.Boolean: return l.ToBoolean(index);
                case LuaType.Number: return l.IsInteger(index) ? (object)l.ToInteger(index) : l.ToNumber(index);
                case LuaType.String: return l.ToString(index, false);
                case LuaType.Function: return LuaFunction.Get(L, index);
                case LuaType.UserData: return LuaState.Get(L).ToUserObject(l, index);
                default: return null;
            }
        }

        public static string ToString(IntPtr L, int index)
        {
            Lua l = LuaState.GetLua(L);
            return l.IsStringOrNumber(index) ? l.ToString(index, false) : null;
        }

        public static string CheckString(IntPtr L, int index)
        {
            Lua l = LuaState.GetLua(L);
            if (l.IsNil(index)) return null;
            if (!l.IsStringOrNumber(index)) throw ArgError(L, index, "string");
            return l.ToString(index, false);
        }

        public static object CheckObject(IntPtr L, int index, Type type)
        {
            Lua l = LuaState.GetLua(L);
            if (l.IsNil(index)) return null;
            if (l.Type(index) == LuaType.Function && typeof(Delegate).IsAssignableFrom(type)) return DelegateTraits.Create(type, LuaFunction.Get(L, index));
            object o = ToObject(L, index);
            if (o != null && type.IsInstanceOfType(o)) return o;
            throw ArgError(L, index, type.Name);
        }

        public static object CheckObject<T>(IntPtr L, int index)
        {
            return CheckObject(L, index, typeof(T));
        }

        public static Delegate CheckDelegate<T>(IntPtr L, int index)
        {
            return (Delegate)CheckObject(L, index, typeof(T));
        }

        public static void Push(IntPtr L, object o)
        {
            Lua l = LuaState.GetLua(L);
            switch (o)
            {
                case null: l.PushNil(); return;
                case UnityEngine.Object u when u == null: l.PushNil(); return;
                case bool b: l.PushBoolean(b); return;
                case string s: l.PushString(s); return;
                case float f: l.PushNumber(f); return;
                case double d: l.PushNumber(d); return;
                case decimal m: l.PushNumber((double)m); return;
                case ulong u: l.PushInteger((long)u); return;
                case LuaFunction fn: fn.Push(l); return;
            }
            if (o.GetType().IsPrimitive) { l.PushInteger(Convert.ToInt64(o)); return; }
            LuaState.Get(L).PushObject(l, o);
        }

        public static void PushObject(IntPtr L, object o)
        {
            Push(L, o);
        }

        public static void PushSealed<T>(IntPtr L, T o)
        {
            Push(L, o);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, o == null ? "null" : o.ToString());
            return 1;
        }
    }

    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int pos)
        {
            return Check<T1>(L, pos);
        }

        public static bool CheckTypes<T1, T2>(IntPtr L, int pos)
        {
            return Check<T1>(L, pos) && Check<T2>(L, pos + 1);
        }

        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos)
        {
            return Check<T1>(L, pos) && Check<T2>(L, pos + 1) && Check<T3>(L, pos + 2);
        }

        static bool Check<T>(IntPtr L, int pos)
        {
            return TypeTraits<T>.Check != null ? TypeTraits<T>.Check(L, pos) : CheckType(typeof(T), L, pos);
        }

        public static bool CheckEnumType(Type type, IntPtr L, int pos)
        {
            object o = LuaState.Get(L).ToUserObject(LuaState.GetLua(L), pos);
            return o != null && o.GetType() == type;
        }

        static bool CheckType(Type t, IntPtr L, int pos)
        {
            Lua l = LuaState.GetLua(L);
            switch (l.Type(pos))
            {
                case LuaType.Nil: return !t.IsValueType;
                case LuaType.Boolean: return t == typeof(bool) || t == typeof(object);
                case LuaType.Number: return (t.IsPrimitive && t != typeof(bool)) || t == typeof(object);
                case LuaType.String: return t == typeof(string) || t == typeof(object);
                case LuaType.Function: return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t) || t == typeof(object);
                case LuaType.UserData: return t.IsInstanceOfType(LuaState.Get(L).ToUserObject(l, pos));
                default: return false;
            }
        }
    }

    public static class TypeTraits<T>
    {
        public static Func<IntPtr, int, bool> Check;
    }

    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push;
    }

    // Makes a delegate of a registered type that calls a Lua function; the game's DelegateFactory registers the types.
    public static class DelegateTraits
    {
        static readonly Dictionary<Type, Func<LuaFunction, Delegate>> factories = new Dictionary<Type, Func<LuaFunction, Delegate>>();

        public static void Register(Type type, Func<LuaFunction, Delegate> create)
        {
            factories[type] = create;
        }

        public static Delegate Create(Type type, LuaFunction func)
        {
            Func<LuaFunction, Delegate> create;
            if (!factories.TryGetValue(type, out create)) throw new LuaException("delegate type " + type.FullName + " is not registered");
            return func.ToDelegate(type, create);
        }
    }

    public enum EventOp { None, Add, Sub }

    // What a script's `obj.Event + f` or `obj.Event - f` gives the event's setter.
    public class EventObject
    {
        public EventOp op = EventOp.None;
        public Delegate func;
        public Type type;

        public EventObject(Type t)
        {
            type = t;
        }

        internal static int Add(IntPtr L) { return Apply(L, EventOp.Add); }
        internal static int Sub(IntPtr L) { return Apply(L, EventOp.Sub); }

        static int Apply(IntPtr L, EventOp op)
        {
            EventObject eo = (EventObject)ToLua.CheckObject(L, 1, typeof(EventObject));
            eo.func = (Delegate)ToLua.CheckObject(L, 2, eo.type);
            eo.op = op;
            LuaDLL.lua_pushvalue(L, 1);
            return 1;
        }
    }
}
