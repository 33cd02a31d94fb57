/*
 * Wraps Unity's Social API for this game. LogIn authenticates the local user and raises one of two
 * events. The other methods open the platform's own leaderboard and achievement screens, report a
 * score to one leaderboard and complete fixed point achievements. It keeps no state of its own:
 * IsLoggedIn and UserName are read live from Social.localUser.
 */
using System;
using Cyvatix.Core;
using UnityEngine;

namespace Game.Assistants
{
    /// <summary>
    /// The game service (Play Games / Game Center) through Unity's Social API: sign-in, the points
    /// leaderboard and the point achievements. Kept across scene loads.
    /// </summary>
    public sealed class GameServiceAssistant : SingletonGlobal<GameServiceAssistant>
    {
        /// <summary>
        /// Leaderboard id passed to Social.ReportScore.
        /// </summary>
        private const string LEADERBOARD_ID = "points";
        /// <summary>
        /// Achievement ids are built from this: Unlock(10000) reports "points_10000".
        /// </summary>
        private const string ACHIEVEMENT_ID_FORMAT = "points_{0}";

        /// <summary>
        /// Exactly one of the two is raised for each LogIn, once the service answers.
        /// </summary>
        public event Action OnLogInCompleteEvent;
        public event Action OnLogInFailureEvent;

        public bool IsLoggedIn { get { return Social.localUser.authenticated; } }

        public string UserName { get { return Social.localUser.userName; } }

        public void LogIn()
        {
            Social.localUser.Authenticate(success =>
            {
                // The event's current delegate is taken at answer time; with no subscribers it is
                // null, and SafeInvoke does nothing.
                Action handler = success ? OnLogInCompleteEvent : OnLogInFailureEvent;
                handler.SafeInvoke();
            });
        }

        public void ShowLeaderboard()
        {
            Social.ShowLeaderboardUI();
        }

        public void ShowAchievements()
        {
            Social.ShowAchievementsUI();
        }

        public void ReportScore(int points)
        {
            // The callback is null, so the outcome of the report is not observed.
            Social.ReportScore(points, LEADERBOARD_ID, null);
        }

        public void Unlock10000PointsAchievement() { Unlock(10000); }

        public void Unlock50000PointsAchievement() { Unlock(50000); }

        public void Unlock100000PointsAchievement() { Unlock(100000); }

        public void Unlock200000PointsAchievement() { Unlock(200000); }

        public void Unlock500000PointsAchievement() { Unlock(500000); }

        public void Unlock1000000PointsAchievement() { Unlock(1000000); }

        public void Unlock2000000PointsAchievement() { Unlock(2000000); }

        public void Unlock5000000PointsAchievement() { Unlock(5000000); }

        public void Unlock10000000PointsAchievement() { Unlock(10000000); }

        /// <summary>
        /// 1000000000 still fits in an int, so Unlock's parameter type holds every value used here.
        /// </summary>
        public void Unlock1000000000PointsAchievement() { Unlock(1000000000); }

        private void Unlock(int points)
        {
            // Progress 100.0 is full completion on the Social API's percent scale; no partial
            // progress is ever reported.
            Social.ReportProgress(string.Format(ACHIEVEMENT_ID_FORMAT, points), 100.0, null);
        }
    }
}
