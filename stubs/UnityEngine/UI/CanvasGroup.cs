// Stand-in for the Unity engine (CanvasGroup, Canvas, Animator): UI state without rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        [SerializeField]
        private bool m_BlocksRaycasts = true;

        [SerializeField]
        private bool m_Interactable = true;

        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class Canvas : Behaviour
    {
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;

        public bool IsName(string name) { return m_Name == name; }
    }

    /// <summary>
    /// An animator over a plain controller: a start state and trigger-to-state transitions,
    /// taken on the next frame. Parameters set by SetBool/SetTrigger are recorded.
    /// </summary>
    public class Animator : Behaviour
    {
        [Serializable]
        public class Transition
        {
            public string Trigger;
            public string State;
        }

        [SerializeField]
        private string m_StartState = string.Empty;

        [SerializeField]
        private List<Transition> m_Transitions = new List<Transition>();

        private string m_State;
        private readonly List<string> m_Triggers = new List<string>();
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        /// <summary>Every trigger set, in order (recorded for the host and tests).</summary>
        public readonly List<string> TriggerLog = new List<string>();

        /// <summary>
        /// layerIndex is ignored in this stub, unlike Unity, which reads the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_Name = m_State ?? m_StartState };
        }

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
            TriggerLog.Add(name);
        }

        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        public bool GetBool(string name)
        {
            bool value;
            return m_Bools.TryGetValue(name, out value) && value;
        }

        private void Update()
        {
            foreach (var trigger in m_Triggers.ToArray())
            {
                var transition = m_Transitions.Find(t => t.Trigger == trigger);
                if (transition != null) m_State = transition.State;
            }
            // Triggers no transition matched are dropped here after one frame, unlike Unity, which
            // keeps a trigger set until a transition consumes it.
            m_Triggers.Clear();
        }

        private void OnDisable()
        {
            m_State = null;
            m_Triggers.Clear();
        }
    }
}
