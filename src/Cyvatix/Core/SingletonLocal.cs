/*
 * Provides one MonoBehaviour of type T that is found or created on first access, like
 * SingletonGlobal, but is not kept across scene loads, has no quit guard and joins no registry.
 * After its scene unloads, the stored reference compares equal to null, so the next Instance read
 * finds or builds a fresh one.
 */
using UnityEngine;

namespace Cyvatix.Core
{
    public class SingletonLocal<T> : MonoBehaviour where T : SingletonLocal<T>
    {
        private static T m_instance;

        public static T Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = Load();
                }

                return m_instance;
            }
        }

        /// <summary>
        /// This is an instance property, unlike the static one in SingletonGlobal, and it checks
        /// only the stored reference.
        /// </summary>
        public bool IsInit { get { return null != m_instance; } }

        public static void Init()
        {
            if (m_instance == null)
            {
                m_instance = Load();
            }
        }

        private void Awake()
        {
            // A second copy destroys its whole GameObject, so any other components on that object
            // are destroyed with it.
            if (m_instance != null && m_instance != this)
            {
                Destroy(gameObject);

                return;
            }
            m_instance = this as T;

            OnAwaken();
        }

        private void OnDestroy()
        {
            if (m_instance == this)
            {
                OnDestroyed();
            }
        }

        private static T Load()
        {
            T value = FindObjectOfType<T>();

            if (value != null)
            {
                return value;
            }

            GameObject gameObject = new GameObject(typeof(T).Name);

            return gameObject.AddComponent<T>();
        }

        protected virtual void OnAwaken()
        {
        }

        protected virtual void OnDestroyed()
        {
        }
    }
}
