/*
 * Scene component that, on Awake, initializes AppleAppStoreWrapper when the wrapper reports
 * support, then hands itself to Utils.DestroyComponent. GetSettings supplies the settings: it
 * prefers a resource named through Settings.Edition and falls back to the serialized m_settings
 * whenever a step fails.
 */
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.WebServices
{
	public class AppleAppStoreWrapperInitialiser : MonoBehaviour
	{
		#region Variables
		[SerializeField]
        [TooltipAttribute("Настройки.")]
        private AppleAppStoreSettings m_settings;

        [SerializeField]
        [TooltipAttribute("Автоматический поиск настроек (путь берется из Edition).")]
        private bool m_autoFindSettings = true;

        [SerializeField]
        [TooltipAttribute("Имя файла настроек (для автоматического поиска).")]
        private string m_settingsFileName = "AppleAppStoreSettings";
        #endregion

        #region Methods
        private void Awake()
        {
            if(AppleAppStoreWrapper.IsSupported == true)
            {
                // The callback ignores the result; a delegate is still needed because Initialize
                // calls onResult without a null check.
                Initialize((bool onInitializeResult) =>
                           {
                           });
            }

            Utils.DestroyComponent(this, autoDestroy: true);
        }

        private void Initialize(System.Action<bool> onResult)
        {
            // Данный метод может быть вызван только однажды.
            if(AppleAppStoreWrapper.Instance.IsInitialized == true)
            {
                onResult(true);
                return;
            }

            var settings = GetSettings();
            if(settings == null)
            {
                onResult(false);
                return;
            }

            // onResult is passed straight through, so when it fires is up to the wrapper.
            AppleAppStoreWrapper.Instance.Initialize(settings, onResult);
        }

        private AppleAppStoreSettings GetSettings()
        {
            // Автоматический поиск настроек.
            if(m_autoFindSettings == true)
            {
                if(Settings.Edition.IsInit() == false)
                {
                    return m_settings;
                }

                // m_settingsFileName is the key passed to Settings.Edition.GetString, and the
                // string it returns, not the field itself, is the path handed to Resources.Load.
                var settingsResourceFile = Settings.Edition.GetString(m_settingsFileName);

                if(string.IsNullOrEmpty(settingsResourceFile) == true)
                {
                    return m_settings;
                }

                var resource = Resources.Load(settingsResourceFile);
                if(resource == null)
                {
                    return m_settings;
                }

                // A loaded asset of another type also falls through to m_settings rather than
                // failing. Example: if the Edition entry names a texture, GetSettings returns
                // m_settings.
                if(resource is AppleAppStoreSettings)
                {
                    return resource as AppleAppStoreSettings;
                }
            }

            return m_settings;
        }
        #endregion
    } 
}
