// Stand-in for Unity Ads (UnityEngine.Advertisements): with a game id, placements are ready from the frame after
// Initialize while online; a shown video finishes on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool s_initialized;
        private static bool s_showing;

        /// <summary>Placements shown, in order, "" for the default one (stand-in only, for the host and tests).</summary>
        public static readonly List<string> Shown = new List<string>();

        static Advertisement()
        {
            Host.Resetting += () =>
            {
                s_initialized = false;
                s_showing = false;
                Shown.Clear();
            };
        }

        public static void Initialize(string gameId)
        {
            Host.NextFrame(() => s_initialized = !string.IsNullOrEmpty(gameId));
        }

        public static bool IsReady()
        {
            return IsReady(null);
        }

        public static bool IsReady(string placementId)
        {
            return s_initialized && !s_showing && Host.IsOnline;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            var ready = IsReady(placementId);
            if (ready)
            {
                s_showing = true;
                Shown.Add(placementId ?? string.Empty);
            }
            Host.NextFrame(() =>
            {
                s_showing = false;
                if (options != null && options.resultCallback != null) options.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
            });
        }
    }
}
