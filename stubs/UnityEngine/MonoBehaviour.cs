// Stand-in for the Unity engine (MonoBehaviour, coroutines and yield instructions).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Progress jumps from below 0.9 straight to 0.9 on a single advance, whereas Unity's loading
    /// raises it by degrees over frames.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            m_coroutines.Add(coroutine);
            Host.Coroutines.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null) coroutine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var coroutine in m_coroutines.ToArray())
            {
                if (coroutine.m_routine == routine) coroutine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in m_coroutines.ToArray()) coroutine.Stop();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        private object m_wait;
        private int m_resumeFrame;
        private float m_resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }

        internal bool IsDone { get; private set; }

        internal bool WaitsForEndOfFrame { get { return m_wait is WaitForEndOfFrame; } }

        internal void Stop()
        {
            IsDone = true;
            m_owner.m_coroutines.Remove(this);
        }

        internal bool IsReady
        {
            get
            {
                if (IsDone || Host.Frame < m_resumeFrame) return false;
                if (m_wait is WaitForSeconds) return Time.time >= m_resumeTime;
                if (m_wait is Coroutine) return ((Coroutine)m_wait).IsDone;
                if (m_wait is AsyncOperation) return ((AsyncOperation)m_wait).isDone;
                return true;
            }
        }

        internal void MoveNext()
        {
            bool more;
            try
            {
                more = m_routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || IsDone)
            {
                Stop();
                return;
            }
            m_wait = m_routine.Current;
            m_resumeFrame = Host.Frame + 1;
            if (m_wait is WaitForSeconds)
            {
                m_resumeTime = Time.time + ((WaitForSeconds)m_wait).m_Seconds;
            }
            else if (m_wait is IEnumerator)
            {
                m_wait = m_owner.StartCoroutine((IEnumerator)m_wait);
            }
            else if (m_wait is WaitForEndOfFrame)
            {
                m_resumeFrame = Host.Frame;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        private bool m_allowSceneActivation = true;

        internal System.Action m_onComplete;

        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation
        {
            get { return m_allowSceneActivation; }
            set { m_allowSceneActivation = value; }
        }

        /// <summary>Advanced once a frame by the host: to 0.9, then done once activation is allowed.</summary>
        internal virtual void Advance()
        {
            if (progress < 0.9f)
            {
                progress = 0.9f;
                return;
            }
            if (!m_allowSceneActivation) return;
            if (m_onComplete != null) m_onComplete();
            progress = 1f;
            isDone = true;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal string m_path;

        public Object asset { get; internal set; }

        /// <summary>
        /// Loads synchronously and is done on the first advance, while Unity's ResourceRequest may
        /// take several frames to finish.
        /// </summary>
        internal override void Advance()
        {
            asset = Resources.Load(m_path);
            progress = 1f;
            isDone = true;
        }
    }
}
