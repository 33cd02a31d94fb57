/*
 * Wraps Google Mobile Ads banners and interstitials behind string aliases defined in an
 * AdMobSettings object. Public calls on the shared instance do not act at once. Each one wraps its
 * work in an iterator and passes it to m_coroutineQueue, so the routine body runs only when that
 * iterator is stepped. The routines check initialization and the alias, build one BannerWrapper or
 * InterstitialWrapper per alias from the matching settings entry on first use, and delegate to it.
 * Results come back through the BannerShowResult, InterstitialLoadResult and
 * InterstitialShowResult events, which the nested wrappers raise on Instance rather than on an
 * owner reference.
 */
using GoogleMobileAds.Api;
using Cyvatix.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.AdMobWrapper
{
    public class AdMobWrapper
    {
        /// <summary>
        /// Size choices set in the settings; ConvertBannerSize maps each one to the matching
        /// AdSize.
        /// </summary>
        public enum BannerSize
        {
            BANNER          ,
            IAB_BANNER      ,
            LEADERBOARD     ,
            MEDIUM_RECTANGLE,
            SMART_BANNER    ,
        }

        /// <summary>
        /// Screen edge for a banner; ConvertBannerPosition maps each one to an AdPosition.
        /// </summary>
        public enum BannerLayout
        {
            TOP   ,
            BOTTOM,
        }

        /// <summary>
        /// Owns one BannerView for one alias and tracks whether it is showing, so Show and Hide can
        /// be called repeatedly without reloading a banner that is already visible.
        /// </summary>
        private class BannerWrapper
        {
            /// <summary>
            /// Set only after a successful load has displayed the banner, and cleared by Hide or a
            /// failed load; while a load is still in progress it stays false.
            /// </summary>
            private bool              m_isShowed;
            private AdMobSettings.Banner     m_settings;
            private GoogleMobileAds.Api.BannerView   m_banner;

            public BannerWrapper(AdMobSettings.Banner bannerSettings)
            {
                m_settings = bannerSettings;
                var bannerSize = ConvertBannerSize(m_settings.Size);
                var bannerPosition = ConvertBannerPosition(m_settings.Layout);

                // The view is built once from the alias's unit ID, size and position; no ad is
                // requested until Show.
                m_banner = new BannerView(m_settings.AdUnitID, bannerSize, bannerPosition);
            }

            public void Show()
            {
                // Already visible: report success at once without a new request, so a caller
                // waiting on BannerShowResult still gets an event.
                if(m_isShowed == true)
                {
                    Instance.BannerShowResult.SafeInvoke(Instance, new ActionResultEventArgs(true, m_settings.Alias, string.Empty));
                    return;
                }

                // Handlers are attached once per load and detached in both handlers, so repeated
                // Show calls do not stack duplicate callbacks.
                m_banner.OnAdLoaded         -= OnAdLoaded;
                m_banner.OnAdFailedToLoad   -= OnAdFailedToLoad;
                m_banner.OnAdLoaded         += OnAdLoaded;
                m_banner.OnAdFailedToLoad   += OnAdFailedToLoad;

                var request = new AdRequest.Builder().Build();

                // The outcome arrives later through OnAdLoaded or OnAdFailedToLoad, which raise
                // BannerShowResult; Show itself raises nothing on this path.
                m_banner.LoadAd(request);
            }

            public void Hide()
            {
                // There is nothing to hide unless a load has finished and displayed the banner.
                if(m_isShowed == false)
                {
                    return;
                }

                m_banner.Hide();

                m_isShowed = false;
            }

            #region Handlers

            /// <summary>
            /// Both handlers unhook both events first, so one subscription delivers at most one
            /// BannerShowResult, and the next Show starts from a clean pair of handlers.
            /// </summary>
            private void OnAdLoaded(object sender, EventArgs args)
            {
                m_banner.OnAdLoaded       -= OnAdLoaded;
                m_banner.OnAdFailedToLoad -= OnAdFailedToLoad;

                m_banner.Show();

                m_isShowed = true;

                Instance.BannerShowResult.SafeInvoke(Instance, new ActionResultEventArgs(true, m_settings.Alias, string.Empty));
            }

            /// <summary>
            /// Passes the SDK's error message on as the result text and leaves the banner hidden; a
            /// later Show retries with a new request.
            /// </summary>
            private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
            {
                m_banner.OnAdLoaded       -= OnAdLoaded;
                m_banner.OnAdFailedToLoad -= OnAdFailedToLoad;

                m_isShowed = false;

                Instance.BannerShowResult.SafeInvoke(Instance, new ActionResultEventArgs(false, m_settings.Alias, args.Message));
            }
            #endregion

            #region Converters
            /// <summary>
            /// Maps m_settings.Size; a value outside the enum, such as a cast integer, falls back
            /// to SmartBanner.
            /// </summary>
            private GoogleMobileAds.Api.AdSize ConvertBannerSize(BannerSize size)
            {
                switch(m_settings.Size)
                {
                    case BannerSize.BANNER              : return AdSize.Banner;
                    case BannerSize.IAB_BANNER          : return AdSize.IABBanner;
                    case BannerSize.LEADERBOARD         : return AdSize.Leaderboard;
                    case BannerSize.MEDIUM_RECTANGLE    : return AdSize.MediumRectangle;
                    case BannerSize.SMART_BANNER        : return AdSize.SmartBanner;

                    default: return AdSize.SmartBanner;
                }
            }

            /// <summary>
            /// Maps m_settings.Layout; any unlisted value falls back to Bottom.
            /// </summary>
            private AdPosition ConvertBannerPosition(BannerLayout position)
            {
                switch(m_settings.Layout)
                {
                    case BannerLayout.BOTTOM: return AdPosition.Bottom;
                    case BannerLayout.TOP   : return AdPosition.Top;

                    default: return AdPosition.Bottom;
                }
            }
            #endregion
        }    

        /// <summary>
        /// Owns one InterstitialAd for one alias. Loading and showing are separate calls: Load
        /// answers through InterstitialLoadResult and Show through InterstitialShowResult, and Show
        /// refuses when the SDK reports nothing loaded.
        /// </summary>
        private class InterstitialWrapper
        {
            private AdMobSettings.Interstitial             m_settings;
            private GoogleMobileAds.Api.InterstitialAd     m_interstitial;

            public InterstitialWrapper(AdMobSettings.Interstitial interstitialSettings)
            {
                m_settings = interstitialSettings;
                m_interstitial = new GoogleMobileAds.Api.InterstitialAd(m_settings.AdUnitID);
            }

            public bool IsLoaded()
            {
                return m_interstitial.IsLoaded();
            }

            public void Load()
            {
                // An ad that is already loaded is not requested again, and the caller still gets a
                // success load result.
                if(IsLoaded() == true)
                {
                    Instance.InterstitialLoadResult.SafeInvoke(Instance, new ActionResultEventArgs(true, m_settings.Alias, string.Empty));
                    return;
                }

                // Uses the same detach-then-attach guard as the banner, so repeated Load calls
                // made before the answer arrives keep a single pair of handlers.
                m_interstitial.OnAdFailedToLoad -= OnAdFailedToLoad;
                m_interstitial.OnAdLoaded       -= OnAdLoaded;
                m_interstitial.OnAdFailedToLoad += OnAdFailedToLoad;
                m_interstitial.OnAdLoaded       += OnAdLoaded;

                var request = new GoogleMobileAds.Api.AdRequest.Builder().Build();

                m_interstitial.LoadAd(request);
            }

            public void Show()
            {
                // Without a loaded ad the show fails immediately with a warning; the caller must
                // Load first and wait for a successful InterstitialLoadResult.
                if(IsLoaded() == false)
                {
                    Debug.LogWarning(string.Format("Полноэкранная реклама с псевдонимом '{0}' не загружена.", m_settings.Alias));

                    Instance.InterstitialShowResult.SafeInvoke(Instance, new ActionResultEventArgs(false, m_settings.Alias, string.Empty));
                    return;
                }

                m_interstitial.Show();

                // Success is reported right after asking the SDK to show, not when the ad is
                // closed.
                Instance.InterstitialShowResult.SafeInvoke(Instance, new ActionResultEventArgs(true, m_settings.Alias, string.Empty));
            }

            #region Handlers
            /// <summary>
            /// Unhooks both handlers so the next Load starts from a clean subscription.
            /// </summary>
            private void OnAdLoaded(object sender, EventArgs e)
            {
                m_interstitial.OnAdFailedToLoad -= OnAdFailedToLoad;
                m_interstitial.OnAdLoaded       -= OnAdLoaded;

                Instance.InterstitialLoadResult.SafeInvoke(Instance, new ActionResultEventArgs(true, m_settings.Alias, string.Empty));
            }

            private void OnAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs e)
            {
                m_interstitial.OnAdFailedToLoad -= OnAdFailedToLoad;
                m_interstitial.OnAdLoaded       -= OnAdLoaded;

                Instance.InterstitialLoadResult.SafeInvoke(Instance, new ActionResultEventArgs(false, m_settings.Alias, e.Message));
            }
            #endregion
        }

        #region Variables
        /// <summary>
        /// Holds the queued routines behind every public action except IsInterstitialLoaded, which
        /// answers directly.
        /// </summary>
        private CoroutineQueue m_coroutineQueue = new CoroutineQueue();

        /// <summary>
        /// Wrappers keyed by alias, created on first use; nothing here removes them, so later edits
        /// to the settings lists do not change an alias that already has a wrapper.
        /// </summary>
        private Dictionary<string, BannerWrapper>           m_bannerWrappers        = new Dictionary<string, BannerWrapper>();
        private Dictionary<string, InterstitialWrapper>     m_interstitialWrappers  = new Dictionary<string, InterstitialWrapper>();
        #endregion

        #region Events
        public event EventHandler<ActionResultEventArgs>    BannerShowResult        = null;
        /// <summary>
        /// Routine-level failures raise this with ResultEventArgs that carry no alias, while
        /// InterstitialWrapper.Show raises it with ActionResultEventArgs that carry the alias, so
        /// handlers should not assume an alias is present.
        /// </summary>
        public event EventHandler<ResultEventArgs>          InterstitialShowResult  = null;
        public event EventHandler<ActionResultEventArgs>    InterstitialLoadResult  = null;
        #endregion

        #region Properties
        public static AdMobWrapper Instance
        {
            get
            {
                return Singleton<AdMobWrapper>.Instance;
            }
        }

        public AdMobSettings Settings
        {
            get;
            private set;
        }

        /// <summary>
        /// True once InitializeRoutine has stored non-null settings; nothing here clears Settings
        /// again.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return Settings != null;
            }
        }

        private Dictionary<string, BannerWrapper> BannerWrappers
        {
            get
            {
                return m_bannerWrappers;
            }
        }

        private Dictionary<string, InterstitialWrapper> InterstitialWrappers
        {
            get
            {
                return m_interstitialWrappers;
            }
        }
        #endregion
    
        #region Methods
        /// <summary>
        /// Queues initialization; onResult is called from InitializeRoutine when the queue steps
        /// it.
        /// </summary>
        public void Initialize(AdMobSettings settings, Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(InitializeRoutine(settings, onResult));
        }

        public void ShowBanner(string alias)
        {
            m_coroutineQueue.Enqueue(ShowBannerRoutine(alias));
        }

        public void HideBanner(string alias)
        {
            m_coroutineQueue.Enqueue(HideBannerRoutine(alias));
        }

        public void LoadInterstitial(string alias)
        {
            m_coroutineQueue.Enqueue(LoadInterstitialRoutine(alias));
        }

        public void ShowInterstitial(string alias)
        {
            m_coroutineQueue.Enqueue(ShowInterstitialRoutine(alias));
        }

        /// <summary>
        /// Answers outside the queue and returns false for an alias with no wrapper yet, so a check
        /// made before the queued LoadInterstitialRoutine has run sees false even for an alias
        /// whose ad would load.
        /// </summary>
        public bool IsInterstitialLoaded(string alias)
        {
            if(InterstitialWrappers.ContainsKey(alias) == false)
            {
                return false;
            }

            return InterstitialWrappers[alias].IsLoaded();
        }
        #endregion

        #region Coroutines
        /// <summary>
        /// A second call, even with different settings, reports true and keeps the first settings.
        /// Example: two callers queue settings A and then B; the first routine stores A, the second
        /// sees IsInitialized and reports true, so Settings stays A.
        /// </summary>
        private IEnumerator InitializeRoutine(AdMobSettings settings, Action<bool> onResult = null)
        {
            // Проверка на ранее выполненную инициализацию.
            if(IsInitialized == true)
            {
                onResult.SafeInvoke(true);
                yield break;
            }

            // Проверка настроек (должны быть не 'null').
            if(settings == null)
            {
                Debug.LogError("Параметр 'settings' равен 'null'.");
                onResult.SafeInvoke(false);
                yield break;
            }
            Settings = settings;

            onResult.SafeInvoke(true);
        }

        private IEnumerator ShowBannerRoutine(string alias)
        {
            if(IsInitialized == false)
            {
                Debug.LogError("Инициализация не была выполнена.");
                BannerShowResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
                yield break;
            }

            // Псевдоним не должен быть равен 'null'.
            if(alias == null)
            {
                Debug.LogError("Параметр 'alias' равен 'null'.");
                BannerShowResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
                yield break;
            }

            // The null check above is required here because Dictionary.ContainsKey throws
            // ArgumentNullException for a null key.
            if(BannerWrappers.ContainsKey(alias) == false)
            {
                // Settings are looked up only when no wrapper exists yet for this alias.
                var bannerSettings = Settings.Banners.Find((banner) => banner.Alias == alias);

                if(bannerSettings == null)
                {
                    Debug.LogWarning(string.Format("Настройки баннера с псевдонимом '{0}' не найдены.", alias));
                    BannerShowResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
                    yield break;
                }

                var bannerWrapper = new BannerWrapper(bannerSettings);
                BannerWrappers.Add(alias, bannerWrapper);
            }

            BannerWrappers[alias].Show();
        }

        private IEnumerator HideBannerRoutine(string alias)
        {
            if(IsInitialized == false)
            {
                Debug.LogError("Инициализация не была выполнена.");
                yield break;
            }

            // Псевдоним не должен быть равен 'null'.
            if(alias == null)
            {
                Debug.LogError("Параметр 'alias' равен 'null'.");
                yield break;
            }

            // An unknown alias is ignored silently, and hiding raises no result event on any path.
            if(BannerWrappers.ContainsKey(alias) == true)
            {
                BannerWrappers[alias].Hide();
            }
        }

        private IEnumerator LoadInterstitialRoutine(string alias)
        {
            if(IsInitialized == false)
            {
                Debug.LogError("Инициализация не была выполнена.");
                InterstitialLoadResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
                yield break;
            }

            // Псевдоним не должен быть равен 'null'.
            if(alias == null)
            {
                Debug.LogError("Параметр 'alias' равен 'null'.");
                InterstitialLoadResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
                yield break;
            }

            // Mirrors ShowBannerRoutine: the wrapper is created once per alias from
            // Settings.Interstitials.
            if(InterstitialWrappers.ContainsKey(alias) == false)
            {
                var interstitialSettings = Settings.Interstitials.Find((interstitial) => interstitial.Alias == alias);

                if(interstitialSettings == null)
                {
                    Debug.LogWarning(string.Format("Настройки полноэкранной рекламы с псевдонимом '{0}' не найдены.", alias));
                    InterstitialLoadResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
                    yield break;
                }

                var interstitialWrapper = new InterstitialWrapper(interstitialSettings);
                InterstitialWrappers.Add(alias, interstitialWrapper);
            }

            InterstitialWrappers[alias].Load();
        }

        private IEnumerator ShowInterstitialRoutine(string alias)
        {
            if(IsInitialized == false)
            {
                Debug.LogError("Инициализация не была выполнена.");
                InterstitialShowResult.SafeInvoke(this, new ResultEventArgs(false, string.Empty));
                yield break;
            }

            // Псевдоним не должен быть равен 'null'.
            if(alias == null)
            {
                Debug.LogError("Параметр 'alias' равен 'null'.");
                InterstitialShowResult.SafeInvoke(this, new ResultEventArgs(false, string.Empty));
                yield break;
            }

            // Unlike LoadInterstitialRoutine, this never creates a wrapper, so an alias that was
            // never passed to LoadInterstitial fails here.
            if(InterstitialWrappers.ContainsKey(alias) == false)
            {
                Debug.LogWarning(string.Format("Полноэкранная реклама с псевдонимом '{0}' не загружена.", alias));
                InterstitialShowResult.SafeInvoke(this, new ResultEventArgs(false, string.Empty));
                yield break;
            }

            InterstitialWrappers[alias].Show();
        }
        #endregion
    }  
}
