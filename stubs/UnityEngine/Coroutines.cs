// Stands in for UnityEngine's coroutine types: Coroutine, YieldInstruction, WaitForSeconds,
// WaitForEndOfFrame, CustomYieldInstruction and AsyncOperation (scene loads). EngineHost runs them each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;        // what the top routine yielded
        internal int m_WaitFrame;      // the frame it yielded in
        internal double m_ResumeAt;    // for timed waits
        internal bool m_Done;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    // A scene load started by SceneManager.LoadSceneAsync: progress climbs over a few frames to 0.9
    // and the scene becomes active once allowSceneActivation is true.
    public class AsyncOperation : YieldInstruction
    {
        internal string m_Scene;
        internal float m_Progress;
        internal bool m_Done;
        public bool allowSceneActivation { get; set; } = true;
        public float progress { get { return m_Progress; } }
        public bool isDone { get { return m_Done; } }
        public event Action<AsyncOperation> completed;
        internal void Complete()
        {
            m_Progress = 1f;
            m_Done = true;
            completed?.Invoke(this);
        }
    }
}
