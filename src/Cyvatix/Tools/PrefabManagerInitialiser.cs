using UnityEngine;

namespace Cyvatix.Tools
{
    /// <summary>
    /// Компонент для запуска инициализации одноимённого класса.
    /// </summary>
    [AddComponentMenu("Cyvatix/Tools/PrefabManagerInitialiser")]
    public class PrefabManagerInitialiser : MonoBehaviour
    {

        #region Поля

        [Tooltip("Настройки.")]
        [SerializeField]
        private PrefabManagerSettings m_settings;

        #endregion

        #region MonoBehaviour

        /// <summary>
        /// Вызывается один раз при создании скрипта.
        /// </summary>
        private void Start()
        {
            // Only the first initialiser with settings takes effect. Later ones, or ones without
            // settings, do nothing.
            if(PrefabManager.IsInitialized == false &&
m_settings != null)
            {
                PrefabManager.Initialize(m_settings);
            }

            // The component removes itself in every case, whether or not it initialized anything.
            Cyvatix.Core.Utils.DestroyComponent(this, true);
        }

        #endregion

    }

}
