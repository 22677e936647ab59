// The engine's frame loop and scene state, the one thing the stand-in adds for its host (player and
// tests): Reset, Step (Unity's order of messages, coroutines, Invoke timers, destruction), Run, Pause.
// Messages are found by reflection (private methods too) on every component of an active object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// All engine state is held in static lists (scene roots, live components, running coroutines,
    /// Invoke timers, timed destroys and scene loads), so Reset has to clear it between runs.
    /// Per-component flags decide which messages go out: Activate sends Awake once, then OnEnable
    /// when the object is active and the behaviour enabled. Step sends Start before Update in the
    /// next frame, and Deactivate or Release send OnDisable and stop that behaviour's coroutines. A
    /// coroutine keeps a stack of nested enumerators and runs to its first yield as soon as it
    /// starts; each frame RunCoroutines resumes those whose wait is over. Queued destroys run after
    /// OnGUI once due, and a scene load destroys every root not in s_DontDestroy.
    /// </summary>
    public static class EngineHost
    {
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<Component> s_Components = new List<Component>();
        internal static readonly HashSet<GameObject> s_DontDestroy = new HashSet<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
        static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
        internal static readonly List<AsyncOperation> s_AsyncOps = new List<AsyncOperation>();
        internal static string s_PendingScene;
        internal static string s_SceneName = "Main";

        /// <summary>Runs each frame after Invoke timers and before LateUpdate (tweens tick here).</summary>
        public static event Action Frame;
        /// <summary>Set by Application.Quit once OnApplicationQuit has been sent.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Exceptions thrown by scripts inside messages, coroutines and invokes (logged, as Unity does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>URLs given to Application.OpenURL.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        sealed class InvokeTimer { public MonoBehaviour owner; public string method; public double at; }

        public static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray()) DestroyNow(go);
            s_Roots.Clear();
            s_Components.Clear();
            s_DontDestroy.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_AsyncOps.Clear();
            s_PendingScene = null;
            s_SceneName = "Main";
            SceneManager.ResetHandlers();
            Time.Reset();
            Input.Reset();
            GUILayout.Reset();
            Application.Reset();
            Screen.Reset();
            Resources.ClearCache();
            QuitRequested = false;
            Exceptions.Clear();
            OpenedURLs.Clear();
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (double t = 0; t + 1e-6 < seconds && !QuitRequested; t += dt) Step(dt);
        }

        public static void Step(float dt = 1f / 30f)
        {
            if (s_PendingScene != null) { string s = s_PendingScene; s_PendingScene = null; LoadSceneNow(s); }
            Time.Advance(dt);
            foreach (AsyncOperation op in s_AsyncOps.ToArray())
            {
                // Unlike Unity, where progress follows the real load, progress here is a fixed
                // ramp: each Step adds 0.3, capped at 0.9. A new operation reads 0.3, 0.6 and then
                // 0.9 after three steps; on the first later step with allowSceneActivation true,
                // the scene loads and Complete sets progress to 1 and isDone to true.
                if (op.m_Progress < 0.9f) op.m_Progress = Math.Min(0.9f, op.m_Progress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    s_AsyncOps.Remove(op);
                    LoadSceneNow(op.m_Scene);
                    op.Complete();
                }
            }

            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (Component c in s_Components.ToArray())
                    if (!c.m_Started && c.m_EnableCalled && !c.m_Destroyed)
                    {
                        c.m_Started = true;
                        any = true;
                        Send(c, "Start");
                    }
                if (!any) break;
            }
            // Unity also sends FixedUpdate and runs physics and rendering each frame; this loop
            // does none of these.
            SendToRunning("Update");
            RunCoroutines();
            RunInvokes();
            if (Frame != null)
                foreach (Action a in Frame.GetInvocationList())
                    try { a(); } catch (Exception ex) { Report(ex); }
            SendToRunning("LateUpdate");
            GUILayout.BeginFrame();
            // Unity calls OnGUI several times a frame, once per GUI event such as layout and
            // repaint. This stub sends it once, between BeginFrame and EndFrame, so a click queued
            // with GUILayout.Click is seen by a single call.
            SendToRunning("OnGUI");
            GUILayout.EndFrame();
            foreach (var d in s_Destroys.ToArray())
                if (d.Value <= Time.s_Time + 1e-6) { s_Destroys.Remove(d); DestroyNow(d.Key); }
            Input.EndFrame();
        }

        /// <summary>Sends OnApplicationPause(paused) to every behaviour of the active objects.</summary>
        public static void Pause(bool paused) { SendToAll("OnApplicationPause", paused); }

        internal static void SendToAll(string message, params object[] args)
        {
            foreach (Component c in s_Components.ToArray())
                if (c.m_Awoken && !c.m_Destroyed && c.m_GameObject.activeInHierarchy) Send(c, message, args);
        }

        static void SendToRunning(string message)
        {
            foreach (Component c in s_Components.ToArray())
                if (c.m_Started && c.m_EnableCalled && !c.m_Destroyed) Send(c, message);
        }

        // ---- scene registry ----
        internal static void AddRoot(GameObject go) { s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }
        internal static void SetRootIndex(GameObject go, int index)
        {
            s_Roots.Remove(go);
            s_Roots.Insert(Math.Max(0, Math.Min(index, s_Roots.Count)), go);
        }
        internal static IEnumerable<Component> SceneComponents() { return s_Components.ToArray(); }

        internal static List<Transform> HierarchyOrder()
        {
            var list = new List<Transform>();
            foreach (GameObject g in s_Roots) AddTree(g.transform, list);
            return list;
        }
        static void AddTree(Transform t, List<Transform> list)
        {
            list.Add(t);
            foreach (Transform c in t.m_Children) AddTree(c, list);
        }

        // ---- activation and messages ----
        internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject go)
        {
            var list = new List<KeyValuePair<GameObject, bool>>();
            var tree = new List<Transform>();
            AddTree(go.transform, tree);
            foreach (Transform t in tree) list.Add(new KeyValuePair<GameObject, bool>(t.m_GameObject, t.m_GameObject.activeInHierarchy));
            return list;
        }

        internal static void ApplyActiveChanges(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (var pair in before)
            {
                GameObject go = pair.Key;
                bool now = go.activeInHierarchy;
                if (now && !pair.Value) foreach (Component c in go.m_Components.ToArray()) Activate(c);
                else if (!now && pair.Value) foreach (Component c in go.m_Components.ToArray()) Deactivate(c);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.m_GameObject.m_Asset) return;
            s_Components.Add(c);
            if (c.m_GameObject.activeInHierarchy) Activate(c);
        }

        static bool IsEnabled(Component c) { return !(c is Behaviour b) || b.enabled; }

        static void Activate(Component c)
        {
            if (c.m_Destroyed) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Send(c, "Awake");
            }
            if (!c.m_Destroyed && IsEnabled(c) && !c.m_EnableCalled && c.m_GameObject.activeInHierarchy)
            {
                c.m_EnableCalled = true;
                Send(c, "OnEnable");
            }
        }

        static void Deactivate(Component c)
        {
            if (c.m_EnableCalled)
            {
                c.m_EnableCalled = false;
                Send(c, "OnDisable");
            }
            if (c is MonoBehaviour mb) StopCoroutines(mb, co => true);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_GameObject == null || b.m_GameObject.m_Asset || b.m_Destroyed || !b.m_Awoken) return;
            if (b.enabled && !b.m_EnableCalled && b.m_GameObject.activeInHierarchy)
            {
                b.m_EnableCalled = true;
                Send(b, "OnEnable");
            }
            else if (!b.enabled && b.m_EnableCalled)
            {
                b.m_EnableCalled = false;
                Send(b, "OnDisable");
            }
        }

        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            for (Type k = type; k != null && k != typeof(MonoBehaviour) && k != typeof(Component); k = k.BaseType)
                foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters) return m;
            return null;
        }

        static void Send(Component c, string message, params object[] args)
        {
            var key = new KeyValuePair<Type, string>(c.GetType(), message);
            if (!s_Messages.TryGetValue(key, out MethodInfo m))
                s_Messages[key] = m = FindMethod(c.GetType(), message, args.Length);
            if (m != null) Call(c, m, args.Length == 0 ? null : args);
        }

        internal static object Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(c, args);
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
                return r;
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
            return null;
        }

        internal static void Report(Exception ex)
        {
            Exceptions.Add(ex);
            Debug.LogException(ex);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (co.m_Owner == (object)owner && match(co)) { co.m_Done = true; s_Coroutines.Remove(co); }
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Report(ex); Finish(co); return; }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                co.m_Wait = y;
                co.m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds w) { co.m_ResumeAt = Time.s_Time + w.m_Seconds - 1e-5; return; }
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.m_Wait = null; co.m_Stack.Push(nested); continue; }
                if (!Ready(co, true)) return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }

        // Whether a yielded coroutine may go on: `immediate` is the check made right after the yield.
        static bool Ready(Coroutine co, bool immediate)
        {
            object y = co.m_Wait;
            if (y is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (y is Coroutine other) return other.m_Done;
            if (y is AsyncOperation op) return !immediate && op.isDone;
            if (immediate) return false;
            if (y is WaitForSeconds) return Time.s_Time >= co.m_ResumeAt;
            // A WaitForEndOfFrame or null yield falls through to here and resumes in the next
            // frame's coroutine pass after Update. Unity instead resumes WaitForEndOfFrame at the
            // end of the same frame, after rendering.
            return Time.frameCount > co.m_WaitFrame;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed) { Finish(co); continue; }
                if (co.m_WaitFrame >= Time.frameCount && !(co.m_Wait is Coroutine)) continue;
                bool ready;
                try { ready = Ready(co, false); }
                catch (Exception ex) { Report(ex); Finish(co); continue; }
                if (ready) Advance(co);
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            s_Invokes.Add(new InvokeTimer { owner = owner, method = method, at = Time.s_Time + time - 1e-5 });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(t => t.owner == (object)owner && (method == null || t.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(t => t.owner == (object)owner && (method == null || t.method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeTimer t in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(t)) continue;
                if (t.owner.m_Destroyed) { s_Invokes.Remove(t); continue; }
                if (t.at > Time.s_Time) continue;
                s_Invokes.Remove(t);
                MethodInfo m = FindMethod(t.owner.GetType(), t.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                else Call(t.owner, m, null);
            }
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object obj, double at)
        {
            int i = s_Destroys.FindIndex(p => ReferenceEquals(p.Key, obj));
            if (i < 0) s_Destroys.Add(new KeyValuePair<Object, double>(obj, at));
            else if (at < s_Destroys[i].Value) s_Destroys[i] = new KeyValuePair<Object, double>(obj, at);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                var tree = new List<Transform>();
                AddTree(go.transform, tree);
                bool wasActive = go.activeInHierarchy;
                if (wasActive)
                    foreach (Transform t in tree) foreach (Component c in t.m_GameObject.m_Components.ToArray()) Deactivate(c);
                foreach (Transform t in tree)
                    foreach (Component c in t.m_GameObject.m_Components.ToArray())
                    {
                        if (c.m_Awoken && !c.m_Destroyed) Send(c, "OnDestroy");
                        Release(c);
                    }
                Transform tr = go.transform;
                if (tr.m_Parent != null) tr.m_Parent.m_Children.Remove(tr);
                else s_Roots.Remove(go);
                foreach (Transform t in tree)
                {
                    t.m_GameObject.m_Destroyed = true;
                    s_DontDestroy.Remove(t.m_GameObject);
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
                if (c.m_GameObject.m_Asset) { c.m_Destroyed = true; c.m_GameObject.m_Components.Remove(c); return; }
                Deactivate(c);
                if (c.m_Awoken) Send(c, "OnDestroy");
                Release(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Release(Component c)
        {
            c.m_Destroyed = true;
            c.m_EnableCalled = false;
            s_Components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, co => true);
                CancelInvokes(mb, null);
            }
        }

        // ---- hierarchy cloning (Object.Instantiate) ----
        internal static void AttachClone(GameObject root, Transform parent, bool worldStays)
        {
            var tree = new List<Transform>();
            AddTree(root.transform, tree);
            bool asset = parent != null && parent.m_GameObject.m_Asset;
            foreach (Transform t in tree) t.m_GameObject.m_Asset = asset;
            if (parent != null)
            {
                Vector3 wp = root.transform.m_LocalPosition;
                Quaternion wr = root.transform.m_LocalRotation;
                root.transform.m_Parent = parent;
                parent.m_Children.Add(root.transform);
                if (worldStays) { root.transform.position = wp; root.transform.rotation = wr; }
            }
            else s_Roots.Add(root);
            if (asset) return;
            foreach (Transform t in tree) foreach (Component c in t.m_GameObject.m_Components) if (!(c is Transform)) s_Components.Add(c);
            foreach (Transform t in tree)
                if (t.m_GameObject.activeInHierarchy)
                    foreach (Component c in t.m_GameObject.m_Components.ToArray()) Activate(c);
        }

        // ---- scenes ----
        internal static void LoadSceneNow(string name)
        {
            foreach (GameObject go in s_Roots.ToArray())
                if (!s_DontDestroy.Contains(go)) DestroyNow(go);
            foreach (var d in s_Destroys.ToArray()) if (d.Key.m_Destroyed) s_Destroys.Remove(d);
            s_SceneName = name;
            SceneManager.RaiseSceneLoaded(new Scene(name), LoadSceneMode.Single);
        }
    }
}
