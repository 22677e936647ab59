// Stands in for UnityEngine.Component, Behaviour and MonoBehaviour: components of a GameObject,
// enabled -> OnEnable/OnDisable, coroutines, Invoke timers; the messages run from EngineHost.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_Started, m_EnableCalled;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                EngineHost.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
        public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutines(this, co => co.m_Routine == routine); }
        public void StopCoroutine(Coroutine routine) { EngineHost.StopCoroutines(this, co => co == routine); }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }
        public void CancelInvoke() { EngineHost.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvokes(this, methodName); }
        public bool IsInvoking() { return EngineHost.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }
    }
}
