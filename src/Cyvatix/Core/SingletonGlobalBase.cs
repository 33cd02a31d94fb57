/*
 * Keeps a static list of every global singleton that has run Awake, so that DropParents can move
 * them to the scene root.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.Core
{
    public class SingletonGlobalBase : MonoBehaviour
    {
        /// <summary>
        /// Entries are never removed from this list; destroyed objects compare equal to null and
        /// are skipped.
        /// </summary>
        private static List<SingletonGlobalBase> m_allGlobalSingletons = new List<SingletonGlobalBase>();

        public static void DropParents()
        {
            foreach (var singleton in m_allGlobalSingletons)
            {
                if (singleton == null)
                {
                    continue;
                }

                singleton.DropParent();
            }
        }

        private void DropParent()
        {
            if (ShouldDropParent())
            {
                transform.SetParent(null);
            }
        }

        private bool ShouldDropParent()
        {
            if (transform.parent == null)
            {
                return false;
            }

            // The array includes this object itself, so a length below 2 means no ancestor is a
            // singleton. A singleton nested under another one stays attached to it.
            SingletonGlobalBase[] parentSingletons = GetComponentsInParent<SingletonGlobalBase>();

            return parentSingletons.Length < 2;
        }

        protected virtual void Awake()
        {
            m_allGlobalSingletons.Add(this);
        }
    }
}
