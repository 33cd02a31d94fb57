/*
 * Exposes Flurry analytics through IAnalytics as a shared instance reached via Singleton.
 * IsSupported and the status properties all return false, so FlurryWrapperInitialiser skips
 * Initialize and Connect.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Cyvatix.Core;

namespace Cyvatix.WebServices {
  public class FlurryWrapper : IAnalytics {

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

    public void LogEvent(string category, string action, Dictionary<string, string> parameters, Action<bool> onResult = null) {
    }

    #endregion

    #region Static members

    public static bool IsSupported {
      get { return false; }
    }

    /// <summary>
    /// Delegates to Singleton&lt;FlurryWrapper&gt;.Instance; the initializer reaches the wrapper
    /// only through this property.
    /// </summary>
    public static FlurryWrapper Instance {
      get { return Singleton<FlurryWrapper>.Instance; }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Has a private setter, so only the wrapper can assign it while outside code reads it.
    /// </summary>
    public FlurrySettings Settings { get; private set; }

    #endregion
  }
}
