/*
 * Sets up the Flurry wrapper on Awake and then removes this component through
 * Utils.DestroyComponent. On a supported platform it chains two steps: Initialize, then Connect if
 * initialization succeeded and auto-connect is on, with the connect result ignored. Each step
 * reports true at once when the wrapper is already in that state.
 */
using System;

using UnityEngine;

using Cyvatix.Core;
using Cyvatix.Settings;

namespace Cyvatix.WebServices {
  public class FlurryWrapperInitialiser : MonoBehaviour {

    [SerializeField, Tooltip("Автоматическое подключение.")]
    bool m_autoConnect = true;

    [SerializeField, Tooltip("Автоматический поиск настроек (путь берется из Edition).")]
    bool m_autoFindSettings = true;

    [SerializeField, Tooltip("Имя файла настроек (для автоматического поиска).")]
    string m_settingsFileName = "FlurrySettings";

    [SerializeField, Tooltip("Настройки.")]
    FlurrySettings m_settings;

    #region MonoBehaviour events

    void Awake() {
      if (FlurryWrapper.IsSupported) {
        Initialize(onInitializeResult => {
          // Connect runs only inside the Initialize callback, so it never starts before
          // initialization has reported success.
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

    /// <summary>
    /// onResult is invoked without a null check, so callers must pass a callback; a null from
    /// GetSettings reports false without touching the wrapper.
    /// </summary>
    void Initialize(Action<bool> onResult) {
      if (FlurryWrapper.Instance.IsInitialized) {
        onResult(true);
      } else {
        var settings = GetSettings();

        if (settings == null) {
          onResult(false);
        } else {
          FlurryWrapper.Instance.Initialize(settings, onResult);
        }
      }
    }
    void Connect(Action<bool> onResult) {
      if (FlurryWrapper.Instance.IsConnected) {
        onResult(true);
      } else {
        FlurryWrapper.Instance.Connect(onResult);
      }
    }

    FlurrySettings GetSettings() {
      if (m_autoFindSettings) {
        if (Edition.IsInit()) {
          var path = Edition.GetString(m_settingsFileName);

          if (!string.IsNullOrEmpty(path)) {
            var settings = Resources.Load(path);

            if (settings != null) {
              if (settings as FlurrySettings) {
                return settings as FlurrySettings;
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
