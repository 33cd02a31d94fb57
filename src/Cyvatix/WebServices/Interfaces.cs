/*
 * Capabilities that a web service wrapper may implement, one interface each. Almost every call
 * reports its outcome through an optional callback instead of a return value. The first flag is
 * success, and some callbacks add a second value.
 */
using System;
using System.Collections.Generic;

namespace Cyvatix.WebServices
{
    /// <summary> Инициализация сервиса настройками. </summary>
    public interface IInitialization
    {
        bool IsInitialized { get; }

        /// <summary>
        /// settings is any ScriptableObject, and each service picks its own concrete type. Because
        /// onResult defaults to null, implementations must check it before calling, for example
        /// with SafeInvoke.
        /// </summary>
        void Initialize(UnityEngine.ScriptableObject settings, Action<bool> onResult = null);

        void Release(Action<bool> onResult = null);
    }

    /// <summary> Подключение к сервису. </summary>
    public interface IConnection
    {
        bool IsConnected { get; }

        void Connect(Action<bool> onResult = null);

        void Disconnect(Action<bool> onResult = null);
    }

    /// <summary> Покупки. </summary>
    public interface IPurchase
    {
        /// <summary>
        /// On success the set carries the strings the service returns for its products.
        /// </summary>
        void RequestProducts(Action<bool, HashSet<string>> onResult = null);

        void PurchaseProduct(string alias, Action<bool> onResult = null);

        void ConsumeProduct(string alias, Action<bool> onResult = null);

        /// <summary>
        /// Like RequestProducts, this answers with a set of strings for the restored items.
        /// </summary>
        void RestorePurchases(Action<bool, HashSet<string>> onResult = null);
    }

    /// <summary> Авторизация пользователя. </summary>
    public interface IAuthenticate
    {
        bool IsAuthenticated { get; }

        string UserName { get; }

        void SignUp(string userName, string password, Action<bool> onResult = null);

        void SignIn(string userName, string password, Action<bool> onResult = null);

        void SignOut(Action<bool> onResult = null);
    }

    /// <summary> Аналитика. </summary>
    public interface IAnalytics
    {
        void LogEvent(string category, string action, Action<bool> onResult = null);

        /// <summary>
        /// Same as the two-argument form, plus extra key/value parameters.
        /// </summary>
        void LogEvent(string category, string action, Dictionary<string, string> parameters, Action<bool> onResult = null);
    }

    /// <summary> Достижения. </summary>
    public interface IAchievements
    {
        void LockAchievement(string alias, Action<bool> onResult = null);

        void UnlockAchievement(string alias, Action<bool> onResult = null);

        /// <summary>
        /// progress is a float whose range is left to the implementing service.
        /// </summary>
        void UpdateAchievementProgress(string alias, float progress, Action<bool> onResult = null);

        void ShowAchievements(Action<bool> onResult = null);
    }

    /// <summary> Таблицы рекордов. </summary>
    public interface ILeaderboards
    {
        /// <summary>
        /// uint, so negative points cannot be passed.
        /// </summary>
        void ReportLeaderboardPoints(string alias, uint points, Action<bool> onResult = null);

        void ShowLeaderboard(string alias, Action<bool> onResult = null);
    }

    /// <summary> Полноэкранная реклама. </summary>
    public interface IInterstitials
    {
        /// <summary>
        /// A synchronous check, unlike most members here, which answer through callbacks.
        /// </summary>
        bool IsInterstitialLoaded(string alias);

        void LoadInterstitial(string alias, Action<bool> onResult = null);

        void ShowInterstitial(string alias, Action<bool> onResult = null);
    }

    /// <summary> Баннеры. </summary>
    public interface IBanners
    {
        /// <summary>
        /// Also synchronous: it answers at once without a callback.
        /// </summary>
        bool IsBannerShowed(string alias);

        void ShowBanner(string alias, Action<bool> onResult = null);

        void HideBanner(string alias, Action<bool> onResult = null);
    }

    /// <summary> База данных. </summary>
    public interface IDatabase
    {
        /// <summary>
        /// requestData is untyped; its shape is agreed between caller and implementation.
        /// </summary>
        void InsertRows(object requestData, Action<bool> onResult = null);

        void UpdateRows(object requestData, Action<bool> onResult = null);

        void DeleteRows(object requestData, Action<bool> onResult = null);

        /// <summary>
        /// The second callback value carries the selected rows in whatever form the service
        /// returns.
        /// </summary>
        void SelectRows(object requestData, Action<bool, object> onResult = null);
    }

    /// <summary> Стена предложений. </summary>
    public interface IOfferwall
    {
        void ShowOfferwall(Action<bool> onResult = null);
    }

    /// <summary> Социальная сеть. </summary>
    public interface ISocialNetwork
    {
    }
}
