// Stands in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass). Off Android the
// constructors throw, as the bridge does without a Java VM. On Android (Application.platform set so)
// every call is recorded in AndroidJavaObject.Calls and logged, and returns the type's default, a
// value the host put in AndroidJavaObject.Returns for that method, or, for a Java object, a proxy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AndroidJavaCall
    {
        public string ClassName;
        public string Method;
        public object[] Args;
        public bool Static;
        public override string ToString() { return ClassName + (Static ? "::" : ".") + Method + "(" + string.Join(", ", Args) + ")"; }
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call made through the bridge on Android, in order (host side).</summary>
        public static readonly List<AndroidJavaCall> Calls = new List<AndroidJavaCall>();
        /// <summary>Values the bridge gives back, by method or field name (host side).</summary>
        public static readonly Dictionary<string, object> Returns = new Dictionary<string, object>();

        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            Record("<init>", args, false);
        }

        internal AndroidJavaObject(string className)
        {
            if (Application.platform != RuntimePlatform.Android)
                throw new Exception("JNI: no Java VM off Android; cannot create " + className);
            m_ClassName = className;
        }

        AndroidJavaCall Record(string method, object[] args, bool isStatic)
        {
            var call = new AndroidJavaCall { ClassName = m_ClassName, Method = method, Args = args ?? new object[0], Static = isStatic };
            Calls.Add(call);
            Debug.Log("AndroidJava: " + call);
            return call;
        }

        T Result<T>(string name)
        {
            if (Returns.TryGetValue(name, out object v)) return v is T t || v == null ? (T)v : (T)Convert.ChangeType(v, typeof(T));
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(m_ClassName + "." + name);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args, false); }
        public T Call<T>(string methodName, params object[] args) { Record(methodName, args, false); return Result<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { Record(methodName, args, true); }
        public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args, true); return Result<T>(methodName); }
        public T Get<T>(string fieldName) { Record(fieldName, null, false); return Result<T>(fieldName); }
        public T GetStatic<T>(string fieldName) { Record(fieldName, null, true); return Result<T>(fieldName); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
