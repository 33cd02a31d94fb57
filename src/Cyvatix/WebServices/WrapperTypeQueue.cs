/*
 * Keeps named FIFO queues of WrapperType values, reached through Singleton<WrapperTypeQueue>, so
 * callers can take wrapper types one after another for a given name. A queue is created on its
 * first Enqueue. Reading an unknown or drained name returns WrapperType.DUMMY instead of throwing.
 */
using System.Collections.Generic;

namespace Cyvatix.WebServices
{
    public class WrapperTypeQueue
    {
        public static WrapperTypeQueue Instance
        {
            get
            {
                return Cyvatix.Core.Singleton<WrapperTypeQueue>.Instance;
            }
        }

        private Dictionary<string, Queue<WrapperType>> m_wrapperTypes = new Dictionary<string, Queue<WrapperType>>();

        public void Enqueue(string queueName, WrapperType wrapperType)
        {
            if (!m_wrapperTypes.ContainsKey(queueName))
            {
                m_wrapperTypes.Add(queueName, new Queue<WrapperType>());
            }
            m_wrapperTypes[queueName].Enqueue(wrapperType);
        }

        /// <summary>
        /// A caller also gets DUMMY when DUMMY itself was enqueued, so the return value cannot tell
        /// an empty queue from a queued DUMMY.
        /// </summary>
        public WrapperType Dequeue(string queueName)
        {
            if (!m_wrapperTypes.ContainsKey(queueName))
            {
                return WrapperType.DUMMY;
            }
            if (m_wrapperTypes[queueName].Count == 0)
            {
                return WrapperType.DUMMY;
            }
            return m_wrapperTypes[queueName].Dequeue();
        }

        /// <summary>
        /// Same fallbacks as Dequeue, but the queue is left unchanged.
        /// </summary>
        public WrapperType Peek(string queueName)
        {
            if (!m_wrapperTypes.ContainsKey(queueName))
            {
                return WrapperType.DUMMY;
            }
            if (m_wrapperTypes[queueName].Count == 0)
            {
                return WrapperType.DUMMY;
            }
            return m_wrapperTypes[queueName].Peek();
        }
    }
}
