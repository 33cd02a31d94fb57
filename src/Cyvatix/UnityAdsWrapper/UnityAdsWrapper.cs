/*
 * Wraps Unity Ads in a singleton. Each request is turned into a coroutine and queued on one
 * CoroutineQueue, and outcomes arrive through three events rather than return values. The calls
 * build on each other: Initialize stores the settings, Connect starts the Ads SDK with the game
 * id, LoadVideo creates and caches a per-alias VideoWrapper, and ShowVideo only works for an alias
 * that LoadVideo has already cached. Each routine checks these preconditions first and, if one
 * fails, logs it and raises its event with false. The nested VideoWrapper polls ad readiness and
 * raises its load and show results on the shared Instance.
 */
namespace Cyvatix.UnityAdsWrapper
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Cyvatix.Core;
    using UnityEngine;
    using UnityEngine.Advertisements;
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// Оболочка поверх UnityAds.
    /// </summary>
    public class UnityAdsWrapper
    {
        /// <summary>
        /// Raised by ConnectRoutine with true once the SDK was started or was already connected,
        /// and with false when the wrapper is not initialized or the device is offline.
        /// </summary>
        public event EventHandler<ResultEventArgs> ConnectResult;
        public event EventHandler<ResultEventArgs> VideoShowResult;
        /// <summary>
        /// Raised both for the early failures in LoadVideoRoutine and for the later outcome
        /// reported by VideoWrapper. The args carry the alias so subscribers can tell requests
        /// apart.
        /// </summary>
        public event EventHandler<ActionResultEventArgs> VideoLoadResult;

        /// <summary>
        /// Public requests are not run directly: each one builds its routine and hands it to this
        /// queue.
        /// </summary>
        private CoroutineQueue m_coroutineQueue = new CoroutineQueue();

        public UnityAdsSettings Settings{get;private set;}

        public bool IsConnected{get;private set;}

        /// <summary>
        /// Initialization is judged only by Settings being non-null, so it cannot be undone, and a
        /// second Initialize keeps the first settings.
        /// </summary>
        public bool IsInitialized{get{return this.Settings!=null;}}

        public static UnityAdsWrapper Instance{get{return Singleton<UnityAdsWrapper>.Instance;}}

        /// <summary>
        /// Cache of video wrappers keyed by alias. Entries are added only in LoadVideoRoutine and
        /// never removed.
        /// </summary>
        private Dictionary<string,VideoWrapper> m_videoWrappers = new Dictionary<string, VideoWrapper>();

        private Dictionary<string,VideoWrapper> VideoWrappers{get{return m_videoWrappers;}}


        public void Initialize(UnityAdsSettings settings,Action<bool> onResult = null)
        {
            m_coroutineQueue.Enqueue(this.InitializeRoutine(settings,onResult));
        }

        public void Connect()
        {
            m_coroutineQueue.Enqueue(this.ConnectRoutine());
        }

        public void LoadVideo(string alias)
        {
            m_coroutineQueue.Enqueue(this.LoadVideoRoutine(alias));
        }

        public void ShowVideo(string alias)
        {
            m_coroutineQueue.Enqueue(this.ShowVideoRoutine(alias));
        }

        /// <summary>
        /// Answers at once, without the queue: false for an alias that was never loaded, otherwise
        /// the live SDK readiness for that wrapper's zone.
        /// </summary>
        public bool HasLoadedVideo(string alias)
        {
            if(m_videoWrappers.ContainsKey(alias))
            {
                return m_videoWrappers[alias].IsLoaded();
            }

            return false;
        }

        /// <summary>
        /// Finishes within its first step without waiting. Being a routine lets it pass through the
        /// same queue as the other requests.
        /// </summary>
        private IEnumerator InitializeRoutine(UnityAdsSettings settings,Action<bool> onResult = null)
        {
            // Уже была произведена инициализация ранее, остальные действия не имеют смысла.
            if(this.IsInitialized)
            {
                onResult.SafeInvoke(true);
                yield break;
            }
            
            if(settings == null)
            {
                Debug.LogError("Параметр 'settings' равен 'null'.");
                onResult.SafeInvoke(false);
                yield break;
            }

            // From here on IsInitialized is true, so later calls take the early exit above and
            // report true.
            this.Settings = settings;

            onResult.SafeInvoke(true);
        }

        private IEnumerator ConnectRoutine()
        {
            if(!this.IsInitialized)
            {
                Debug.LogWarning("Инициализация не была выполнена.");
                this.ConnectResult.SafeInvoke(this,new ResultEventArgs(false,string.Empty));
                yield break;
            }
            
            if(this.IsConnected)
            {
                this.ConnectResult.SafeInvoke(this,new ResultEventArgs(true,string.Empty));
                yield break;
            }

            // Only the device's reachability flag is checked before starting the SDK; no network
            // request is made here.
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.LogError("Сеть не доступна.");
                this.ConnectResult.SafeInvoke(this,new ResultEventArgs(false,string.Empty));
                yield break;
            }

            Advertisement.Initialize(this.Settings.GameId);
            // IsConnected is set as soon as the SDK call returns, without waiting for ads to
            // become ready; VideoWrapper checks readiness later.
            this.IsConnected = true;

            this.ConnectResult.SafeInvoke(this,new ResultEventArgs(true,string.Empty));
        }

        private IEnumerator LoadVideoRoutine(string alias)
        {
            if(!this.IsInitialized)
            {
                Debug.LogError("Инициализация не была выполнена.");
                this.VideoLoadResult.SafeInvoke(this,new ActionResultEventArgs(false,alias,string.Empty));
                yield break;
            }
            
            if(!this.IsConnected)
            {
                Debug.LogError("Подключение не было выполнено.");
                this.VideoLoadResult.SafeInvoke(this,new ActionResultEventArgs(false,alias,string.Empty));
                yield break;
            }
            
            // Only null is rejected here, while ShowVideoRoutine also rejects an empty alias.
            if(alias == null)
            {
                Debug.LogError("Параметр 'alias' равен 'null'.");
                this.VideoLoadResult.SafeInvoke(this,new ActionResultEventArgs(false,alias,string.Empty));
                yield break;
            }

            // On the first load of an alias, its settings are looked up in Settings.Videos by
            // Alias (List.Find returns the first match or null) and a new wrapper is cached. Later
            // loads reuse that wrapper.
            if(!this.VideoWrappers.ContainsKey(alias))
            {
                var l_settings = this.Settings.Videos.Find(video => video.Alias == alias);

                if(l_settings == null)
                {
                    Debug.LogWarning(string.Format("Настройки видео рекламы с псевдонимом '{0}' не найдены.",alias));
                    this.VideoLoadResult.SafeInvoke(this,new ActionResultEventArgs(false,alias,string.Empty));
                    yield break;
                }

                var l_videoWrapper = new VideoWrapper(l_settings);
                this.VideoWrappers.Add(alias, l_videoWrapper);
            }

            // This routine raises no success event itself; the wrapper raises the load result,
            // either at once or after polling.
            this.VideoWrappers[alias].Load();
        }

        private IEnumerator ShowVideoRoutine(string alias)
        {
            if(!this.IsInitialized)
            {
                Debug.LogWarning("Инициализация не была выполнена.");
                this.VideoShowResult.SafeInvoke(this,new ResultEventArgs(false,string.Empty));
                yield break;
            }
            
            if(!this.IsConnected)
            {
                Debug.LogWarning("Подключение не было выполнено.");
                this.VideoShowResult.SafeInvoke(this,new ResultEventArgs(false,string.Empty));
                yield break;
            }

            if(string.IsNullOrEmpty(alias))
            {
                Debug.LogError("Параметр 'alias' равен 'null'.");
                this.VideoShowResult.SafeInvoke(this,new ResultEventArgs(false,string.Empty));
                yield break;
            }

            // A wrapper exists only after LoadVideo has run for this alias with its settings
            // found. An alias that was never loaded therefore fails here even if the SDK already
            // has its ad ready.
            if(!this.VideoWrappers.ContainsKey(alias))
            {
                Debug.LogWarning(string.Format("Видео реклама с псевдонимом '{0}' не готова.",alias));
                this.VideoShowResult.SafeInvoke(this,new ResultEventArgs(false,string.Empty));
                yield break;
            }

            this.VideoWrappers[alias].Show();
        }

        /// <summary>
        /// Обертка для режима видео.
        /// </summary>
        private class VideoWrapper
        {
            /// <summary>
            /// Each wrapper owns a queue of its own, separate from the outer wrapper's queue.
            /// </summary>
            private CoroutineQueue m_coroutineQueue = new CoroutineQueue();

            public VideoWrapper(UnityAdsSettings.Video settings)
            {
                this.Settings = settings;
            }

            private UnityAdsSettings.Video Settings{get;set;}

            /// <summary>
            /// A null or empty ZoneId falls back to the SDK's default placement, here and in
            /// ShowRoutine.
            /// </summary>
            public bool IsLoaded()
            {
                if(string.IsNullOrEmpty(this.Settings.ZoneId))
                {
                    return Advertisement.IsReady();
                }
                else
                {
                    return Advertisement.IsReady(this.Settings.ZoneId);
                }
            }

            /// <summary>
            /// If the ad is already ready, success is raised at once and LoadRoutine is not queued.
            /// </summary>
            public void Load()
            {
                if(this.IsLoaded())
                {
                    // Results go through the shared Instance's events, because the wrapper holds
                    // no reference to the object that created it.
                    UnityAdsWrapper.Instance.VideoLoadResult.SafeInvoke(UnityAdsWrapper.Instance,new ActionResultEventArgs(true,this.Settings.Alias,string.Empty));
                    return;
                }

                m_coroutineQueue.Enqueue(this.LoadRoutine());
            }

            /// <summary>
            /// Readiness is checked straight away; an ad that is not ready fails at once and
            /// nothing is queued.
            /// </summary>
            public void Show()
            {
                if(!this.IsLoaded())
                {
                    Debug.LogWarning(string.Format("Видео реклама с псевдонимом '{0}' не загружена.",this.Settings.Alias));
                    UnityAdsWrapper.Instance.VideoShowResult.SafeInvoke(UnityAdsWrapper.Instance,new ResultEventArgs(false,string.Empty));
                    return;
                }

                m_coroutineQueue.Enqueue(this.ShowRoutine());
            }

            private IEnumerator ShowRoutine()
            {
                ShowOptions l_showOptions = new ShowOptions();
                // The SDK reports the end of playback through this callback, so VideoShowResult is
                // raised from ShowResultCallback and not when this routine ends.
                l_showOptions.resultCallback = (showResult) => this.ShowResultCallback(showResult);

                if(string.IsNullOrEmpty(this.Settings.ZoneId))
                {
                    Advertisement.Show(null, l_showOptions);
                }
                else
                {
                    Advertisement.Show(this.Settings.ZoneId, l_showOptions);
                }

                yield break;
            }

            /// <summary>
            /// Polls readiness once a second and gives up after 30 waits. l_index counts 1 to 30
            /// across the waits; if the ad is still not ready when the loop checks with l_index at
            /// 30, failure is raised, roughly 30 seconds in. If the ad is ready at any check, the
            /// loop ends with success.
            /// </summary>
            private IEnumerator LoadRoutine()
            {
                int l_index = 0;
                while(!this.IsLoaded())
                {
                    if(l_index >= 30)
                    {
                        UnityAdsWrapper.Instance.VideoLoadResult.SafeInvoke(UnityAdsWrapper.Instance,new ActionResultEventArgs(false,this.Settings.Alias,string.Empty));
                        yield break;
                    }

                    l_index++;
                    yield return new WaitForSeconds(1f);
                }
                
                UnityAdsWrapper.Instance.VideoLoadResult.SafeInvoke(UnityAdsWrapper.Instance,new ActionResultEventArgs(true,this.Settings.Alias,string.Empty));
            }

            /// <summary>
            /// Only Finished counts as success. Failed, Skipped and any other value all raise false
            /// with the same empty message, so subscribers cannot tell a skip from a failure.
            /// </summary>
            private void ShowResultCallback(ShowResult showResult)
            {
                switch (showResult)
                {
                    case ShowResult.Failed:
                        UnityAdsWrapper.Instance.VideoShowResult.SafeInvoke(UnityAdsWrapper.Instance,new ResultEventArgs(false,string.Empty));
                        break;

                    case ShowResult.Skipped:
                        UnityAdsWrapper.Instance.VideoShowResult.SafeInvoke(UnityAdsWrapper.Instance,new ResultEventArgs(false,string.Empty));
                        break;

                    case ShowResult.Finished:
                        UnityAdsWrapper.Instance.VideoShowResult.SafeInvoke(UnityAdsWrapper.Instance,new ResultEventArgs(true,string.Empty));
                        break;

                    default:
                        UnityAdsWrapper.Instance.VideoShowResult.SafeInvoke(UnityAdsWrapper.Instance,new ResultEventArgs(false,string.Empty));
                        break;
                }
            }
        }
    }
}
