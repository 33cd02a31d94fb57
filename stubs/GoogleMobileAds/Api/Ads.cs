// Stand-in for the Google Mobile Ads plugin: an ad with a configured (non-empty) unit id loads on the next frame while online.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize IABBanner = new AdSize();
        public static readonly AdSize Leaderboard = new AdSize();
        public static readonly AdSize MediumRectangle = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    /// <summary>Loading shared by banners and interstitials.</summary>
    public abstract class Ad
    {
        /// <summary>The unit ids of the banners on screen, and of every interstitial shown, in order (stand-in only, for the host and tests).</summary>
        public static readonly List<string> ShownBanners = new List<string>();
        public static readonly List<string> ShownInterstitials = new List<string>();

        static Ad()
        {
            Host.Resetting += () =>
            {
                ShownBanners.Clear();
                ShownInterstitials.Clear();
            };
        }

        protected readonly string m_adUnitId;

        protected Ad(string adUnitId)
        {
            m_adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected bool Loaded { get; set; }

        public void LoadAd(AdRequest request)
        {
            Host.NextFrame(() =>
            {
                string error = string.IsNullOrEmpty(m_adUnitId) ? "Invalid ad unit id" : Host.IsOnline ? null : "Network error";
                Loaded = error == null;
                if (error == null && OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
                if (error != null && OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = error });
            });
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
        {
        }

        public void Show()
        {
            if (Loaded && !ShownBanners.Contains(m_adUnitId)) ShownBanners.Add(m_adUnitId);
        }

        public void Hide() { ShownBanners.Remove(m_adUnitId); }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }

        public bool IsLoaded() { return Loaded; }

        /// <summary>Shows the loaded ad; it is spent and must be loaded again.</summary>
        public void Show()
        {
            if (!Loaded) return;
            Loaded = false;
            ShownInterstitials.Add(m_adUnitId);
        }
    }
}
