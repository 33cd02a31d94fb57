/*
 * Wraps PlayFab client calls in a singleton that turns each public request into an enumerator on
 * m_coroutineQueue and reports outcomes through events. Initialize stores the settings and the SDK
 * title id, and LoginWithCustomId signs in and records the player id; the data, news, catalog and
 * store requests are refused with a logged error until that id is set. Iterator bodies run only
 * when the queue advances them, so the IsInit and IsLogin checks see the state at run time, not at
 * enqueue time. Only the login routine waits for the server's answer; the others return after
 * sending and deliver results later through their events. Success handlers pass the data with an
 * empty message, and error handlers pass null data with PlayFab's error message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using Cyvatix.Playfab;
using Cyvatix.Core;

namespace Cyvatix.Playfab
{
    public class PlayfabWrapper
    {
        #region FIELDS

        /// <summary>
        /// Set once by InitializeRoutine; non-null is what IsInit means, and it supplies TitleId,
        /// CatalogVersion and StoreId to later requests.
        /// </summary>
        private PlayfabSettings m_settings;
        /// <summary>
        /// Assigned only in LoginResponse from the server result and never cleared here; every
        /// request past login depends on it being non-empty.
        /// </summary>
        private string m_playFabId;

        /// <summary>
        /// Every queued routine goes through this one queue, so the order of the public calls is
        /// the order in which the routines are started.
        /// </summary>
        private CoroutineQueue m_coroutineQueue = new CoroutineQueue();
        #endregion

        #region Properties
        public bool IsLogin
        {
            get { return !string.IsNullOrEmpty(m_playFabId); }
        }
        bool IsInit
        {
            get
            {
                return m_settings != null;
            }
        }

        /// <summary>
        /// The instance comes from the shared Singleton helper, so all callers use the same
        /// settings, login state and event subscribers.
        /// </summary>
        public static PlayfabWrapper Instance
        {
            get
            {
                return Singleton<PlayfabWrapper>.Instance;
            }
        }
        #endregion

        #region Constructor
        #endregion

        #region Events
        /// <summary>
        /// Raised for local failures (not initialized, empty key) and for server replies alike, so
        /// a listener gets one outcome per login attempt.
        /// </summary>
        public event EventHandler<PlayfabConnectEventArgs> LoginResult;
        public event EventHandler<ResultEventArgs> UpdateUserDataResult;
        public event EventHandler<PlayfabTitleDataEventArgs> ResponseTitleData;
        public event EventHandler<PlayfabUserDataEventArgs> ResponseUserData;
        public event EventHandler<PlayfabCatalogItemsEventArgs> ResponseCatalogItems;
        public event EventHandler<PlayfabStoreItemsEventArgs> ResponseStoreItems;
        public event EventHandler<PlayfabTitleNewsEventArgs> ResponseTitleNews;
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Only enqueues; the settings take effect when the queue runs the routine, and a second
        /// call after that is ignored even if the settings differ.
        /// </summary>
        public void Initialize(PlayfabSettings settings)
        {
            m_coroutineQueue.Enqueue(InitializeRoutine(settings));
        }


        /// <summary>
        /// Must follow Initialize in the queue; if it runs before InitializeRoutine has stored the
        /// settings, it reports InvalidParams.
        /// </summary>
        public void LoginWithCustomId(string customKey)
        {
            m_coroutineQueue.Enqueue(LoginWithCustomIdRoutine(customKey));
        }



        /// <summary>
        /// A null keys list is passed through unchanged as the request's Keys.
        /// </summary>
        public void RequestUserData(List<string> keys = null)
        {
            m_coroutineQueue.Enqueue(RequestUserDataRoutine(keys));
        }

        public void RequestTitleData(List<string> keys = null)
        {
            m_coroutineQueue.Enqueue(RequestTitleDataRoutine(keys));
        }

        /// <summary>
        /// The count goes straight into the request; 10 is used when the caller gives none.
        /// </summary>
        public void RequestTitleNews(int count = 10)
        {
            m_coroutineQueue.Enqueue(RequestTitleNewsRoutine(count));
        }

        /// <summary>
        /// doSync bypasses the queue and sends at once; otherwise the same checks run later inside
        /// UpdateUserDataRoutine.
        /// </summary>
        public void UpdateUserData(Dictionary<string, string> data, List<string> keysToRemove = null, bool doPublic = false, bool doSync = false)
        {
            if (doSync)
            {
                // Checked at call time, so a login that is still waiting in the queue does not
                // count and the update is dropped with only a log entry.
                if (!IsLogin)
                {
                    Debug.LogError("[PlayfabWrapper] Соединение не было установлено.");
                    return;
                }

                // Empty or null data returns silently with no event, so keysToRemove given alone
                // is never sent.
                if (data == null || data.Count == 0)
                {
                    return;
                }

                UpdateUserDataRequest(data, keysToRemove, doPublic);
            }
            else
            {
                m_coroutineQueue.Enqueue(UpdateUserDataRoutine(data, keysToRemove, doPublic));
            }
        }

        public void RequestCatalogItems()
        {
            m_coroutineQueue.Enqueue(RequestCatalogItemsRoutine());
        }

        public void RequestStoreItems()
        {
            m_coroutineQueue.Enqueue(RequestStoreItemsRoutine());
        }
        #endregion

        #region PRIVATE METHODS

        IEnumerator InitializeRoutine(PlayfabSettings settings)
        {
            // Returning early keeps the first settings and title id for the life of the singleton.
            if (IsInit)
            {
                yield break;
            }

            // Sets the SDK's global title id, which the PlayFab client calls use, in addition to
            // keeping the settings here.
            PlayFabSettings.TitleId = settings.TitleId;
            m_settings = settings;
            yield break;
        }


        IEnumerator LoginWithCustomIdRoutine(string customKey)
        {
            if (!IsInit)
            {
                Debug.LogError("[PlayfabWrapper] Инициализация не была выполнена");
                // The failure is reported through the event as well as the log, so listeners are
                // not left waiting.
                LoginResult.SafeInvoke(this, new PlayfabConnectEventArgs(PlayfabConnectionResult.InvalidParams));
                yield break;
            }

            if (string.IsNullOrEmpty(customKey))
            {
                Debug.LogError("[PlayfabWrapper] Ключ не задан.");
                LoginResult.SafeInvoke(this, new PlayfabConnectEventArgs(PlayfabConnectionResult.InvalidParams));
                yield break;
            }

            // With CreateAccount true, an unknown custom id makes a new account instead of failing
            // with AccountNotFound.
            var request = new LoginWithCustomIDRequest
            {
                TitleId = m_settings.TitleId,
                CustomId = customKey,
                CreateAccount = true
            };

            // The queue waits for the response, so requests queued after a login see its result.
            bool l_answered = false;
            PlayFabClientAPI.LoginWithCustomID(request,
                result => { l_answered = true; LoginResponse(result); },
                error => { l_answered = true; LoginErrorResponse(error); }, null);
            // Yields null until one of the two callbacks sets l_answered; if neither ever runs,
            // this routine never finishes.
            while (!l_answered)
            {
                yield return null;
            }
        }

        void LoginResponse(LoginResult result)
        {
            // Storing the id is what opens every request that checks IsLogin.
            m_playFabId = result.PlayFabId;
            LoginResult.SafeInvoke(this, new PlayfabConnectEventArgs(PlayfabConnectionResult.Success));
        }

        void LoginErrorResponse(PlayFabError error)
        {
            // Maps the listed PlayFab codes one to one onto PlayfabConnectionResult values; every
            // other code becomes OtherError.
            switch (error.Error)
            {
                case PlayFabErrorCode.InvalidParams:
                    LoginResult.SafeInvoke(this, new PlayfabConnectEventArgs(PlayfabConnectionResult.InvalidParams));
                    break;
                case PlayFabErrorCode.InvalidTitleId:
                    LoginResult.SafeInvoke(this, new PlayfabConnectEventArgs(PlayfabConnectionResult.InvalidTitleId));
                    break;
                case PlayFabErrorCode.AccountNotFound:
                    LoginResult.SafeInvoke(this, new PlayfabConnectEventArgs(PlayfabConnectionResult.AccountNotFound));
                    break;
                case PlayFabErrorCode.AccountBanned:
                    LoginResult.SafeInvoke(this, new PlayfabConnectEventArgs(PlayfabConnectionResult.AccountBanned));
                    break;
                case PlayFabErrorCode.InvalidEmailOrPassword:
                    LoginResult.SafeInvoke(this, new PlayfabConnectEventArgs(PlayfabConnectionResult.InvalidEmailOrPassword));
                    break;
                default:
                    LoginResult.SafeInvoke(this, new PlayfabConnectEventArgs(PlayfabConnectionResult.OtherError));
                    // Only the unmapped codes log the server message, since the mapped results
                    // already name the cause.
                    Debug.LogError(error.ErrorMessage);
                    break;
            }
        }

        #region USER_DATA
        IEnumerator RequestUserDataRoutine(List<string> keys = null)
        {
            // Without a login the request is skipped with only a log entry, and ResponseUserData
            // is not raised.
            if (!IsLogin)
            {
                Debug.LogError("[PlayfabWrapper] Соединение не было установлено.");
                yield break;
            }

            // The logged-in player's id is used; null keys go through unchanged as the request's
            // Keys.
            var request = new GetUserDataRequest
            {
                PlayFabId = m_playFabId,
                Keys = keys
            };

            // Sends through GetUserPublisherData, and the routine ends without waiting, so the
            // answer arrives through the handlers below.
            PlayFabClientAPI.GetUserPublisherData(request, UserDataResponse, UserDataErrorResponse, null);
        }

        void UserDataResponse(GetUserDataResult result)
        {
            ResponseUserData.SafeInvoke(this, new PlayfabUserDataEventArgs(true, result.Data, string.Empty));
        }

        void UserDataErrorResponse(PlayFabError error)
        {
            ResponseUserData.SafeInvoke(this, new PlayfabUserDataEventArgs(false, null, error.ErrorMessage));
        }

        IEnumerator UpdateUserDataRoutine(Dictionary<string, string> data, List<string> keysToRemove = null, bool doPublic = false)
        {
            if (!IsLogin)
            {
                Debug.LogError("[PlayfabWrapper] Соединение не было установлено.");
                yield break;
            }

            // Same silent drop as the sync path: no request and no UpdateUserDataResult event.
            if (data == null || data.Count == 0)
            {
                yield break;
            }

            UpdateUserDataRequest(data, keysToRemove, doPublic);
        }

        /// <summary>
        /// Shared by the sync path and the queued routine; callers have already checked login and
        /// non-empty data.
        /// </summary>
        void UpdateUserDataRequest(Dictionary<string, string> data, List<string> keysToRemove = null, bool doPublic = false)
        {
            var request = new UpdateUserDataRequest();

            request.Data = data;
            // doPublic picks the permission sent with the request: Public when true, Private when
            // false.
            request.Permission = doPublic ? UserDataPermission.Public : UserDataPermission.Private;

            // When keysToRemove is null, request.KeysToRemove is not assigned.
            if (keysToRemove != null)
            {
                request.KeysToRemove = keysToRemove;
            }

            // The result comes back through UpdateUserDataResult, with true and an empty message
            // on success.
            PlayFabClientAPI.UpdateUserPublisherData(request, UpdateUserDataResponse, UpdateUserDataErrorResponse, null);
        }

        void UpdateUserDataResponse(UpdateUserDataResult result)
        {
            UpdateUserDataResult.SafeInvoke(this, new ResultEventArgs(true, string.Empty));
        }

        void UpdateUserDataErrorResponse(PlayFabError error)
        {
            UpdateUserDataResult.SafeInvoke(this, new ResultEventArgs(false, error.ErrorMessage));
        }

        #endregion


        #region TITLE_DATA
        /// <summary>
        /// Unlike the other routines this one is public; it is still enqueued by RequestTitleData,
        /// and its checks run only when something iterates it.
        /// </summary>
        public IEnumerator RequestTitleDataRoutine(List<string> keys = null)
        {
            if (!IsLogin)
            {
                Debug.LogError("Соединение не было установлено.");
                yield break;
            }

            var request = new GetTitleDataRequest();
            request.Keys = keys;

            PlayFabClientAPI.GetTitleData(request, TitleDataResponse, TitleDataErrorResponse, null);
        }

        void TitleDataResponse(GetTitleDataResult result)
        {
            ResponseTitleData.SafeInvoke(this, new PlayfabTitleDataEventArgs(true, result.Data, string.Empty));
        }

        void TitleDataErrorResponse(PlayFabError error)
        {
            ResponseTitleData.SafeInvoke(this, new PlayfabTitleDataEventArgs(false, null, error.ErrorMessage));
        }

        #endregion


        #region TITLE_NEWS

        IEnumerator RequestTitleNewsRoutine(int count = 10)
        {
            if (!IsLogin)
            {
                Debug.LogError("Соединение не было установлено.");
                yield break;
            }

            var request = new GetTitleNewsRequest();
            // The count is copied into the request unchanged.
            request.Count = count;

            PlayFabClientAPI.GetTitleNews(request, TitleNewsResponse, TitleNewsErrorResponse, null);
        }

        void TitleNewsResponse(GetTitleNewsResult result)
        {
            ResponseTitleNews.SafeInvoke(this, new PlayfabTitleNewsEventArgs(true, result.News, string.Empty));
        }

        void TitleNewsErrorResponse(PlayFabError error)
        {
            ResponseTitleNews.SafeInvoke(this, new PlayfabTitleNewsEventArgs(false, null, error.ErrorMessage));
        }

        #endregion

        #region CATALOG_ITEMS
        IEnumerator RequestCatalogItemsRoutine()
        {
            if (!IsLogin)
            {
                Debug.LogError("[PlayfabWrapper] Соединение не было установлено.");
                yield break;
            }

            // The catalog version comes from the stored settings, so this needs Initialize as well
            // as login.
            var request = new GetCatalogItemsRequest
            {
                CatalogVersion = m_settings.CatalogVersion
            };

            PlayFabClientAPI.GetCatalogItems(request, CatalogItemsResponse, CatalogItemsErrorResponse, null);
        }

        void CatalogItemsResponse(GetCatalogItemsResult result)
        {
            ResponseCatalogItems.SafeInvoke(this, new PlayfabCatalogItemsEventArgs(true, result.Catalog, string.Empty));
        }

        void CatalogItemsErrorResponse(PlayFabError error)
        {
            ResponseCatalogItems.SafeInvoke(this, new PlayfabCatalogItemsEventArgs(false, null, error.ErrorMessage));
        }
        #endregion

        #region Store_ITEMS

        IEnumerator RequestStoreItemsRoutine()
        {
            if (!IsLogin)
            {
                Debug.LogError("[PlayfabWrapper] Соединение не было установлено.");
                yield break;
            }

            // Both CatalogVersion and StoreId come from the stored settings given to Initialize.
            var request = new GetStoreItemsRequest();
            request.CatalogVersion = m_settings.CatalogVersion;
            request.StoreId = m_settings.StoreId;

            PlayFabClientAPI.GetStoreItems(request, StoreItemsResponse, StoreItemsErrorResponse, null);
        }

        void StoreItemsResponse(GetStoreItemsResult result)
        {
            ResponseStoreItems.SafeInvoke(this, new PlayfabStoreItemsEventArgs(true, result.Store, string.Empty));
        }

        void StoreItemsErrorResponse(PlayFabError error)
        {
            ResponseStoreItems.SafeInvoke(this, new PlayfabStoreItemsEventArgs(false, null, error.ErrorMessage));
        }



        #endregion
        #endregion
    }
}
