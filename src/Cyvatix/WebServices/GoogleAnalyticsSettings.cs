/*
 * Stores the values the Google Analytics wrapper is configured with: tracking code, app name,
 * bundle identifier and bundle version. Each is an empty string until it is set in the inspector,
 * and code can only read them.
 */
using UnityEngine;

namespace Cyvatix.WebServices {
  public class GoogleAnalyticsSettings : ScriptableObject {

    [SerializeField, Tooltip("Код отслеживания.")]
    string m_trackingCode = string.Empty;

    [SerializeField, Tooltip("Имя приложения.")]
    string m_appName = string.Empty;

    [SerializeField, Tooltip("Идентификатор приложения.")]
    string m_bundleIdentifier = string.Empty;

    [SerializeField, Tooltip("Версия бандла.")]
    string m_bundleVersion = string.Empty;

    #region Properties

    public string TrackingCode {
      get { return m_trackingCode; }
    }

    public string AppName {
      get { return m_appName; }
    }

    public string BundleIdentifier {
      get { return m_bundleIdentifier; }
    }

    public string BundleVersion {
      get { return m_bundleVersion; }
    }

    #endregion
  }
}
