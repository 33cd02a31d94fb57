/*
 * Shared Game Center service reached through Instance, implementing the achievements,
 * authentication, connection, initialization and leaderboards interfaces. Its status properties
 * report not initialized, not connected and not authenticated, with an empty user name.
 * IsSupported is false, so AppleGameCenterWrapperInitialiser never starts its initialize, connect
 * and sign-in chain. SignUp and LockAchievement are refused explicitly with a warning and a false
 * result.
 */
using System;
using Cyvatix.Core;

namespace Cyvatix.WebServices
{ 
    public class AppleGameCenterWrapper : IAchievements, IAuthenticate, IConnection, IInitialization, ILeaderboards
    {
        #region Properties
        public bool IsInitialized
        {
            get
            {
                return false;
            }
        }

        public bool IsConnected
        {
            get
            {
                return false;
            }
        }

        public bool IsAuthenticated
        {
            get
            {
                return false;
            }
        }

        public string UserName
        {
            get
            {
                return string.Empty;
            }
        }

        public static bool IsSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the shared object held by Singleton&lt;AppleGameCenterWrapper&gt;.
        /// </summary>
        public static AppleGameCenterWrapper Instance
        {
            get
            {
                return Singleton<AppleGameCenterWrapper>.Instance;
            }
        }

        /// <summary>
        /// Only this class can assign Settings.
        /// </summary>
        public AppleGameCenterSettings Settings
        {
            get;
            private set;
        }
        #endregion

        #region Methods
        public void Initialize(UnityEngine.ScriptableObject settings, Action<bool> onResult = null)
        {
        }

        public void Release(Action<bool> onResult = null)
        {
        }

        public void Connect(Action<bool> onResult = null)
        {
        }

        public void Disconnect(Action<bool> onResult = null)
        {
        }

        /// <summary>
        /// Account creation is refused: a warning is logged, and onResult, when given, receives
        /// false, so a caller waiting on it still gets an answer.
        /// </summary>
        public void SignUp(string userName, string password, Action<bool> onResult = null)
        {
            UnityEngine.Debug.LogWarningFormat("Метод не поддерживается.");
            
            if(onResult != null)
            {
                onResult(false);
            }
        }

        public void SignIn(string userName, string password, Action<bool> onResult = null)
        {
        }

        public void SignOut(Action<bool> onResult = null)
        {
        }

        /// <summary>
        /// Achievements cannot be locked again through this service; the call fails in the same way
        /// as SignUp.
        /// </summary>
        public void LockAchievement(string alias, Action<bool> onResult = null)
        {
            UnityEngine.Debug.LogWarningFormat("Метод не поддерживается.");
            
            if(onResult != null)
            {
                onResult(false);
            }
        }

        public void UnlockAchievement(string alias, Action<bool> onResult = null)
        {
        }

        public void UpdateAchievementProgress(string alias, float progress, Action<bool> onResult = null)
        {
        }

        public void ShowAchievements(Action<bool> onResult = null)
        {
        }

        public void ReportLeaderboardPoints(string alias, uint points, Action<bool> onResult = null)
        {
        }

        public void ShowLeaderboard(string alias, Action<bool> onResult = null)
        {
        }
        #endregion
    } 
}
