// Stands in for UnityEngine.Events: UnityAction delegates and UnityEvent with runtime listeners
// (AddListener/RemoveListener) and persistent ones (a target object and a method name, as a prefab
// holds them; Instantiate copies these to the clone's objects, runtime listeners are not copied).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public abstract class UnityEventBase
    {
        internal readonly List<KeyValuePair<Object, string>> m_Persistent = new List<KeyValuePair<Object, string>>();
        internal readonly List<Delegate> m_Listeners = new List<Delegate>();

        /// <summary>Stand-in's way to add a persistent listener: method `methodName` of `target`.</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            m_Persistent.Add(new KeyValuePair<Object, string>(target, methodName));
        }

        internal UnityEventBase CloneFor(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var p in m_Persistent)
                copy.m_Persistent.Add(new KeyValuePair<Object, string>(map != null && map.TryGetValue(p.Key, out object t) ? (Object)t : p.Key, p.Value));
            return copy;
        }

        protected void InvokeAll(object[] args)
        {
            foreach (var p in m_Persistent.ToArray())
            {
                if (!p.Key) continue;
                MethodInfo m = EngineHost.FindMethod(p.Key.GetType(), p.Value, args.Length);
                if (m == null) { Debug.LogError("Missing method " + p.Value + " on " + p.Key.GetType().Name); continue; }
                try { m.Invoke(p.Key, args); }
                catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
            }
            // When persistent listeners exist, runtime listeners run here through DynamicInvoke,
            // so an exception they throw arrives wrapped in TargetInvocationException. Unity's
            // invokable calls raise the listener's own exception.
            foreach (Delegate d in m_Listeners.ToArray()) d.DynamicInvoke(args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction call) { m_Listeners.Remove(call); }
        public void Invoke()
        {
            if (m_Persistent.Count == 0) { foreach (UnityAction a in m_Listeners.ToArray()) a(); return; }
            InvokeAll(new object[0]);
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Listeners.Remove(call); }
        public void Invoke(T0 arg0)
        {
            if (m_Persistent.Count == 0) { foreach (UnityAction<T0> a in m_Listeners.ToArray()) a(arg0); return; }
            InvokeAll(new object[] { arg0 });
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { m_Listeners.Remove(call); }
        public void Invoke(T0 arg0, T1 arg1)
        {
            if (m_Persistent.Count == 0) { foreach (UnityAction<T0, T1> a in m_Listeners.ToArray()) a(arg0, arg1); return; }
            InvokeAll(new object[] { arg0, arg1 });
        }
    }
}
