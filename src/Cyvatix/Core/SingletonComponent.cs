/*
 * Gives each component type T a single instance, added on demand to a hidden GameObject that
 * survives scene loads.
 */
using UnityEngine;

namespace Cyvatix.Core
{
    public class SingletonComponent<T> where T : Component
    {
        private static GameObject m_gameObject;
        private static T m_component;

        public static T Instance { get { return Component; } }

        /// <summary>
        /// For a T named Foo, the holder object is called "_Foo". A destroyed holder compares equal
        /// to null in Unity, so a new holder is created on the next access.
        /// </summary>
        private static GameObject GameObject
        {
            get
            {
                if (m_gameObject == null)
                {
                    string name = "_" + typeof(T).Name;
                    m_gameObject = new GameObject(name);
                    m_gameObject.hideFlags = HideFlags.HideInHierarchy;
                    GameObject.DontDestroyOnLoad(m_gameObject);
                }

                return m_gameObject;
            }
        }

        private static T Component
        {
            get
            {
                // The same Unity null rule applies here: if the component was destroyed, it is
                // added to the holder again.
                if (m_component == null)
                {
                    m_component = GameObject.AddComponent<T>();
                }

                return m_component;
            }
        }
    }
}
