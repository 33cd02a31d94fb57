using System.Collections;
using UnityEngine;
using System.Runtime.InteropServices;


namespace Cyvatix.Core
{
    [ComVisible(false)]
    public class SceneLoader : SingletonLocal<SceneLoader>
    {
        /// <summary>
        /// Загружается в данный момент.
        /// </summary>
        private AsyncOperation m_loadOperation;

        /// <summary>
        /// Загрузка сцены закончена.
        /// </summary>
        public EventString OnSceneReady = new EventString();

        /// <summary>
        /// Загрузка сцены и обнуление всех наследников.
        /// </summary>
        /// <param name="sceneName">Имя сцены.</param>
        /// <param name="autoActivate">Автоматически активировать загруженную сцену.</param>
        public void Load(string sceneName, bool autoActivate = false)
        {
            // DropParents runs before the load starts, before the old scene is replaced.
            SingletonGlobalBase.DropParents();
            StartCoroutine(LoadAsync(sceneName, autoActivate));
        }

        /// <summary>
        /// Загрузка дополнительной сцены и обнуление всех наследников.
        /// </summary>
        /// <param name="sceneName">Имя сцены.</param>
        /// <param name="autoActivate">Автоматически активировать загруженную сцену.</param>
        public void LoadAdditive(string sceneName, bool autoActivate = false)
        {
            SingletonGlobalBase.DropParents();
            StartCoroutine(LoadAdditiveAsync(sceneName, autoActivate));
        }

        /// <summary>
        /// Активировать загруженную сцену.
        /// </summary>
        public void ActivateLoadedScene()
        {
            // Throws if no load has been started. Enabling activation lets a load held at 0.9
            // finish.
            m_loadOperation.allowSceneActivation = true;
        }

        private IEnumerator LoadAsync(string sceneName, bool autoActivate)
        {
            // The scene must be in the build settings, otherwise the call returns null and nothing
            // is loaded.
            m_loadOperation = Application.LoadLevelAsync(sceneName);

            if (m_loadOperation == null)
            {
                Debug.LogError(string.Format("Невозможно загрузить сцену '{0}'. Возможно вы забыли включить ее в список в Build Settings.", sceneName));
                yield break;
            }

            // Отключить активацию, если не включена автоматическая активация.
            if (!autoActivate)
            {
                // When activation is disabled, progress stops at 0.9 until ActivateLoadedScene is
                // called.
                m_loadOperation.allowSceneActivation = false;
            }

            // Подождать пока Unity не загрузит приблизительно 90%
            while (m_loadOperation.progress < 0.9f)
            {
                yield return null;
            }

            // Fires at 0.9 progress, which happens before activation when autoActivate is false.
            OnSceneReady.Invoke(sceneName);
        }

        private IEnumerator LoadAdditiveAsync(string sceneName, bool autoActivate)
        {
            m_loadOperation = Application.LoadLevelAdditiveAsync(sceneName);

            if (m_loadOperation == null)
            {
                Debug.LogError(string.Format("Невозможно загрузить сцену '{0}'. Возможно вы забыли включить ее в список в Build Settings.", sceneName));
                yield break;
            }

            // Отключить активацию, если не включена автоматическая активация.
            if (!autoActivate)
            {
                m_loadOperation.allowSceneActivation = false;
            }

            // Подождать пока Unity не загрузит приблизительно 90%
            while (m_loadOperation.progress < 0.9f)
            {
                yield return null;
            }

            // Fires at 0.9 progress, which happens before activation when autoActivate is false.
            OnSceneReady.Invoke(sceneName);
        }
    }
}
