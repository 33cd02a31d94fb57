/*
 * Picks a service wrapper for a WrapperType and returns it typed as one of the service interfaces,
 * and also carries static events for interstitial open and close and for earned rewards. Every
 * accessor funnels into GetWrapper, which maps the enum to a wrapper instance. It falls back to
 * DummyWrapper.Instance when the type has no wrapper here or the chosen one does not implement the
 * requested interface. The events start with a no-op handler, so the Invoke methods raise them
 * directly.
 */
using System;
using UnityEngine;
using Cyvatix.Core;

namespace Cyvatix.WebServices
{
    #region Public Static Class
    public static class WebServiceUtils
    {
        #region Wrapper Collection
        /// <summary>
        /// Each accessor below only names the interface to request; the selection and the fallback
        /// live in GetWrapper.
        /// </summary>
        public static IAchievements Achievements(WrapperType wrapperType)
        {
            return GetWrapper<IAchievements>(wrapperType);
        }

        public static IAnalytics Analytics(WrapperType wrapperType)
        {
            return GetWrapper<IAnalytics>(wrapperType);
        }

        public static IAuthenticate Authenticate(WrapperType wrapperType)
        {
            return GetWrapper<IAuthenticate>(wrapperType);
        }

        public static IBanners Banners(WrapperType wrapperType)
        {
            return GetWrapper<IBanners>(wrapperType);
        }

        public static IConnection Connection(WrapperType wrapperType)
        {
            return GetWrapper<IConnection>(wrapperType);
        }

        public static IDatabase Database(WrapperType wrapperType)
        {
            return GetWrapper<IDatabase>(wrapperType);
        }

        /// <summary>
        /// Named Wrapper, but returns the IInitialization view of the chosen wrapper.
        /// </summary>
        public static IInitialization Wrapper(WrapperType wrapperType)
        {
            return GetWrapper<IInitialization>(wrapperType);
        }

        public static IInterstitials Interstitials(WrapperType wrapperType)
        {
            return GetWrapper<IInterstitials>(wrapperType);
        }

        public static ILeaderboards Leaderboards(WrapperType wrapperType)
        {
            return GetWrapper<ILeaderboards>(wrapperType);
        }

        public static IOfferwall Offerwall(WrapperType wrapperType)
        {
            return GetWrapper<IOfferwall>(wrapperType);
        }

        public static IPurchase Purchase(WrapperType wrapperType)
        {
            return GetWrapper<IPurchase>(wrapperType);
        }

        #region Private Methods
        /// <summary>
        /// Starts from the dummy, so PLAY_FAB and any value without a case keep it. After the
        /// switch, the `is T` check tests the chosen wrapper; if it does not implement T, the dummy
        /// is tried instead, and `as` yields null when the dummy does not implement T either.
        /// Example: FLURRY with T as IBanners returns FlurryWrapper.Instance only if that class
        /// implements IBanners, and otherwise the dummy.
        /// </summary>
        static T GetWrapper<T>(WrapperType wrapperType) where T : class
        {
            object l_wrapper = DummyWrapper.Instance;

            switch (wrapperType)
            {
                case WrapperType.AD_COLONY:
                    l_wrapper = AdColonyWrapper.Instance;
                    break;
                case WrapperType.FLURRY:
                    l_wrapper = FlurryWrapper.Instance;
                    break;
                case WrapperType.APPLE_APP_STORE:
                    l_wrapper = AppleAppStoreWrapper.Instance;
                    break;
                case WrapperType.APPLE_GAME_CENTER:
                    l_wrapper = AppleGameCenterWrapper.Instance;
                    break;
                case WrapperType.GOOGLE_PLAY_GAMES:
                    l_wrapper = GooglePlayGamesWrapper.Instance;
                    break;
                case WrapperType.IAD:
                    l_wrapper = iAdWrapper.Instance;
                    break;
                case WrapperType.OPEN_IAB:
                    l_wrapper = OpenIABWrapper.Instance;
                    break;
                case WrapperType.PARSE:
                    l_wrapper = ParseWrapper.Instance;
                    break;
                case WrapperType.UNITY_ANALYTICS:
                    l_wrapper = UnityAnalyticsWrapper.Instance;
                    break;
                case WrapperType.PLAY_FAB:
                    break;
                default:
                    break;
            }

            if (l_wrapper is T)
            {
                return l_wrapper as T;
            }
            return DummyWrapper.Instance as T;
        }
        #endregion
        #endregion


        #region Actions
        /// <summary>
        /// Each event is initialised with an empty lambda, so it is never null and the Invoke
        /// methods need no null check even when nobody has subscribed.
        /// </summary>
        public static event Action<WrapperType, string> OnInterstitialOpenEvent = (wrapperType, alias) =>
        { };

        public static event Action<WrapperType, string> OnInterstitialCloseEvent = (wrapperType, alias) =>
        { };

        public static event Action<uint> OnRewardEarned = (points) =>
        { };
        #endregion


        #region Public Methods
        public static void InvokeInterstitialOpenEvent(WrapperType wrapperType, string alias)
        {
            OnInterstitialOpenEvent(wrapperType, alias);
        }

        public static void InvokeInterstitialCloseEvent(WrapperType wrapperType, string alias)
        {
            OnInterstitialCloseEvent(wrapperType, alias);
        }

        /// <summary>
        /// Raises OnRewardEarned with the point count passed through unchanged.
        /// </summary>
        public static void RewardEarned(uint points)
        {
            OnRewardEarned(points);
        }
        #endregion
    }
    #endregion
}
