/*
 * Scene component that, on Awake, starts WindowsStoreWrapper with the settings chosen by
 * GetSettings and then removes itself. GetSettings prefers an asset whose Resources path
 * Settings.Edition returns for the key m_settingsFileName; in every other case it falls back to
 * the inspector-assigned m_settings. Initialization runs only when WindowsStoreWrapper.IsSupported
 * is true, and the callback passed in ignores the result.
 */
namespace Cyvatix.WebServices
{
    using UnityEngine;
    using Cyvatix.Core;

    /// <summary>
    /// Инициализатор оболочки WindowsStore.
    /// </summary>
    public class WindowsStoreWrapperInitialiser : MonoBehaviour
    {
        [SerializeField,Tooltip("Автоматический поиск настроек (путь берется из Edition).")]
        private bool m_autoFindSettings = true;

        [SerializeField,Tooltip("Имя файла настроек (для автоматического поиска).")]
        private string m_settingsFileName = "WindowsStoreSettings";

        [SerializeField,Tooltip("Настройки.")]
        private WindowsStoreSettings m_settings;

        private void Awake()
        {
            // DestroyComponent below runs whether or not this branch is taken.
            if(WindowsStoreWrapper.IsSupported)
            {
                this.Initialize((bool a)=>
                {
                });
            }

            Core.Utils.DestroyComponent(this, true);
        }

        /// <summary>
        /// Reports true without touching the wrapper when it is already initialized, and false
        /// without calling it when no settings were found; otherwise onResult is handed to the
        /// wrapper.
        /// </summary>
        private void Initialize(System.Action<bool> onResult)
        {
            if(WindowsStoreWrapper.Instance.IsInitialized)
            {
                onResult(true);
            }
            else
            {
                WindowsStoreSettings l_settings = this.GetSettings();

                if(l_settings == null)
                {
                    onResult(false);
                }
                else
                {
                    WindowsStoreWrapper.Instance.Initialize(l_settings,onResult);
                }
            }
        }

        private WindowsStoreSettings GetSettings()
        {
            if(this.m_autoFindSettings)
            {
                // Edition is read only when IsInit reports it ready; otherwise the inspector field
                // is used.
                if(Settings.Edition.IsInit())
                {
                    string l_path = Settings.Edition.GetString(this.m_settingsFileName);

                    if(!string.IsNullOrEmpty(l_path))
                    {
                        // If the asset at this path is not a WindowsStoreSettings, the return
                        // below is skipped and control falls through to m_settings at the end. The
                        // result is then the same as for a missing asset or an empty path, and
                        // m_settings may itself be null.
                        Object l_obj = Resources.Load(l_path);

                        if(l_obj != null)
                        {
                            if(l_obj is WindowsStoreSettings)
                            {
                                return (l_obj as WindowsStoreSettings);
                            }
                        }
                        else
                        {
                            return this.m_settings;
                        }
                    }
                    else
                    {
                        return this.m_settings;
                    }
                }
                else
                {
                    return this.m_settings;
                }
            }
            
            return this.m_settings;
        }
    }
}
