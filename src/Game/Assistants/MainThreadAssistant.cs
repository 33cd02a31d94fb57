using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Game.Assistants
{
    /// <summary>
    /// Only one component per object; Awake overwrites Instance, so the last one awakened wins.
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class MainThreadAssistant : MonoBehaviour
    {
        #region Cache
        public static MainThreadAssistant Instance { get; private set; }

        private Queue<Action> ActionQueue { get { if (m_actionQueue == null) m_actionQueue = new Queue<Action>(); return m_actionQueue; } }
        #endregion

        private Queue<Action> m_actionQueue;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Unity calls OnDestroy, not Destroy, so this is never called by the engine and Instance
        /// keeps pointing at a destroyed object.
        /// </summary>
        private void Destroy()
        {
            Instance = null;
        }

        private void Start()
        {
            StartCoroutine(UpdateRoutine());
        }

        /// <summary>
        /// Callers assume Instance is set, i.e. the component has woken before any network callback
        /// fires.
        /// </summary>
        public void Enqueue(Action action)
        {
            ActionQueue.Enqueue(action);
        }
        /// <summary>
        /// Runs at most one action per pass: 0.25 s after an action and up to 1 s when idle, so
        /// five queued actions take at least 1 s to drain.
        /// </summary>
        private IEnumerator UpdateRoutine()
        {
            while (true)
            {
                if (ActionQueue.Count > 0)
                {
                    Action action = ActionQueue.Dequeue();
                    action();

                    yield return new WaitForSeconds(0.25f);
                }
                else
                {
                    yield return new WaitForSeconds(1);
                }
            }
        }
    }
}
