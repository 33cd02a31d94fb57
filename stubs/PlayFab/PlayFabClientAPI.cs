// Stand-in for the PlayFab client SDK: an in-memory title with accounts by custom id, publisher user data,
// statistics with a sorted leaderboard, display names, title data, news, catalog and store. Answers come on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId;
    }

    public enum PlayFabErrorCode
    {
        Unknown,
        InvalidParams,
        InvalidTitleId,
        AccountNotFound,
        AccountBanned,
        InvalidEmailOrPassword,
        NotAuthenticated
    }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
    }

    /// <summary>The in-memory title the stand-in serves (stand-in only: tests fill its data).</summary>
    public static class PlayFabTitle
    {
        public static readonly Dictionary<string, string> Data = new Dictionary<string, string>();
        public static readonly List<TitleNewsItem> News = new List<TitleNewsItem>();
        public static readonly List<CatalogItem> Catalog = new List<CatalogItem>();
        public static readonly Dictionary<string, List<StoreItem>> Stores = new Dictionary<string, List<StoreItem>>();

        internal class Account
        {
            public string PlayFabId;
            public string DisplayName;
            public readonly Dictionary<string, UserDataRecord> PublisherData = new Dictionary<string, UserDataRecord>();
            public readonly Dictionary<string, int> Statistics = new Dictionary<string, int>();
        }

        internal static readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();

        static PlayFabTitle()
        {
            Host.Resetting += () =>
            {
                Data.Clear();
                News.Clear();
                Catalog.Clear();
                Stores.Clear();
                Accounts.Clear();
                PlayFabClientAPI.s_current = null;
                PlayFabSettings.TitleId = null;
            };
        }
    }

    public static class PlayFabClientAPI
    {
        internal static PlayFabTitle.Account s_current;

        /// <summary>
        /// Every call is answered from memory on the next frame, and the customData argument that
        /// the public methods take is never passed on, whereas the real SDK hands it back on the
        /// result.
        /// </summary>
        private static void Answer<T>(Func<T> work, Action<T> resultCallback, Action<PlayFabError> errorCallback, bool needsLogin = true)
        {
            Host.NextFrame(() =>
            {
                PlayFabError error = null;
                if (!Host.IsOnline) error = new PlayFabError { Error = PlayFabErrorCode.Unknown, ErrorMessage = "Cannot resolve destination host" };
                else if (needsLogin && s_current == null) error = new PlayFabError { Error = PlayFabErrorCode.NotAuthenticated, ErrorMessage = "Must be logged in to call this method" };
                if (error != null)
                {
                    if (errorCallback != null) errorCallback(error);
                    return;
                }
                var result = work();
                if (resultCallback != null) resultCallback(result);
            });
        }

        public static bool IsClientLoggedIn()
        {
            return s_current != null;
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Host.NextFrame(() =>
            {
                PlayFabError error = null;
                var title = request.TitleId ?? PlayFabSettings.TitleId;
                if (string.IsNullOrEmpty(title)) error = new PlayFabError { Error = PlayFabErrorCode.InvalidTitleId, ErrorMessage = "Invalid title id" };
                else if (string.IsNullOrEmpty(request.CustomId)) error = new PlayFabError { Error = PlayFabErrorCode.InvalidParams, ErrorMessage = "CustomId is required" };
                else if (!PlayFabTitle.Accounts.ContainsKey(title + "/" + request.CustomId) && request.CreateAccount != true) error = new PlayFabError { Error = PlayFabErrorCode.AccountNotFound, ErrorMessage = "User not found" };
                else if (!Host.IsOnline) error = new PlayFabError { Error = PlayFabErrorCode.Unknown, ErrorMessage = "Cannot resolve destination host" };
                if (error != null)
                {
                    if (errorCallback != null) errorCallback(error);
                    return;
                }
                PlayFabTitle.Account account;
                if (!PlayFabTitle.Accounts.TryGetValue(title + "/" + request.CustomId, out account))
                {
                    // Ids come from the account count written as 16 hex digits, so with two
                    // accounts already stored the new one gets 0000000000000003; the real service
                    // assigns ids on its side.
                    account = new PlayFabTitle.Account { PlayFabId = (PlayFabTitle.Accounts.Count + 1).ToString("X16") };
                    PlayFabTitle.Accounts[title + "/" + request.CustomId] = account;
                }
                s_current = account;
                if (resultCallback != null) resultCallback(new LoginResult { PlayFabId = account.PlayFabId });
            });
        }

        private static PlayFabTitle.Account Find(string playFabId)
        {
            return string.IsNullOrEmpty(playFabId) ? s_current : PlayFabTitle.Accounts.Values.FirstOrDefault(a => a.PlayFabId == playFabId);
        }

        public static void GetUserPublisherData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(() =>
            {
                var account = Find(request.PlayFabId);
                var data = account == null ? new Dictionary<string, UserDataRecord>() : account.PublisherData
                    .Where(p => request.Keys == null || request.Keys.Contains(p.Key))
                    .Where(p => account == s_current || p.Value.Permission == UserDataPermission.Public)
                    .ToDictionary(p => p.Key, p => p.Value);
                return new GetUserDataResult { Data = data };
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserPublisherData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(() =>
            {
                foreach (var pair in request.Data ?? new Dictionary<string, string>())
                {
                    // LastUpdated is stamped with the local clock in this stub, whereas the real
                    // service sets it on the server.
                    s_current.PublisherData[pair.Key] = new UserDataRecord { Value = pair.Value, Permission = request.Permission ?? UserDataPermission.Private, LastUpdated = DateTime.UtcNow };
                }
                foreach (var key in request.KeysToRemove ?? new List<string>()) s_current.PublisherData.Remove(key);
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserStatistics(UpdateUserStatisticsRequest request, Action<UpdateUserStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(() =>
            {
                foreach (var pair in request.UserStatistics) s_current.Statistics[pair.Key] = pair.Value;
                return new UpdateUserStatisticsResult();
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(() =>
            {
                s_current.DisplayName = request.DisplayName;
                return new UpdateUserTitleDisplayNameResult { DisplayName = request.DisplayName };
            }, resultCallback, errorCallback);
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(() =>
            {
                var entries = PlayFabTitle.Accounts.Values
                    .Where(a => a.Statistics.ContainsKey(request.StatisticName))
                    .OrderByDescending(a => a.Statistics[request.StatisticName])
                    .Select((a, i) => new PlayerLeaderboardEntry { PlayFabId = a.PlayFabId, DisplayName = a.DisplayName, StatValue = a.Statistics[request.StatisticName], Position = i })
                    .Skip(request.StartPosition)
                    .Take(request.MaxResultsCount ?? 100)
                    .ToList();
                return new GetLeaderboardResult { Leaderboard = entries };
            }, resultCallback, errorCallback);
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(() => new GetTitleDataResult
            {
                Data = PlayFabTitle.Data.Where(p => request.Keys == null || request.Keys.Contains(p.Key)).ToDictionary(p => p.Key, p => p.Value)
            }, resultCallback, errorCallback);
        }

        public static void GetTitleNews(GetTitleNewsRequest request, Action<GetTitleNewsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(() => new GetTitleNewsResult { News = PlayFabTitle.News.Take(request.Count ?? 10).ToList() }, resultCallback, errorCallback);
        }

        public static void GetCatalogItems(GetCatalogItemsRequest request, Action<GetCatalogItemsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(() => new GetCatalogItemsResult
            {
                Catalog = PlayFabTitle.Catalog.Where(i => string.IsNullOrEmpty(request.CatalogVersion) || i.CatalogVersion == request.CatalogVersion).ToList()
            }, resultCallback, errorCallback);
        }

        public static void GetStoreItems(GetStoreItemsRequest request, Action<GetStoreItemsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(() =>
            {
                List<StoreItem> store;
                return new GetStoreItemsResult { Store = PlayFabTitle.Stores.TryGetValue(request.StoreId ?? string.Empty, out store) ? store.ToList() : new List<StoreItem>() };
            }, resultCallback, errorCallback);
        }
    }
}
