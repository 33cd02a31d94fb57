/*
 * On Start, initialises the static PrefabManager if it has no settings yet, then passes itself to
 * Utils.DestroyComponent. GetSettings prefers an asset loaded from Resources at the path that
 * Settings.Edition stores under the configured file name. It falls back to the inspector field
 * whenever auto-find is off or any lookup step fails.
 */
using UnityEngine;
using Cyvatix.Core;


namespace Cyvatix.WebServices
{
    /// <summary>
    /// Инициализатор префабов
    /// </summary>
    public class PrefabManagerInitialiser : MonoBehaviour
    {
        /// <summary>
        /// Настройки.
        /// </summary>
        [SerializeField, Tooltip("Настройки.")]
        private PrefabManagerSettings m_settings;
        /// <summary>
        /// Автоматический поиск настроек (путь берется из Edition).
        /// </summary>
        [SerializeField, Tooltip("Автоматический поиск настроек (путь берется из Edition).")]
        private bool m_autoFindSettings = true;
        /// <summary>
        /// Имя файла настроек (для автоматического поиска).
        /// </summary>
        [SerializeField, Tooltip("Имя файла настроек (для автоматического поиска).")]
        private string m_settingsFileName = "PrefabManagerSettings";

        private void Start()
        {
            // Checking first avoids the warning that Initialize logs on a second call, and leaves
            // the earlier settings in place.
            if (!PrefabManager.IsInitialized)
            {
                var settings = GetSettings();
                // With no settings at all, the manager stays uninitialised, and its Create calls
                // log an error and return null.
                if (settings != null)
                {
                    PrefabManager.Initialize(settings);
                }
            }

            Utils.DestroyComponent(this, true);
        }

        private PrefabManagerSettings GetSettings()
        {
            if (m_autoFindSettings)
            {
                if (!Settings.Edition.IsInit()) return m_settings;
                var path = Settings.Edition.GetString(m_settingsFileName);
                if (string.IsNullOrEmpty(path)) return m_settings;
                var asset = Resources.Load(path);
                if (asset == null) return m_settings;

                if (asset is PrefabManagerSettings)
                    return asset as PrefabManagerSettings;
            }
            return m_settings;
        }
    }
}
