/*
 * Wraps AdColony video ads behind a queued, callback-driven API. Initialize stores the settings
 * asset, and Connect registers the SDK callbacks and configures AdColony with the app ID and every
 * configured zone. LoadVideo and ShowVideo then work per alias through VideoWrapper objects, which
 * are created on first load and kept in m_videoWrappers. Each public call only enqueues an
 * iterator on m_coroutineQueue, so its checks and effects happen when that queue runs it, and
 * outcomes arrive through onResult callbacks or the ConnectResult, VideoLoadResult and
 * VideoShowResult events. The checks require the order Initialize, Connect, LoadVideo, then
 * ShowVideo.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Cyvatix.Core;

namespace Cyvatix.WebServices
{
    public class AdColonyWrapper
    {
        #region Events
        /// <summary>
        /// Raised by ConnectRoutine with false when the wrapper is not initialised or the network
        /// is unreachable, and with true after configuring or when already connected; the message
        /// is always empty.
        /// </summary>
        public event EventHandler<ResultEventArgs> ConnectResult;

        /// <summary>
        /// Raised with false by a show attempt on a zone that is not ready, and by OnV4VCResult
        /// with the reward's success flag.
        /// </summary>
        public event EventHandler<ResultEventArgs> VideoShowResult;

        /// <summary>
        /// Carries the video alias; VideoWrapper raises it when the zone is or becomes available,
        /// or when waiting times out.
        /// </summary>
        public event EventHandler<ActionResultEventArgs> VideoLoadResult;
        #endregion


        #region Public Properties
        /// <summary>
        /// Settings is assigned only inside the queued routines, so this turns true when
        /// InitializeRoutine runs, not when Initialize is called.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return Settings != null;
            }
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// A null settings asset or a second initialisation is reported later as onResult(false);
        /// nothing is thrown.
        /// </summary>
        public void Initialize(AdColonySettings settings, Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(InitializeRoutine(settings, onResult));
        }

        public void Release(Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(ReleaseRoutine(onResult));
        }

        /// <summary>
        /// Looks only at wrappers created by LoadVideo and asks the SDK about their zone; an alias
        /// that was never loaded gives false, and unlike IsVideoLoaded this does not check the
        /// connection or log.
        /// </summary>
        public bool HasLoadedVideo(string alias)
        {
            if (m_videoWrappers.ContainsKey(alias))
            {
                return m_videoWrappers[alias].IsLoaded;
            }
            return false;
        }

        #region Routines
        IEnumerator InitializeRoutine(AdColonySettings settings, Action<bool> onResult = null)
        {
            if (settings == null)
            {
                Debug.LogErrorFormat("Параметр 'settings' равен 'null'.");
                if (onResult != null)
                {
                    onResult(false);
                }
                yield break;
            }
            if (IsInitialized)
            {
                Debug.LogWarningFormat("Инициализация уже была выполнена.");
                if (onResult != null)
                {
                    onResult(false);
                }
                yield break;
            }

            // Storing the asset is the whole initialisation; nothing is sent to AdColony until
            // Connect.
            Settings = settings;
            if (Settings == null)
            {
                Debug.LogErrorFormat("Не удалось преобразовать параметр 'settings' к требуемому типу.");
                if (onResult != null)
                {
                    onResult(false);
                }
                yield break;
            }

            if (onResult != null)
            {
                onResult(true);
            }
            yield return null;
        }

        IEnumerator ReleaseRoutine(Action<bool> onResult = null)
        {
            if (!IsInitialized)
            {
                Debug.LogWarningFormat("Инициализация не была выполнена.");
                if (onResult != null)
                {
                    onResult(false);
                }
                yield break;
            }
            // Disconnect is only requested here, through the same queue, and its result is not
            // reported.
            if (IsConnected)
            {
                Disconnect();
            }
            Settings = null;
            // Wrappers hold their zone settings, so new settings get new wrappers.
            VideoWrappers.Clear();
            if (onResult != null)
            {
                onResult(true);
            }
            yield return null;
        }

        IEnumerator ConnectRoutine()
        {
            if (!IsInitialized)
            {
                Debug.LogWarningFormat("Инициализация не была выполнена.");
                Extensions.SafeInvoke(ConnectResult, Instance, new ResultEventArgs(false, string.Empty));
                yield break;
            }
            if (IsConnected)
            {
                Debug.LogWarningFormat("Подключение уже было выполнено.");
                Extensions.SafeInvoke(ConnectResult, Instance, new ResultEventArgs(true, string.Empty));
                yield break;
            }
            // Reachability is sampled once at connect time; losing the network later does not
            // change IsConnected.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.LogErrorFormat("Сеть не доступна.");
                Extensions.SafeInvoke(ConnectResult, Instance, new ResultEventArgs(false, string.Empty));
                yield break;
            }

            // Every configured video contributes its zone ID in list order, duplicates included.
            string[] l_zones = Settings.Videos.Select((video) =>
            {
                return video.ZoneId;
            }).ToArray();

            // Handlers are set before Configure so that SDK callbacks from then on reach this
            // wrapper; DisconnectRoutine clears the same five.
            AdColony.OnVideoStarted = OnVideoStarted;
            AdColony.OnVideoFinished = OnVideoFinished;
            AdColony.OnVideoFinishedWithInfo = OnVideoFinishedWithInfo;
            AdColony.OnV4VCResult = OnV4VCResult;
            AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;

            AdColony.Configure
            (
                "version:1.0,store:google",
                Settings.AppID,
                l_zones
            );

            // Marked connected as soon as Configure returns, without waiting for any zone to
            // become available; LoadVideo does that waiting.
            IsConnected = true;
            Extensions.SafeInvoke(ConnectResult, Instance, new ResultEventArgs(true, string.Empty));
            yield return null;
        }

        IEnumerator DisconnectRoutine(Action<bool> onResult = null)
        {
            if (!IsConnected)
            {
                Debug.LogWarningFormat("Подключение не было выполнено.");
                if (onResult != null)
                {
                    onResult(false);
                }
                yield break;
            }
            // Only the flag and the SDK callbacks are reset; Settings and the video wrappers stay,
            // so a later Connect can reuse them.
            IsConnected = false;
            AdColony.OnVideoStarted = null;
            AdColony.OnVideoFinished = null;
            AdColony.OnVideoFinishedWithInfo = null;
            AdColony.OnV4VCResult = null;
            AdColony.OnAdAvailabilityChange = null;
            if (onResult != null)
            {
                onResult(true);
            }
            yield return null;
        }

        IEnumerator LoadVideoRoutine(string alias, Action<bool> onResult = null)
        {
            if (alias == null)
            {
                Debug.LogErrorFormat("Параметр 'alias' равен 'null'.");
                if (onResult != null)
                {
                    onResult(false);
                }
                yield break;
            }
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Подключение не было выполнено.");
                if (onResult != null)
                {
                    onResult(false);
                }
                yield break;
            }
            if (!VideoWrappers.ContainsKey(alias))
            {
                // The first load of an alias builds its wrapper from the first settings entry with
                // that alias; later loads reuse that wrapper.
                AdColonySettings.Video l_settings = Settings.Videos.Find((video) =>
                {
                    return video.Alias == alias;
                });
                if (l_settings == null)
                {
                    Debug.LogWarningFormat("Настройки полноэкранной рекламы с псевдонимом '{0}' не найдены.", alias);
                    if (onResult != null)
                    {
                        onResult(false);
                    }
                    yield break;
                }
                VideoWrapper l_videoWrapper = new VideoWrapper(l_settings);
                VideoWrappers.Add(alias, l_videoWrapper);
            }
            // On this path onResult is not called; success or timeout is reported through
            // VideoLoadResult.
            VideoWrappers[alias].Load();
            yield return null;
        }

        IEnumerator ShowVideoRoutine(string alias, Action<bool> onResult = null)
        {
            if (alias == null)
            {
                Debug.LogErrorFormat("Параметр 'alias' равен 'null'.");
                if (onResult != null)
                {
                    onResult(false);
                }
                yield break;
            }
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Подключение не было выполнено.");
                if (onResult != null)
                {
                    onResult(false);
                }
                yield break;
            }
            // Showing needs a wrapper, so LoadVideo must have been requested for this alias first;
            // whether the zone is ready is checked later in ShowRoutine.
            if (!VideoWrappers.ContainsKey(alias))
            {
                Debug.LogWarningFormat("Полноэкранная реклама с псевдонимом '{0}' не загружена.", alias);
                if (onResult != null)
                {
                    onResult(false);
                }
                yield break;
            }
            VideoWrappers[alias].Show(onResult);
            yield return null;
        }
        #endregion


        #region IConnection
        public bool IsConnected { get; private set; }

        public void Connect()
        {
            m_coroutineQueue.Enqueue(ConnectRoutine());
        }

        public void Disconnect(Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(DisconnectRoutine(onResult));
        }
        #endregion


        #region IInterstitials
        /// <summary>
        /// Runs immediately, unlike the queued calls. It logs and returns false for a null alias,
        /// no connection, or an alias missing from the settings, and otherwise asks the SDK only if
        /// a wrapper exists for the alias.
        /// </summary>
        public bool IsVideoLoaded(string alias)
        {
            if (alias == null)
            {
                Debug.LogErrorFormat("Параметр 'alias' равен 'null'.");
                return false;
            }
            if (!IsConnected)
            {
                Debug.LogErrorFormat("Подключение не было выполнено.");
                return false;
            }

            AdColonySettings.Video l_settings = Settings.Videos.Find((video) =>
            {
                return video.Alias == alias;
            });

            if (l_settings == null)
            {
                Debug.LogWarningFormat("Настройки полноэкранной рекламы с псевдонимом '{0}' не найдены.", alias);
                return false;
            }
            if (VideoWrappers.ContainsKey(alias))
            {
                return VideoWrappers[alias].IsLoaded;
            }
            return false;
        }

        public void LoadVideo(string alias, Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(LoadVideoRoutine(alias, onResult));
        }

        public void ShowVideo(string alias, Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(ShowVideoRoutine(alias, onResult));
        }
        #endregion


        #region Properties
        /// <summary>
        /// Resolved through Singleton&lt;AdColonyWrapper&gt; on every read; the nested wrapper goes
        /// through this property to raise the outer events.
        /// </summary>
        public static AdColonyWrapper Instance
        {
            get
            {
                return Singleton<AdColonyWrapper>.Instance;
            }
        }

        public AdColonySettings Settings { get; private set; }

        /// <summary>
        /// Keyed by alias; filled by LoadVideoRoutine and emptied by ReleaseRoutine.
        /// </summary>
        Dictionary<string, VideoWrapper> VideoWrappers
        {
            get
            {
                return m_videoWrappers;
        }
        }
        #endregion
        #endregion


        #region Private Members
        /// <summary>
        /// Every public request of the wrapper goes through this queue; each enqueued iterator does
        /// nothing until the queue iterates it.
        /// </summary>
        CoroutineQueue m_coroutineQueue = new CoroutineQueue();

        Dictionary<string, VideoWrapper> m_videoWrappers = new Dictionary<string, VideoWrapper>();
        #endregion


        #region Event Handlers
        void OnVideoStarted() { }

        void OnVideoFinished(bool adShown) { }

        void OnVideoFinishedWithInfo(AdColonyAd adShown) { }

        /// <summary>
        /// Raises the show result with the reward's success flag, whatever the amount is.
        /// </summary>
        void OnV4VCResult(bool success, string name, int amount)
        {
            Extensions.SafeInvoke(VideoShowResult, Instance, new ResultEventArgs(success, string.Empty));
        }

        void OnAdAvailabilityChange(bool available, string zoneID) { }
        #endregion


        #region VideoWrapper
        /// <summary>
        /// One per alias, binding that video's settings to zone-level SDK calls. It has its own
        /// CoroutineQueue for the load wait and the show, separate from the outer wrapper's queue.
        /// </summary>
        class VideoWrapper
        {
            #region Private Members
            CoroutineQueue m_coroutineQueue = new CoroutineQueue();
            #endregion


            #region Constructor
            public VideoWrapper(AdColonySettings.Video settings)
            {
                Settings = settings;
            }
            #endregion


            #region Private Properties
            AdColonySettings.Video Settings { get; set; }
            #endregion


            #region Public Methods
            /// <summary>
            /// Asks the SDK on every read, so nothing is cached here and the value can change
            /// between frames.
            /// </summary>
            public bool IsLoaded
            {
                get
                {
                    return AdColony.IsVideoAvailable(Settings.ZoneId);
                }
            }

            /// <summary>
            /// A zone that is already available reports success at once, without queuing a wait.
            /// </summary>
            public void Load()
            {
                if (IsLoaded)
                {
                    Extensions.SafeInvoke(AdColonyWrapper.Instance.VideoLoadResult, AdColonyWrapper.Instance, new ActionResultEventArgs(true, Settings.Alias, string.Empty));
                    return;
                }
                m_coroutineQueue.Enqueue(LoadRoutine());
            }

            public void Show(Action<bool> onResult = null)
            {
                m_coroutineQueue.Enqueue(ShowRoutine());
            }
            #endregion


            #region Routines
            /// <summary>
            /// Does not ask the SDK to fetch anything; it polls availability once per frame for up
            /// to 30 s of Time.time, which Time.timeScale scales. Example: started at 12.0, a zone
            /// ready at 12.5 reports success then, while a zone never ready reports failure once
            /// Time.time reaches 42.0.
            /// </summary>
            IEnumerator LoadRoutine()
            {
                float l_timeStart = Time.time;
                while (Time.time - l_timeStart < 30f)
                {
                    if (IsLoaded)
                    {
                        Extensions.SafeInvoke(AdColonyWrapper.Instance.VideoLoadResult, AdColonyWrapper.Instance, new ActionResultEventArgs(true, Settings.Alias, string.Empty));
                        yield break;
                    }
                    yield return null;
                }
                Debug.LogWarningFormat("Истекло время ожидания загрузки полноэкранной рекламы с псевдонимом '{0}'.", Settings.Alias);
                Extensions.SafeInvoke(AdColonyWrapper.Instance.VideoLoadResult, AdColonyWrapper.Instance, new ActionResultEventArgs(false, Settings.Alias, string.Empty));
            }

            IEnumerator ShowRoutine()
            {
                if (!IsLoaded)
                {
                    Debug.LogWarningFormat("Полноэкранная реклама с псевдонимом '{0}' не загружена.", Settings.Alias);
                    Extensions.SafeInvoke(AdColonyWrapper.Instance.VideoShowResult, AdColonyWrapper.Instance, new ResultEventArgs(false, string.Empty));
                    yield break;
                }
                // V4VC zones go through ShowV4VC, whose result comes back through OnV4VCResult; a
                // plain video raises no show result from here.
                if (Settings.V4VC)
                {
                    AdColony.ShowV4VC(false, Settings.ZoneId);
                    yield break;
                }
                AdColony.ShowVideoAd(Settings.ZoneId);
            }
            #endregion
        }
        #endregion
    }
}
