// Stands in for UnityEngine.Object: named engine objects with Unity's null semantics for destroyed
// objects, Destroy/DestroyImmediate, Instantiate (a GameObject hierarchy cloned with its components'
// serialized fields, references inside the hierarchy remapped to the clone) and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        int m_InstanceID = ++s_NextId;
        internal string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get { return this is Component c && (object)c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
            set { if (this is Component c && (object)c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        public override int GetHashCode() { return m_InstanceID; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null) return false;
            return Compare(this, o);
        }

        static bool Compare(Object a, Object b)
        {
            bool an = (object)a == null, bn = (object)b == null;
            if (an && bn) return true;
            if (bn) return a.m_Destroyed;
            if (an) return b.m_Destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) { return Compare(a, b); }
        public static bool operator !=(Object a, Object b) { return !Compare(a, b); }
        public static implicit operator bool(Object o) { return (object)o != null && !o.m_Destroyed; }

        // ---- destruction ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            EngineHost.QueueDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { EngineHost.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) EngineHost.s_DontDestroy.Add(go.transform.root.gameObject);
        }

        // ---- instantiation ----
        public static Object Instantiate(Object original) { return Clone(original, null, false, null); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, false, new Pose(position, rotation)); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, false, new Pose(position, rotation)); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, false, new Pose(position, rotation)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, false, new Pose(position, rotation)); }

        sealed class Pose { public Vector3 p; public Quaternion r; public Pose(Vector3 p, Quaternion r) { this.p = p; this.r = r; } }

        static Object Clone(Object original, Transform parent, bool worldStays, Pose pose)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.m_InstanceID = ++s_NextId;
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CreateShell(srcGo, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
            root.m_Name = srcGo.m_Name + "(Clone)";
            Transform st = srcGo.transform, rt = root.transform;
            if (parent != null && !worldStays)
            {
                rt.m_LocalPosition = st.m_LocalPosition; rt.m_LocalRotation = st.m_LocalRotation; rt.m_LocalScale = st.m_LocalScale;
            }
            else
            {
                rt.m_LocalPosition = st.position; rt.m_LocalRotation = st.rotation; rt.m_LocalScale = st.m_LocalScale;
            }
            if (pose != null) { rt.m_LocalPosition = pose.p; rt.m_LocalRotation = pose.r; }
            EngineHost.AttachClone(root, parent, parent != null && (worldStays || pose != null));
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CreateShell(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.m_Name, true);
            map[src] = go;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.m_Tag = src.m_Tag;
            Transform st = src.transform;
            if (st is RectTransform) go.ReplaceTransform(new RectTransform());
            Transform gt = go.transform;
            gt.m_LocalPosition = st.m_LocalPosition; gt.m_LocalRotation = st.m_LocalRotation; gt.m_LocalScale = st.m_LocalScale;
            map[st] = gt;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cg = CreateShell(child.gameObject, map);
                cg.transform.m_Parent = gt;
                gt.m_Children.Add(cg.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly object Skip = new object();

        // The fields Unity would serialize: every field of the engine's own types (their native
        // state), and public or [SerializeField] fields of the game's types.
        internal static FieldInfo[] SerializedFields(Type t)
        {
            if (s_Fields.TryGetValue(t, out var result)) return result;
            var list = new List<FieldInfo>();
            Assembly engine = typeof(Object).Assembly;
            for (Type k = t; k != null && k != typeof(Object) && k != typeof(Component) && k != typeof(MonoBehaviour) && k != typeof(object); k = k.BaseType)
            {
                if (k == typeof(Transform) || k == typeof(GameObject)) break;
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (k.Assembly == engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            }
            return s_Fields[t] = list.ToArray();
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), map, 0);
                if (v != Skip) f.SetValue(dst, v);
            }
        }

        internal static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map != null && map.TryGetValue(o, out var r) ? r : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (depth > 7) return Skip;
            if (v is UnityEventBase ev) return ev.CloneFor(map);
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, depth + 1); if (e != Skip) n.SetValue(e, i); }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) { object c = CopyValue(e, map, depth + 1); n.Add(c == Skip ? null : c); }
                return n;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true)
            {
                object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
                    foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object c = CopyValue(f.GetValue(v), map, depth + 1);
                        if (c != Skip) f.SetValue(n, c);
                    }
                return n;
            }
            return Skip;
        }
    }
}
