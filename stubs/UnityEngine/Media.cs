// Stand-in for the Unity engine's audio, particles, sprites and Java bridge: state only, nothing rendered or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;

        /// <summary>The one-shot clips played, in order (stand-in only, for the host and tests).</summary>
        public readonly List<string> OneShots = new List<string>();

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { OneShots.Add(clip == null ? string.Empty : clip.name); }
    }

    /// <summary>Plays for its duration after Play, then stops by itself; PlayCount counts the plays (stand-in only).</summary>
    public class ParticleSystem : Behaviour
    {
        [SerializeField]
        private float m_Duration = 1f;

        private float m_Left;

        public bool isPlaying { get { return m_Left > 0; } }

        public int PlayCount { get; private set; }

        public void Play()
        {
            m_Left = m_Duration;
            PlayCount++;
        }

        public void Stop() { m_Left = 0; }

        private void Update()
        {
            if (m_Left > 0) m_Left -= Time.deltaTime;
        }
    }

    public class SpriteRenderer : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        [SerializeField]
        private Color m_Color = Color.white;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    /// <summary>Java classes exist only on Android; elsewhere creating one throws, as in Unity.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className)
        {
            throw new NotSupportedException("Java classes are available on Android only: " + className);
        }

        public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException(methodName); }

        public T GetStatic<T>(string fieldName) { throw new NotSupportedException(fieldName); }

        public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException(methodName); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
