using System.Collections;
using System.Collections.Generic;

namespace Cyvatix.Core
{
    /// <summary>
    /// Runs routines one at a time, in the order they were enqueued, each to its end. A routine
    /// never starts inside Enqueue: the queue picks it up on a later frame.
    /// </summary>
    public class CoroutineQueue
    {
        private readonly Queue<IEnumerator> m_routines = new Queue<IEnumerator>();
        /// <summary>
        /// Host of the running queue; none, or a destroyed one, means nothing runs it.
        /// </summary>
        private CoroutineManagerBehaviour m_host;

        public void Enqueue(IEnumerator routine)
        {
            m_routines.Enqueue(routine);

            if (m_host == null)
            {
                m_host = CoroutineManager.Behaviour;
                CoroutineManager.LaunchCoroutine(Run());
            }
        }

        private IEnumerator Run()
        {
            yield return null;

            while (m_routines.Count > 0)
            {
                yield return CoroutineManager.LaunchCoroutine(m_routines.Dequeue());
            }

            m_host = null;
        }
    }
}
