/*
 * Runs actions queued from any thread on the Unity main thread, inside a coroutine that Start
 * launches, so anything queued before Start waits. Awake publishes the component as Instance and
 * OnDestroy clears it. Each pass runs at most one action and then waits 0.25 s, or 1 s when the
 * queue was empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Concurrent;

namespace Game.Assistants
{
    [DisallowMultipleComponent]
    public sealed class MainThreadAssistant : MonoBehaviour
    {
        #region Cache
        public static MainThreadAssistant Instance { get; private set; }

        private ConcurrentQueue<Action> ActionQueue { get { return m_actionQueue; } }
        #endregion

        private readonly ConcurrentQueue<Action> m_actionQueue = new ConcurrentQueue<Action>();

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            // Clearing only while Instance is still this keeps a newer instance's Awake assignment
            // intact.
            if (Instance == this) Instance = null;
        }

        private void Start()
        {
            StartCoroutine(UpdateRoutine());
        }

        /// <summary>
        /// Callers assume Instance is set, i.e. the component has woken before any network callback
        /// fires. Safe to call from any thread.
        /// </summary>
        public void Enqueue(Action action)
        {
            ActionQueue.Enqueue(action);
        }
        private IEnumerator UpdateRoutine()
        {
            while (true)
            {
                Action action;
                if (ActionQueue.TryDequeue(out action))
                {
                    try
                    {
                        action();
                    }
                    catch (Exception exception)
                    {
                        // Logging instead of rethrowing keeps the coroutine alive; an escaped
                        // exception would end it and leave later actions unrun.
                        Debug.LogException(exception);
                    }

                    // Example: ten queued actions take about 2.5 s to drain, roughly four per
                    // second.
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
