/*
 * Presents Google Play Games through the achievements, authentication and leaderboard interfaces,
 * reached as a shared instance via Singleton. SignUp and LockAchievement are declared unsupported:
 * they log a warning and report false. The status properties return false and UserName returns an
 * empty string. IsSupported also returns false, so GooglePlayGamesWrapperInitialiser skips its
 * setup chain.
 */
using System;

using UnityEngine;

using Cyvatix.Core;

namespace Cyvatix.WebServices {
  public class GooglePlayGamesWrapper : IAchievements, IAuthenticate, ILeaderboards {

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

    #region IAuthenticate implementation

    public bool IsAuthenticated {
      get { return false; }
    }

    public string UserName {
      get { return string.Empty; }
    }

    /// <summary>
    /// Always fails: it logs a warning, then calls onResult with false if a callback was given; the
    /// name and password are not read.
    /// </summary>
    public void SignUp(string userName, string password, Action<bool> onResult = null) {
      Debug.LogWarningFormat("Метод не поддерживается.");

      if (onResult != null) {
        onResult(false);
      }
    }

    public void SignIn(string userName, string password, Action<bool> onResult = null) {
    }

    public void SignOut(Action<bool> onResult = null) {
    }

    #endregion

    #region IAchievements implementation

    /// <summary>
    /// Behaves like SignUp: it logs a warning, then reports false through the optional callback,
    /// and the alias is not read.
    /// </summary>
    public void LockAchievement(string alias, Action<bool> onResult = null) {
      Debug.LogWarningFormat("Метод не поддерживается.");

      if (onResult != null) {
        onResult(false);
      }
    }

    public void UnlockAchievement(string alias, Action<bool> onResult = null) {
    }

    public void UpdateAchievementProgress(string alias, float progress, Action<bool> onResult = null) {
    }

    public void ShowAchievements(Action<bool> onResult = null) {
    }

    #endregion

    #region ILeaderboards implementation

    public void ReportLeaderboardPoints(string alias, uint points, Action<bool> onResult = null) {
    }

    public void ShowLeaderboard(string alias, Action<bool> onResult = null) {
    }

    #endregion

    #region Static members

    public static bool IsSupported {
      get { return false; }
    }

    /// <summary>
    /// Delegates to Singleton&lt;GooglePlayGamesWrapper&gt;.Instance, the path the initializer uses
    /// for every call.
    /// </summary>
    public static GooglePlayGamesWrapper Instance {
      get { return Singleton<GooglePlayGamesWrapper>.Instance; }
    }

    #endregion

    #region Properties

    public GooglePlayGamesSettings Settings { get; private set; }

    #endregion
  }
}
