/*
 * Sets up OpenIABWrapper on Awake on supported platforms: it picks settings, initializes the
 * wrapper unless that is already done, and connects when that reports true and m_autoConnect is
 * set. Settings come from a Resources asset whose path Edition supplies, falling back to the
 * inspector field m_settings. Awake passes the component to Utils.DestroyComponent at its end
 * without waiting for either callback.
 */
using System;
using Cyvatix.Core;
using Cyvatix.Settings;
using UnityEngine;

namespace Cyvatix.WebServices
{
    public class OpenIABWrapperInitialiser : MonoBehaviour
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
        private OpenIABSettings m_settings;

        /// <summary>
        /// Автоматический поиск настроек (путь берется из Edition).
        /// </summary>
        [SerializeField]
        [Tooltip("Автоматический поиск настроек (путь берется из Edition).")]
        private bool m_autoFindSettings = true;

        /// <summary>
        /// Имя файла настроек (для автоматического поиска).
        /// </summary>
        [Tooltip("Имя файла настроек (для автоматического поиска).")]
        [SerializeField]
        private string m_settingsFileName = "OpenIABSettings";

        private void Awake()
        {
            if (OpenIABWrapper.IsSupported)
            {
                // The connect step sits inside the initialize callback, so it runs only after
                // initialization reports true; the connect result is ignored.
                Initialize(onInitializeResult => {
                    if (onInitializeResult && m_autoConnect)
                        Connect(onConnectResult => {});
                });
            }

            Utils.DestroyComponent(this, true);
        }

        private void Initialize(Action<bool> onResult)
        {
            // An existing initialization counts as success here, so the connect step can still run
            // when the wrapper was set up elsewhere.
            if (OpenIABWrapper.Instance.IsInitialized)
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
                    OpenIABWrapper.Instance.Initialize(settings, onResult);
                }
            }
        }

        private void Connect(Action<bool> onResult)
        {
            // An existing connection is also reported as success rather than asking the wrapper to
            // connect again.
            if (OpenIABWrapper.Instance.IsConnected)
                onResult(true);
            else
                OpenIABWrapper.Instance.Connect(onResult);
        }

        /// <summary>
        /// Every failed lookup step falls back to m_settings, which may itself be null. The
        /// m_settingsFileName value is the key passed to Edition.GetString, and the string it
        /// returns is used as the Resources path. A loaded asset of another type also falls through
        /// to m_settings, and with m_autoFindSettings off the lookup is skipped.
        /// </summary>
        private OpenIABSettings GetSettings()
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

                if (asset is OpenIABSettings)
                    return asset as OpenIABSettings;
            }

            return m_settings;
        }
    }
}
