/*
 * Initializes the Google Analytics wrapper on Awake and, when auto-connect is enabled, connects it
 * once initialization succeeds, ignoring the connect result. The component then removes itself
 * through Utils.DestroyComponent, whether or not setup ran. GetSettings picks the asset: one
 * loaded from the path that Edition stores under m_settingsFileName, or the inspector field when
 * that lookup is off or fails.
 */
using System;

using UnityEngine;

using Cyvatix.Core;
using Cyvatix.Settings;

namespace Cyvatix.WebServices {
  public class GoogleAnalyticsWrapperInitialiser : MonoBehaviour {

    [SerializeField, Tooltip("Автоматическое подключение.")]
    bool m_autoConnect = true;

    [SerializeField, Tooltip("Автоматический поиск настроек (путь берется из GlobalConst).")]
    bool m_autoFindSettings = true;

    [SerializeField, Tooltip("Имя файла настроек (для автоматического поиска).")]
    string m_settingsFileName = "GoogleAnalyticsSettings";

    [SerializeField, Tooltip("Настройки.")]
    GoogleAnalyticsSettings m_settings;

    #region MonoBehaviour events

    void Awake() {
      if (GoogleAnalyticsWrapper.IsSupported) {
        Initialize(onInitializeResult => {
          if (onInitializeResult && m_autoConnect) {
            Connect(onConnectResult => {
              // Do nothing
            });
          }
        });
      }

      Utils.DestroyComponent(this, true);
    }

    #endregion
    
    #region Private methods

    void Initialize(Action<bool> onResult) {
      if (GoogleAnalyticsWrapper.Instance.IsInitialized) {
        onResult(true);
      } else {
        var settings = GetSettings();

        if (settings == null) {
          onResult(false);
        } else {
          GoogleAnalyticsWrapper.Instance.Initialize(settings, onResult);
        }
      }
    }
    void Connect(Action<bool> onResult) {
      if (GoogleAnalyticsWrapper.Instance.IsConnected) {
        onResult(true);
      } else {
        GoogleAnalyticsWrapper.Instance.Connect(onResult);
      }
    }

    /// <summary>
    /// If Edition is not initialized, the key has no path, or the loaded asset is missing or of
    /// another type, m_settings is returned; it may itself be null, which makes Initialize report
    /// false.
    /// </summary>
    GoogleAnalyticsSettings GetSettings() {
      if (m_autoFindSettings) {
        if (Edition.IsInit()) {
          var path = Edition.GetString(m_settingsFileName);

          if (!string.IsNullOrEmpty(path)) {
            var settings = Resources.Load(path);

            if (settings != null) {
              if (settings as GoogleAnalyticsSettings) {
                return settings as GoogleAnalyticsSettings;
              }
            }
          }
        } else {
          return m_settings;
        }
      }

      return m_settings;
    }

    #endregion
  }
}
