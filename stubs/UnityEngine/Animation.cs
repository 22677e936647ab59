// Stands in for Unity's animation classes: Animator (parameters, Play by state name, the current
// clip advancing each frame and its AnimationEvents calling the named method on the GameObject),
// RuntimeAnimatorController, AnimationClip, AnimationEvent and AnimatorClipInfo.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;
    }

    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        /// <summary>Seconds; settable here since no clip is imported (stand-in setting).</summary>
        public float length { get; set; }
        /// <summary>Whether the clip starts over at its end (stand-in setting).</summary>
        public bool isLooping { get; set; }
        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set { m_Events.Clear(); m_Events.AddRange(value); }
        }

        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    /// <summary>The controller's clips; the first is the default state, named after its clip.</summary>
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;
        public AnimationClip clip { get { return m_Clip; } }
    }

    public sealed class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        AnimationClip m_Clip;
        float m_Time;
        readonly HashSet<AnimationEvent> m_Fired = new HashSet<AnimationEvent>();

        static Animator() { EngineHost.Frame += UpdateAll; }

        public void SetBool(string name, bool value) { m_Params[name] = value; }
        public bool GetBool(string name) { return m_Params.TryGetValue(name, out object v) && v is bool b && b; }
        // A trigger is a bool that stays set until a transition uses it; no state machine runs here.
        public void SetTrigger(string name) { m_Params[name] = true; }
        public void SetFloat(string name, float value) { m_Params[name] = value; }
        public float GetFloat(string name) { return m_Params.TryGetValue(name, out object v) && v is float f ? f : 0f; }

        AnimationClip CurrentClip
        {
            get
            {
                if (m_Clip == null && runtimeAnimatorController != null && runtimeAnimatorController.animationClips.Length > 0)
                    m_Clip = runtimeAnimatorController.animationClips[0];
                return m_Clip;
            }
        }

        /// <summary>Plays the state named stateName (the controller's clip of that name) from its start.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            AnimationClip found = null;
            if (runtimeAnimatorController != null)
                foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                    if (c != null && c.name == stateName) { found = c; break; }
            if (found == null)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
                return;
            }
            m_Clip = found;
            m_Time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * found.length;
            m_Fired.Clear();
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            AnimationClip clip = CurrentClip;
            if (layerIndex != 0 || clip == null) return new AnimatorClipInfo[0];
            return new[] { new AnimatorClipInfo { m_Clip = clip } };
        }

        static void UpdateAll()
        {
            foreach (Component c in EngineHost.SceneComponents())
                if (c is Animator a && !a.m_Destroyed && a.isActiveAndEnabled) a.Advance(Time.deltaTime * a.speed);
        }

        void Advance(float dt)
        {
            AnimationClip clip = CurrentClip;
            if (clip == null) return;
            float t = m_Time + dt;
            while (true)
            {
                FireUpTo(clip, Math.Min(t, clip.length));
                if (t < clip.length || !clip.isLooping || clip.length <= 0f) break;
                t -= clip.length;
                m_Fired.Clear();
            }
            m_Time = clip.isLooping ? t : Math.Min(t, clip.length);
        }

        void FireUpTo(AnimationClip clip, float t)
        {
            foreach (AnimationEvent e in clip.m_Events.ToArray())
            {
                if (e.time > t || !m_Fired.Add(e) || m_Destroyed) continue;
                Fire(e);
            }
        }

        // Calls the event's method on each script of this GameObject, with the argument its one
        // parameter takes (float, int, string, object reference or the event itself).
        void Fire(AnimationEvent e)
        {
            bool received = false;
            foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = EngineHost.FindMethod(mb.GetType(), e.functionName, 0) ?? EngineHost.FindMethod(mb.GetType(), e.functionName, 1);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    Type p = ps[0].ParameterType;
                    object arg = p == typeof(float) ? e.floatParameter : p == typeof(int) ? e.intParameter
                        : p == typeof(string) ? e.stringParameter : p == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
                    args = new[] { arg };
                }
                EngineHost.Call(mb, m, args);
            }
            if (!received) Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + m_Clip.name + "' has no receiver!");
        }
    }
}
