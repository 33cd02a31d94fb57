using UnityEngine;
using System.Linq;


namespace Cyvatix.Core
{
    /// <summary>
    /// Компонент, отвечающий за загрузку и выгрузку префабов.
    /// </summary>
    public class PrefabManagerImpl : MonoBehaviour
    {
        /// <summary> Проинициализирован ли менеджер. </summary>
        public bool IsInitialized
        {
            // Initialization is defined only by whether Settings is assigned. Release sets it back
            // to null.
            get { return Settings != null; }
        }

        public PrefabManagerSettings Settings { get; private set; }

        /// <summary> Произвести инициализацию. </summary>
        /// <param name="settings"> Настройки. </param>
        public bool Initialize(PrefabManagerSettings settings)
        {
            if (settings == null)
            {
                Debug.LogError("Параметр 'settings' равен 'null'.");
                return false;
            }

            // A second Initialize is rejected and the earlier settings are kept.
            if (IsInitialized)
            {
                Debug.LogWarning("Инициализация уже была выполнена.");
                return false;
            }

            Settings = settings;
            return true;
        }

        /// <summary> Освободить ресурсы. </summary>
        public void Release()
        {
            if (!IsInitialized)
            {
                Debug.LogWarning("Инициализация не была выполнена.");
                return;
            }

            Settings = null;
        }

        /// <summary> Создать объект по имени префаба. </summary>
        /// <param name="name"> Имя префаба. </param>
        public GameObject Create(string name)
        {
            if (!IsInitialized)
            {
                Debug.LogError("Инициализация не была выполнена.");
                return null;
            }

            var data = FindPrefab(name);
            if (data == null)
            {
                return null;
            }

            return Instantiate(data);
        }

        /// <summary> Создать объект по имени префаба с возвращением компонента на определенной сущности. </summary>
        /// <typeparam name="T"> Компонент. </typeparam>
        /// <param name="name"> Имя префаба. </param>
        public T Create<T>(string name) where T : Component
        {
            var result = Create(name);
            if (result == null)
            {
                Debug.LogError("Объект не создан.");
                return default(T);
            }

            // Returns null if the prefab has no component of type T, and destroys the created
            // object.
            var component = result.GetComponent<T>();
            if (component == null)
            {
                Destroy(result);
            }
            return component;
        }

        private GameObject FindPrefab(string name)
        {
            // When names repeat, the first entry in the list wins. A null Prefabs list would throw
            // here.
            var prefab = Settings.Prefabs.FirstOrDefault(x => x.Name == name);
            if (prefab == null)
            {
                Debug.LogErrorFormat("Не найден префаб с именем {0}.", name);
                return null;
            }
            return prefab.GameObject;
        }
    }
}
