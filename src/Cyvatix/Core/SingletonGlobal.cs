/*
 * Provides one persistent MonoBehaviour of type T, found in the scene or created on first access
 * and kept across scene loads. Instance and Init call Load; AddComponent runs Awake at once, which
 * stores the instance and registers it through the base Awake. Later duplicates destroy their own
 * GameObject. Subclasses hook OnAwaken and OnDestroyed rather than Awake and OnDestroy.
 */
using UnityEngine;

namespace Cyvatix.Core
{
    public class SingletonGlobal<T> : SingletonGlobalBase where T : SingletonGlobal<T>
    {
        /// <summary>
        /// Set when the application quits; from then on Load returns null instead of creating new
        /// objects during shutdown.
        /// </summary>
        private static bool isDestroyed = false;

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
        /// Also true when a T exists in the scene but has not yet run Awake and been stored.
        /// </summary>
        public static bool IsInit { get { return m_instance != null || FindObjectOfType<T>() != null; } }

        public static void Init()
        {
            if (m_instance == null)
            {
                m_instance = Load();
            }
        }

        protected override void Awake()
        {
            // A destroyed earlier instance compares equal to null, so a new object can take over
            // instead of being removed.
            if (m_instance != null && m_instance != this)
            {
                Destroy(gameObject);

                return;
            }

            m_instance = this as T;

            // Unity applies this to the whole GameObject, and it only takes effect on root
            // objects; SingletonGlobalBase.DropParents moves singletons to the root.
            DontDestroyOnLoad(this);

            base.Awake();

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
            if (isDestroyed)
            {
                return null;
            }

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

        private void OnApplicationQuit()
        {
            isDestroyed = true;
        }
    }
}
