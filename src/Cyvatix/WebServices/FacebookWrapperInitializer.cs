/*
 * Initializes the Facebook wrapper from a settings asset when the scene starts, then destroys its
 * own game object. Start calls Initialize only on supported platforms and ignores the result.
 * Initialize reports success at once if the wrapper is already initialized and reports false if no
 * settings are found. Otherwise it passes the settings from GetSettings to the wrapper.
 */
using System;

using UnityEngine;

using Cyvatix.Core;
using Cyvatix.Settings;

namespace Cyvatix.WebServices {
  public sealed class FacebookWrapperInitializer : MonoBehaviour {

    [SerializeField, Tooltip("Имя файла настроек (для автоматического поиска).")]
    string m_settingsFileName = "FacebookSettings";

    #region Properties

    [SerializeField, Tooltip("Настройки.")]
    public FacebookSettings m_settings;

    [SerializeField, Tooltip("Автоматический поиск настроек (путь берется из Edition).")]
    public bool m_autoFindSettings = false;

    #endregion

    #region MonoBehaviour events

    public void Start() {
      if (FacebookWrapper.IsSupported) {
        Initialize(onInitializeResult => {
          // Do nothing
        });
      }

      // Runs on every Start, whether or not initialization ran.
      Destroy(gameObject);
    }

    #endregion

    #region Private methods

    void Initialize(Action<bool> onResult) {
      if (FacebookWrapper.Instance.IsInitialized) {
        onResult(true);
      } else {
        var settings = GetSettings();

        if (settings == null) {
          onResult(false);
        } else {
          FacebookWrapper.Instance.Initialize(settings, onResult);
        }
      }
    }

    /// <summary>
    /// Loads an asset only when lookup is enabled, Edition is initialized, the name maps to a
    /// non-empty path and the load yields a FacebookSettings; every other case returns m_settings.
    /// </summary>
    FacebookSettings GetSettings() {
      if (m_autoFindSettings) {
        if (Edition.IsInit()) {
          var path = Edition.GetString(m_settingsFileName);

          if (!string.IsNullOrEmpty(path)) {
            var settings = Resources.Load(path);

            if (settings != null) {
              if (settings as FacebookSettings) {
                return settings as FacebookSettings;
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
