// Stand-in for the Unity engine (UnityEngine.Events): events with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        private List<Delegate> m_listeners = new List<Delegate>();

        protected void Add(Delegate call) { m_listeners.Add(call); }

        protected void Remove(Delegate call) { m_listeners.Remove(call); }

        public void RemoveAllListeners() { m_listeners.Clear(); }

        protected void Raise(params object[] args)
        {
            foreach (var call in m_listeners.ToArray()) call.DynamicInvoke(args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }

        public void RemoveListener(UnityAction call) { Remove(call); }

        public void Invoke() { Raise(); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }

        public void RemoveListener(UnityAction<T0> call) { Remove(call); }

        public void Invoke(T0 arg0) { Raise(arg0); }
    }
}
