/*
 * Creates prefab copies by alias. PrefabManager is a static front whose members forward to the
 * PrefabManagerImpl returned by SingletonComponent<PrefabManagerImpl>.Instance on every access.
 * The impl holds the PrefabManagerSettings passed to Initialize. Create works only between
 * Initialize and Release: it looks the alias up in the settings' list and instantiates the
 * matching prefab. Create<T> further requires the component T on the copy's root object.
 */
using Cyvatix.Core;
using System.Linq;
using UnityEngine;

namespace Cyvatix.Tools
{
    public class PrefabManager
    {

        #region Свойства

        private static PrefabManagerImpl Implementation
        {
            get
            {
                return SingletonComponent<PrefabManagerImpl>.Instance;
            }
        }

        public static bool IsInitialized
        {
            get
            {
                return Implementation.IsInitialized;
            }
        }

        #endregion

        #region Методы

        #region Методы

        public static bool Initialize(PrefabManagerSettings settings)
        {
            return Implementation.Initialize(settings);
        }

        public static void Release()
        {
            Implementation.Release();
        }

        public static GameObject Create(string name)
        {
            return Implementation.Create(name);
        }

        public static T Create<T>(string name) where T : Component
        {
            return Implementation.Create<T>(name);
        }

        #endregion

        #endregion

    }

    public class PrefabManagerImpl : MonoBehaviour
    {

        #region Свойства

        /// <summary>
        /// Initialization state is just whether Settings is set. Unity's overloaded comparison also
        /// treats a destroyed settings asset as null.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return Settings != null;
            }
        }
        public PrefabManagerSettings Settings
        {
            get;
            private set;
        }

        #endregion

        #region Методы

        #region Методы

        /// <summary>
        /// Returns false and logs without changing state when settings is null or Settings is
        /// already set. Release must run before a second Initialize can succeed.
        /// </summary>
        public bool Initialize(PrefabManagerSettings settings)
        {
            if(settings == null)
            {
                Debug.LogError("Параметр 'settings' равен 'null'.");
                return false;
            }

            if(IsInitialized == true)
            {
                Debug.LogWarning("Инициализация уже была выполнена.");
                return false;
            }

            Settings = settings;

            return true;
        }

        public void Release()
        {
            if(IsInitialized == false)
            {
                Debug.LogWarning("Инициализация не была выполнена.");
                return;
            }

            // Clearing Settings returns the manager to the uninitialized state, so Create fails
            // and Initialize can be called again.
            Settings = null;
        }

        public GameObject Create(string name)
        {
            if(IsInitialized == false)
            {
                Debug.LogError("Инициализация не была выполнена.");
                return null;
            }

            var prefab = FindPrefab(name);

            if(prefab == null)
            {
                return null;
            }

            // Instantiate clones the prefab found by alias. A null result comes from a missing
            // alias or missing settings, both logged, or from an entry whose GameObject is unset,
            // which is not logged here.
            return Instantiate(prefab);
        }

        public T Create<T>(string name) where T : Component
        {
            var result = Create(name);

            if(result == null)
            {
                Debug.LogError("Объект не создан.");
                return null;
            }

            // If the copy has no T on its root object it is destroyed and null is returned.
            var component = result.GetComponent<T>();
            if (component == null)
            {
                Destroy(result);
            }

            return component;
        }

        private GameObject FindPrefab(string name)
        {
            // Names are compared with ordinal, case-sensitive ==. When several entries share a
            // name, the first in list order wins.
            var prefab = Settings.Prefabs.FirstOrDefault(x => x.Name == name);

            if(prefab == null)
            {
                Debug.LogErrorFormat("Не найден префаб с именем {0}.", name);
                return null;
            }

            return prefab.GameObject;
        }

        #endregion

        #endregion

    }

}
