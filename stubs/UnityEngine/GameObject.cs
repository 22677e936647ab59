// Stands in for UnityEngine.GameObject: a named object holding a Transform and components, active
// state through the hierarchy, Find by name or path among active objects, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The Transform is attached first and stays at index 0 of the component list, and the object
    /// becomes a scene root unless it is built as an asset. SetActive snapshots activeInHierarchy
    /// for the whole subtree before the change, so EngineHost sends OnEnable or OnDisable only
    /// where that value flipped. AddComponent adds RequireComponent types first, and the
    /// GetComponent calls skip destroyed components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Asset;          // a loaded prefab's template or a clone being built: not in the scene
        internal string m_Tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_Asset = asset;
            Attach(new Transform());
            if (!asset) EngineHost.AddRoot(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is stored as the tag here, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy { get { return !m_Asset && !m_Destroyed && ActiveChain; } }
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            var before = EngineHost.ActiveStates(this);
            m_ActiveSelf = value;
            EngineHost.ApplyActiveChanges(before);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        internal void ReplaceTransform(Transform nt)
        {
            Transform old = transform;
            nt.m_GameObject = this;
            nt.m_LocalPosition = old.m_LocalPosition; nt.m_LocalRotation = old.m_LocalRotation; nt.m_LocalScale = old.m_LocalScale;
            nt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = nt;
            nt.m_Children.AddRange(old.m_Children);
            foreach (Transform c in nt.m_Children) c.m_Parent = nt;
            m_Components[0] = nt;
            old.m_Destroyed = true;
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (typeof(RectTransform) == componentType)
            {
                if (!(transform is RectTransform)) ReplaceTransform(new RectTransform());
                return transform;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            EngineHost.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T t && !c.m_Destroyed) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components) if (c is T t && !c.m_Destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<Component>();
            Collect(transform, includeInactive, c => c is T, list);
            return list.ConvertAll(c => (T)(object)c).ToArray();
        }

        static void Collect(Transform t, bool includeInactive, Predicate<Component> match, List<Component> list)
        {
            if (!includeInactive && !t.m_GameObject.ActiveChain) return;
            foreach (Component c in t.m_GameObject.m_Components) if (!c.m_Destroyed && match(c)) list.Add(c);
            foreach (Transform child in t.m_Children) Collect(child, includeInactive, match, list);
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return; // as Unity: not sent to inactive objects
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                // The overload that fits the value is preferred, then the other one.
                int wanted = value == null ? 0 : 1;
                MethodInfo m = EngineHost.FindMethod(c.GetType(), methodName, wanted) ?? EngineHost.FindMethod(c.GetType(), methodName, 1 - wanted);
                if (m == null) continue;
                received = true;
                object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
                EngineHost.Call(c, m, args);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            string[] parts = name.Trim('/').Split('/');
            foreach (Transform t in EngineHost.HierarchyOrder())
            {
                GameObject go = t.m_GameObject;
                if (go.m_Name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform p = t;
                int i = parts.Length - 1;
                for (; i > 0; i--)
                {
                    p = p.m_Parent;
                    if (p == null || p.m_GameObject.m_Name != parts[i - 1]) break;
                }
                if (i == 0 && (!rooted || p.m_Parent == null)) return go;
            }
            return null;
        }
    }
}
