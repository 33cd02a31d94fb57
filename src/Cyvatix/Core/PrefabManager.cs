using UnityEngine;


namespace Cyvatix.Core
{
    /// <summary>
    /// Компонент, отвечающий за загрузку и выгрузку префабов.
    /// </summary>
    public class PrefabManager
    {
        /// <summary> Реализация. </summary>
        private static PrefabManagerImpl Implementation
        {
            // Every static call goes through the shared singleton, so initialization state is
            // common to all callers.
            get { return SingletonComponent<PrefabManagerImpl>.Instance; }
        }

        /// <summary> Проинициализирован ли менеджер. </summary>
        public static bool IsInitialized
        {
            get { return Implementation.IsInitialized; }
        }

        /// <summary> Произвести инициализацию. </summary>
        /// <param name="settings"> Настройки. </param>
        public static bool Initialize(PrefabManagerSettings settings)
        {
            // Returns false if the settings are null or if the manager was already initialized.
            // Call Release first to replace the settings.
            return Implementation.Initialize(settings);
        }

        /// <summary> Освободить ресурсы. </summary>
        public static void Release()
        {
            Implementation.Release();
        }

        /// <summary> Создать объект по имени префаба. </summary>
        /// <param name="name"> Имя префаба. </param>
        public static GameObject Create(string name)
        {
            return Implementation.Create(name);
        }

        /// <summary> Создать объект по имени префаба с возвращением компонента на определенной сущности. </summary>
        /// <typeparam name="T"> Компонент. </typeparam>
        /// <param name="name"> Имя префаба. </param>
        public static T Create<T>(string name) where T : Component
        {
            return Implementation.Create<T>(name);
        }
    }
}
