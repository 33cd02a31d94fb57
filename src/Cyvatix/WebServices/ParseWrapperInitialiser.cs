/*
 * On Awake, initializes ParseWrapper with settings found through Edition or taken from the
 * inspector field. When that reports true and m_autoConnect is set, it then connects the wrapper.
 * Because ParseWrapper.Initialize only enqueues work, Utils.DestroyComponent runs before either
 * callback.
 */
using System;
using Cyvatix.Core;
using Cyvatix.Settings;
using UnityEngine;

namespace Cyvatix.WebServices
{
    public class ParseWrapperInitialiser : MonoBehaviour
    {
        /// <summary>
        /// Автоматическое подключение.
        /// </summary>
        [Tooltip("Автоматическое подключение.")]
        [SerializeField]
        private bool m_autoConnect = true;

        /// <summary>
        /// Настройки.
        /// </summary>
        [Tooltip("Настройки.")]
        [SerializeField]
        private ParseSettings m_settings;

        /// <summary>
        /// Автоматический поиск настроек (путь берется из Edition).
        /// </summary>
        [Tooltip("Автоматический поиск настроек (путь берется из Edition).")]
        [SerializeField]
        private bool m_autoFindSettings = true;

        /// <summary>
        /// Имя файла настроек (для автоматического поиска).
        /// </summary>
        [Tooltip("Имя файла настроек (для автоматического поиска).")]
        [SerializeField]
        private string m_settingsFileName = "ParseSettings";

        private void Awake()
        {
            // ParseWrapper.IsSupported always returns true, so this branch is always taken.
            if (ParseWrapper.IsSupported)
            {
                Initialize(onInitializeResult => {
                    if (onInitializeResult && m_autoConnect)
                        Connect(onConnectResult => {});
                });
            }

            Utils.DestroyComponent(this, true);
        }

        private void Initialize(Action<bool> onResult)
        {
            // The wrapper reports false on a repeat Initialize, so here an existing initialization
            // is reported as success instead, letting the connect step still run.
            if (ParseWrapper.Instance.IsInitialized)
            {
                onResult(true);
            }
            else
            {
                var settings = GetSettings();
                if (settings == null)
                {
                    onResult(false);
                }
                else
                {
                    ParseWrapper.Instance.Initialize(settings, onResult);
                }
            }
        }

        private void Connect(Action<bool> onResult)
        {
            // For the same reason, an existing connection is reported as success, because the
            // wrapper itself reports false when already connected.
            if (ParseWrapper.Instance.IsConnected)
                onResult(true);
            else
                ParseWrapper.Instance.Connect(onResult);
        }

        /// <summary>
        /// Falls back to m_settings when auto-find is off, when Edition is not initialized, when
        /// Edition returns a null or empty name, when nothing loads from Resources at that path, or
        /// when the asset is not ParseSettings. The m_settingsFileName value is the key given to
        /// Edition.GetString, not the Resources path itself.
        /// </summary>
        private ParseSettings GetSettings()
        {
            if (m_autoFindSettings)
            {
                if (!Edition.IsInit())
                    return m_settings;

                var fileName = Edition.GetString(m_settingsFileName);
                if (string.IsNullOrEmpty(fileName))
                    return m_settings;

                var asset = Resources.Load(fileName);
                if (asset == null)
                    return m_settings;

                if (asset is ParseSettings)
                    return asset as ParseSettings;
            }

            return m_settings;
        }
    }
}
