/*
 * Scene component that, on Awake, starts iAdWrapper with the settings picked by GetSettings and
 * then destroys itself. Because iAdWrapper.IsSupported always returns false, only the destroy step
 * actually runs. GetSettings tries an iAdSettings asset from Resources at the path
 * Settings.Edition returns for m_settingsFileName, and otherwise uses the inspector field
 * m_settings.
 */
namespace Cyvatix.WebServices
{
    using UnityEngine;

    /// <summary>
    /// Инициализатор обертки iAd.
    /// </summary>
    public class iAdWrapperInitialiser : MonoBehaviour
    {
        /// <summary>
        /// When false, GetSettings skips the Edition lookup and returns m_settings directly.
        /// </summary>
        [SerializeField,Tooltip("Автоматический поиск настроек (путь берется из Edition).")]
        private bool m_autoFindSettings = true;

        /// <summary>
        /// Key passed to Settings.Edition.GetString; the string it returns is used as a Resources
        /// path.
        /// </summary>
        [SerializeField,Tooltip("Имя файла настроек (для автоматического поиска).")]
        private string m_settingsFileName = "iAdSettings";

        [SerializeField,Tooltip("Настройки.")]
        private iAdSettings m_settings;

        private void Awake()
        {
            if(iAdWrapper.IsSupported)
            {
                this.Initialize((bool onInitializeResult)=>
                {
                });
            }

            Core.Utils.DestroyComponent(this, true);
        }

        /// <summary>
        /// onResult is called at once with true or false on the two local exits; otherwise it is
        /// passed to iAdWrapper.Initialize, whose body never calls it.
        /// </summary>
        private void Initialize(System.Action<bool> onResult)
        {
            if(iAdWrapper.Instance.IsInitialized)
            {
                onResult(true);
            }
            else
            {
                iAdSettings l_settings = this.GetSettings();

                if(l_settings == null)
                {
                    onResult(false);
                }
                else
                {
                    iAdWrapper.Instance.Initialize(l_settings,onResult);
                }
            }

        }

        private iAdSettings GetSettings()
        {
            if(this.m_autoFindSettings)
            {
                if(Settings.Edition.IsInit())
                {
                    string l_path = Settings.Edition.GetString(this.m_settingsFileName);
                    
                    if(!string.IsNullOrEmpty(l_path))
                    {
                        Object l_obj = Resources.Load(l_path);

                        // An object of another type falls through to the final return, so every
                        // path except a matching asset ends with m_settings, which may be null.
                        if(l_obj != null)
                        {
                            if(l_obj is iAdSettings)
                            {
                                return (l_obj as iAdSettings);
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
