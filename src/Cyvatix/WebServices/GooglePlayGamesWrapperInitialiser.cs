/*
 * Brings up the Google Play Games wrapper on Awake as a chain of three steps: initialize, connect
 * and sign in. Each later step starts only from the previous step's callback, after that step
 * reported true and when its auto flag is set. Each step reports true at once when the wrapper
 * already has that state; otherwise it calls the wrapper. The component then removes itself
 * through Utils.DestroyComponent, whether or not the chain ran.
 */
using System;

using UnityEngine;

using Cyvatix.Core;
using Cyvatix.Settings;

namespace Cyvatix.WebServices {
  public class GooglePlayGamesWrapperInitialiser : MonoBehaviour {

    [SerializeField, Tooltip("Автоматическое подключение.")]
    bool m_autoConnect = true;

    [SerializeField, Tooltip("Автоматический вход.")]
    bool m_autoSignIn = true;

    [SerializeField, Tooltip("Автоматический поиск настроек (путь берется из Edition).")]
    bool m_autoFindSettings = true;

    [SerializeField, Tooltip("Имя файла настроек (для автоматического поиска).")]
    string m_settingsFileName = "GooglePlayGamesSettings";

    [SerializeField, Tooltip("Настройки.")]
    GooglePlayGamesSettings m_settings;

    #region MonoBehaviour events

    void Awake() {
      if (GooglePlayGamesWrapper.IsSupported) {
        Initialize(onInitializeResult => {
          if (onInitializeResult && m_autoConnect) {
            Connect(onConnectResult => {
              // Sign-in needs both a successful connect and m_autoSignIn; a failed connect stops
              // the chain here.
              if (onConnectResult && m_autoSignIn) {
                SignIn(onSignInResult => {
                  // Do nothing
                });
              }
            });
          }
        });
      }

      Utils.DestroyComponent(this, true);
    }

    #endregion
    
    #region Private methods

    void Initialize(Action<bool> onResult) {
      if (GooglePlayGamesWrapper.Instance.IsInitialized) {
        onResult(true);
      } else {
        var settings = GetSettings();

        if (settings == null) {
          onResult(false);
        } else {
          GooglePlayGamesWrapper.Instance.Initialize(settings, onResult);
        }
      }
    }
    void Connect(Action<bool> onResult) {
      if (GooglePlayGamesWrapper.Instance.IsConnected) {
        onResult(true);
      } else {
        GooglePlayGamesWrapper.Instance.Connect(onResult);
      }
    }
    /// <summary>
    /// Passes null for both credentials, so any identity comes from the wrapper rather than from
    /// this component.
    /// </summary>
    void SignIn(Action<bool> onResult) {
      if (GooglePlayGamesWrapper.Instance.IsAuthenticated) {
        onResult(true);
      } else {
        GooglePlayGamesWrapper.Instance.SignIn(null, null, onResult);
      }
    }

    /// <summary>
    /// Returns the asset loaded from Edition's path for m_settingsFileName when lookup is on and
    /// every step succeeds; otherwise it returns m_settings.
    /// </summary>
    GooglePlayGamesSettings GetSettings() {
      if (m_autoFindSettings) {
        if (Edition.IsInit()) {
          var path = Edition.GetString(m_settingsFileName);

          if (!string.IsNullOrEmpty(path)) {
            var settings = Resources.Load(path);

            if (settings != null) {
              if (settings as GooglePlayGamesSettings) {
                return settings as GooglePlayGamesSettings;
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
