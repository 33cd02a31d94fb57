/*
 * Implements IInitialization, IBanners and IInterstitials for iAd with no behaviour. All action
 * methods are empty and never call onResult, the query methods always return false, and
 * IsInitialized and IsSupported are constant false. Settings has a private setter that nothing
 * here assigns, so it stays null.
 */
namespace Cyvatix.WebServices
{
    using Cyvatix.Core;
    using UnityEngine;
    using System;

    public class iAdWrapper : IInitialization, IBanners, IInterstitials
    {
        /// <summary>
        /// Where to display the banner.
        /// </summary>
        public enum BannerLayout
        {
            /// <summary>
            /// iAdSettings.Banner stores one of these values for each banner.
            /// </summary>
            TOP,
            BOTTOM,
        }

        /// <summary>
        /// Настройки.
        /// </summary>
        public iAdSettings Settings{get;private set;}

        /// <summary>
        /// Производилась ли инициализация.
        /// </summary>
        public bool IsInitialized{get{return false;}}

        /// <summary>
        /// Получить признак поддержки.
        /// </summary>
        public static bool IsSupported{get{return false;}}

        public static iAdWrapper Instance{get{return Singleton<iAdWrapper>.Instance;}}

        /// <summary>
        /// Инициализировать.
        /// </summary>
        public void Initialize(ScriptableObject settings,Action<bool> onResult = null)
        {
        }

        /// <summary>
        /// Освободить ресурсы.
        /// </summary>
        public void Release(Action<bool> onResult = null)
        {
        }

        /// <summary>
        /// Always false whatever the alias, null included; IsInterstitialLoaded behaves the same
        /// way.
        /// </summary>
        public bool IsBannerShowed(string alias)
        {
            return false;
        }

        public void ShowBanner(string alias,Action<bool> onResult = null)
        {
        }

        public void HideBanner(string alias,Action<bool> onResult = null)
        {
        }

        public bool IsInterstitialLoaded(string alias)
        {
            return false;
        }

        public void LoadInterstitial(string alias,Action<bool> onResult = null)
        {
        }

        public void ShowInterstitial(string alias,Action<bool> onResult = null)
        {
        }
    }
}
