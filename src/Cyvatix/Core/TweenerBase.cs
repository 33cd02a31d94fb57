using System;
using UnityEngine;
using UnityEngine.Events;

namespace Cyvatix.Core
{
    /// <summary> Событие с твинером, передаваемым в параметр. </summary>
    [Serializable]
    public class EventTweener : UnityEvent<TweenerBase> { }

    /// <summary>
    /// Base of the tweeners: plays steps of Duration seconds, raising OnFinishStep after each,
    /// until DurationAll has passed (0 or less: until stopped).
    /// </summary>
    public abstract class TweenerBase : MonoBehaviour
    {
        [SerializeField]
        private float m_duration = 0.5f;
        [SerializeField]
        private float m_durationAll;
        [SerializeField]
        private bool m_isRelative = true;

        private float m_time;
        private float m_timeAll;
        private bool m_isPlaying;

        /// <summary> Возникает по окончании шага анимации. </summary>
        public EventTweener OnFinishStep = new EventTweener();

        /// <summary> Длительность шага. </summary>
        public float Duration
        {
            get { return m_duration; }
            set { m_duration = value; }
        }

        /// <summary> Длительность всей анимации. </summary>
        public float DurationAll
        {
            get { return m_durationAll; }
            set { m_durationAll = value; }
        }

        /// <summary> Local coordinates (relative to the parent) rather than world ones. </summary>
        public bool IsRelative
        {
            get { return m_isRelative; }
            set { m_isRelative = value; }
        }

        /// <summary> To the start of the first step. </summary>
        public void Reset()
        {
            m_time = 0;
            m_timeAll = 0;
            Apply(0);
        }

        public void Play()
        {
            m_isPlaying = true;
        }

        public void Stop()
        {
            m_isPlaying = false;
        }

        /// <summary> Sets the animated value for a share of the step from 0 to 1. </summary>
        protected abstract void Apply(float share);

        private void Update()
        {
            if (!m_isPlaying)
            {
                return;
            }

            m_time += Time.deltaTime;
            m_timeAll += Time.deltaTime;
            Apply(m_duration > 0 ? Mathf.Clamp01(m_time / m_duration) : 1);

            if (m_time >= m_duration)
            {
                m_time = 0;
                if (m_durationAll > 0 && m_timeAll >= m_durationAll)
                {
                    m_isPlaying = false;
                }
                OnFinishStep.Invoke(this);
            }
        }
    }
}
