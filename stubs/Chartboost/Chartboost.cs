// Stand-in for the Chartboost plugin (ChartboostSDK): with an app id and signature it initialises on the next frame;
// a location caches on the next frame while online, shows, and a rewarded video completes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBImpressionError { Internal, InternetUnavailable, NoAdFound, SessionNotStarted }

    public sealed class CBLocation
    {
        private static readonly Dictionary<string, CBLocation> s_locations = new Dictionary<string, CBLocation>();
        private readonly string m_name;

        private CBLocation(string name)
        {
            m_name = name;
        }

        public static readonly CBLocation Default = locationFromName("Default");

        /// <summary>One instance per name, so locations compare by reference.</summary>
        public static CBLocation locationFromName(string name)
        {
            CBLocation location;
            if (!s_locations.TryGetValue(name, out location)) s_locations[name] = location = new CBLocation(name);
            return location;
        }

        public override string ToString() { return m_name; }
    }

    public static class Chartboost
    {
        private static bool s_initialized;
        private static readonly HashSet<CBLocation> s_interstitials = new HashSet<CBLocation>();
        private static readonly HashSet<CBLocation> s_videos = new HashSet<CBLocation>();

        /// <summary>Locations shown, in order (stand-in only, for the host and tests).</summary>
        public static readonly List<string> Shown = new List<string>();

        public static event Action<bool> didInitialize;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDisplayRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        /// <summary>
        /// In this stub the reward is always 1; the real SDK passes the reward configured for the
        /// location.
        /// </summary>
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        static Chartboost()
        {
            Host.Resetting += () =>
            {
                s_initialized = false;
                s_interstitials.Clear();
                s_videos.Clear();
                Shown.Clear();
                didInitialize = null;
                didCacheInterstitial = null;
                didFailToLoadInterstitial = null;
                didDisplayInterstitial = null;
                didDismissInterstitial = null;
                didCacheRewardedVideo = null;
                didFailToLoadRewardedVideo = null;
                didDisplayRewardedVideo = null;
                didDismissRewardedVideo = null;
                didCompleteRewardedVideo = null;
            };
        }

        public static void CreateWithAppId(string appId, string appSignature)
        {
            Host.NextFrame(() =>
            {
                s_initialized = !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appSignature) && Host.IsOnline;
                if (didInitialize != null) didInitialize(s_initialized);
            });
        }

        public static bool hasInterstitial(CBLocation location) { return s_interstitials.Contains(location); }

        public static bool hasRewardedVideo(CBLocation location) { return s_videos.Contains(location); }

        private static void Cache(CBLocation location, HashSet<CBLocation> cached, Action<CBLocation> done, Action<CBLocation, CBImpressionError> failed)
        {
            Host.NextFrame(() =>
            {
                if (!s_initialized || !Host.IsOnline)
                {
                    if (failed != null) failed(location, s_initialized ? CBImpressionError.InternetUnavailable : CBImpressionError.SessionNotStarted);
                    return;
                }
                cached.Add(location);
                if (done != null) done(location);
            });
        }

        public static void cacheInterstitial(CBLocation location) { Cache(location, s_interstitials, didCacheInterstitial, didFailToLoadInterstitial); }

        public static void cacheRewardedVideo(CBLocation location) { Cache(location, s_videos, didCacheRewardedVideo, didFailToLoadRewardedVideo); }

        public static void showInterstitial(CBLocation location)
        {
            if (!s_interstitials.Remove(location)) return;
            Shown.Add(location.ToString());
            // In this stub display and dismiss fire together on the next frame, with no user
            // interaction; the real SDK raises dismiss only when the user closes the ad.
            Host.NextFrame(() =>
            {
                if (didDisplayInterstitial != null) didDisplayInterstitial(location);
                if (didDismissInterstitial != null) didDismissInterstitial(location);
            });
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!s_videos.Remove(location)) return;
            Shown.Add(location.ToString());
            // Display, completion and dismissal all fire on one frame here, so a video always
            // completes; in the real SDK the user can close it early and miss the reward.
            Host.NextFrame(() =>
            {
                if (didDisplayRewardedVideo != null) didDisplayRewardedVideo(location);
                if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 1);
                if (didDismissRewardedVideo != null) didDismissRewardedVideo(location);
            });
        }
    }
}
