// Stands in for ToLua's LuaFunction (LuaInterface): a Lua function held from C#; Call runs it, Dispose lets it go.
using System;
using KeraLua;

namespace LuaInterface
{
    public class LuaFunction : IDisposable
    {
        readonly LuaState state;
        readonly IntPtr key;
        int reference;

        LuaFunction(LuaState state, IntPtr key, int reference)
        {
            this.state = state;
            this.key = key;
            this.reference = reference;
        }

        // Each call makes its own LuaFunction (its own reference), so Dispose affects only that holder.
        internal static LuaFunction Get(IntPtr L, int index)
        {
            Lua l = LuaState.GetLua(L);
            l.PushCopy(index);
            return new LuaFunction(LuaState.Get(L), l.ToPointer(-1), l.Ref(LuaRegistry.Index));
        }

        // The same Lua function gives the same delegate of a type, so an event's - f removes its + f.
        internal Delegate ToDelegate(Type type, Func<LuaFunction, Delegate> create)
        {
            Delegate d;
            if (state.delegates.TryGetValue((type, key), out d)) { Dispose(); return d; }
            d = create(this);
            state.delegates[(type, key)] = d;
            return d;
        }

        public bool IsAlive
        {
            get { return reference != 0 && state.lua != null; }
        }

        internal void Push(Lua l)
        {
            if (IsAlive) l.RawGetInteger(LuaRegistry.Index, reference);
            else l.PushNil();
        }

        // Runs the function with args and returns its results; throws once disposed, as ToLua does,
        // and does nothing (null) once the state is closed. A Lua error becomes a LuaException
        // carrying the message and traceback.
        public object[] Call(params object[] args)
        {
            if (reference == 0) throw new LuaException("LuaFunction has been disposed");
            if (!IsAlive) return null;
            Lua l = state.lua;
            int top = l.GetTop();
            state.PushHelper(l, "traceback");
            Push(l);
            int n = args == null ? 0 : args.Length;
            for (int i = 0; i < n; i++) ToLua.Push(l.Handle, args[i]);
            return state.PCall(top, n);
        }

        public R Invoke<R>(params object[] args)
        {
            object[] r = Call(args);
            if (r == null || r.Length == 0 || r[0] == null) return default(R);
            return r[0] is R ? (R)r[0] : (R)Convert.ChangeType(r[0], typeof(R));
        }

        public void Dispose()
        {
            if (!IsAlive) { reference = 0; return; }
            state.lua.Unref(LuaRegistry.Index, reference);
            reference = 0;
        }
    }
}
