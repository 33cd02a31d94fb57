/*
 * Exposes Google Analytics through IAnalytics as a shared instance reached via Singleton.
 * IsSupported and the status properties all return false, so GoogleAnalyticsWrapperInitialiser
 * skips its setup.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Cyvatix.Core;

namespace Cyvatix.WebServices {
  public class GoogleAnalyticsWrapper : IAnalytics {

    #region Methods

    public bool IsInitialized {
      get { return false; }
    }

    public void Initialize(ScriptableObject settings, Action<bool> onResult = null) {
    }

    public void Release(Action<bool> onResult = null) {
    }

    #endregion

    #region IConnection implementation

    public bool IsConnected {
      get { return false; }
    }

    public void Connect(Action<bool> onResult = null) {
    }

    public void Disconnect(Action<bool> onResult = null) {
    }

    #endregion

    #region IAnalytics implementation

    public void LogEvent(string category, string action, Action<bool> onResult = null) {
    }

    /// <summary>
    /// Forwards to the two-argument overload with the same category, action and callback; the
    /// parameters dictionary is not passed on.
    /// </summary>
    public void LogEvent(string category, string action, Dictionary<string, string> parameters, Action<bool> onResult = null) {
      LogEvent(category, action, onResult);
    }

    #endregion

    #region Static members

    public static bool IsSupported {
      get { return false; }
    }

    public static GoogleAnalyticsWrapper Instance {
      get { return Singleton<GoogleAnalyticsWrapper>.Instance; }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Has a private setter, so only the wrapper itself can replace the settings.
    /// </summary>
    public GoogleAnalyticsSettings Settings { get; private set;  }

    #endregion
  }
}
