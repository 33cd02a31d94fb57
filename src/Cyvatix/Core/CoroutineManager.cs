using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.Core
{
    /// <summary>
    /// Starts coroutines for plain classes on a hidden object that persists across scene loads. A
    /// named coroutine is remembered until it ends.
    /// </summary>
    public static class CoroutineManager
    {
        /// <summary>
        /// Named coroutines with their host: a destroyed host has stopped them.
        /// </summary>
        private static readonly Dictionary<string, CoroutineManagerBehaviour> m_launched = new Dictionary<string, CoroutineManagerBehaviour>();

        public static CoroutineManagerBehaviour Behaviour
        {
            get { return SingletonComponent<CoroutineManagerBehaviour>.Instance; }
        }

        public static Coroutine LaunchCoroutine(IEnumerator routine)
        {
            return Behaviour.StartCoroutine(routine);
        }

        public static Coroutine LaunchCoroutine(string name, IEnumerator routine)
        {
            m_launched[name] = Behaviour;
            return Behaviour.StartCoroutine(Named(name, routine));
        }

        public static bool IsCoroutineLaunched(string name)
        {
            CoroutineManagerBehaviour host;
            return m_launched.TryGetValue(name, out host) && host != null;
        }

        private static IEnumerator Named(string name, IEnumerator routine)
        {
            try
            {
                yield return Behaviour.StartCoroutine(routine);
            }
            finally
            {
                m_launched.Remove(name);
            }
        }
    }

    /// <summary>
    /// Host of the coroutines started through CoroutineManager and CoroutineQueue.
    /// </summary>
    public sealed class CoroutineManagerBehaviour : MonoBehaviour
    {
    }
}
