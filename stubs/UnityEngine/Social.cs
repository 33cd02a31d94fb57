// Stand-in for the Unity engine's sign-in service (Social, UnityEngine.SocialPlatforms): a local platform whose user
// authenticates (unless the host makes sign-in fail), and which records reported scores and achievement progress.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static Local s_local = new Local();

        static Social()
        {
            Host.Resetting += () => s_local = new Local();
        }

        /// <summary>
        /// Read-only in this stub, while Unity's Social.Active can also be assigned to switch
        /// platform.
        /// </summary>
        public static ISocialPlatform Active { get { return s_local; } }

        public static ILocalUser localUser { get { return s_local.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { s_local.ReportScore(score, board, callback); }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { s_local.ReportProgress(achievementID, progress, callback); }

        public static void ShowAchievementsUI() { s_local.ShowAchievementsUI(); }

        public static void ShowLeaderboardUI() { s_local.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>The local platform: answers on the next frame; what was reported and shown is recorded for the host and tests.</summary>
    public class Local : ISocialPlatform
    {
        /// <summary>Whether the next sign-in succeeds (host setting), and the name the user signs in with.</summary>
        public static bool SignInSucceeds = true;
        public static string SignInName = "Player";

        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public readonly List<string> ShownUI = new List<string>();

        private readonly LocalUser m_user = new LocalUser();

        static Local()
        {
            Host.Resetting += () =>
            {
                SignInSucceeds = true;
                SignInName = "Player";
            };
        }

        public ILocalUser localUser { get { return m_user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            var ok = m_user.authenticated;
            if (ok) Scores[board] = score;
            Host.NextFrame(() => { if (callback != null) callback(ok); });
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            var ok = m_user.authenticated;
            if (ok) Achievements[achievementID] = progress;
            Host.NextFrame(() => { if (callback != null) callback(ok); });
        }

        public void ShowAchievementsUI() { ShownUI.Add("achievements"); }

        public void ShowLeaderboardUI() { ShownUI.Add("leaderboard"); }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public string userName { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                Host.NextFrame(() =>
                {
                    authenticated = SignInSucceeds && Host.IsOnline;
                    userName = authenticated ? SignInName : string.Empty;
                    if (callback != null) callback(authenticated);
                });
            }
        }
    }
}
