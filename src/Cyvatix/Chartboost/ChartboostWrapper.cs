/*
 * Wraps the Chartboost SDK in a singleton. Each public request (initialize, connect, load, show)
 * is enqueued as an iterator on a CoroutineQueue, and outcomes come back through C# events, or
 * through a callback for Initialize. Initialize checks and stores settings. Connect starts the SDK
 * session and waits for didInitialize. Load and show routines look up per-alias settings, keep one
 * nested wrapper per alias and poll its flags with a timeout. The nested wrappers listen to the
 * SDK's static events for their own location and raise the outer events through Instance. A given
 * alias needs Initialize, Connect, load, then show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using Cyvatix.Core;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Cyvatix.Chartboost
{
	using Chartboost = ChartboostSDK.Chartboost;

	public class ChartboostWrapper
	{

		/// <summary>
		/// Nested wrappers raise their results on this singleton, not on the object that created
		/// them, so handlers must be attached to Instance to see SDK-driven load and show results.
		/// </summary>
		public static ChartboostWrapper Instance { get { return Singleton<ChartboostWrapper>.Instance; } }

		/// <summary>
		/// Null until Initialize passes its checks. IsInitialized reads this, and ConnectRoutine
		/// and every load and show routine dereference it, so Initialize must succeed before they
		/// run.
		/// </summary>
		private ChartboostSettings m_settings;
		/// <summary>
		/// Set only from the SDK's didInitialize result; every load and show routine fails at once
		/// while it is false.
		/// </summary>
		private bool m_connected;

		/// <summary>
		/// Holds one wrapper per alias, created on the first load and kept afterwards, including
		/// after a failure or timeout, so a later load reuses it.
		/// </summary>
		private readonly Dictionary<string, VideoWrapper> m_videoWrapers = new Dictionary<string, VideoWrapper>();
		private readonly Dictionary<string, InterstitialWrapper> m_interstitialWrappers = new Dictionary<string, InterstitialWrapper>();

		private readonly CoroutineQueue m_coroutineQueue = new CoroutineQueue();

		#region Events

		/// <summary>
		/// Raised with the alias as the second argument when a show fails early, and with
		/// string.Empty when the video wrapper reports completion (true) or dismissal (false).
		/// </summary>
		public event EventHandler<ResultEventArgs> VideoShowResult;

		public event EventHandler<ActionResultEventArgs> VideoLoadResult;

		public event EventHandler<ResultEventArgs> ConnectResult;

		public event EventHandler<ResultEventArgs> InterstitialShowResult;

		public event EventHandler<ActionResultEventArgs> InterstitialLoadResult;

		#endregion

		#region Properties

		public bool IsInitialized { get { return m_settings != null; } }

		/// <summary>
		/// Maps a configured location name to an SDK location: null or an empty string gives
		/// CBLocation.Default, and anything else goes through CBLocation.locationFromName.
		/// </summary>
		public static CBLocation ConvertLocation(string location)
		{
			if (string.IsNullOrEmpty(location)) return CBLocation.Default;
			return CBLocation.locationFromName(location);
		}

		#endregion

		/// <summary>
		/// True only if a video wrapper exists for the alias and its last cache succeeded and has
		/// not been spent by Show; a null alias throws from Dictionary.ContainsKey.
		/// </summary>
		public bool HasLoadedVideo(string alias)
		{
			if (m_videoWrapers.ContainsKey(alias))
				return m_videoWrapers[alias].IsLoaded;
			return false;
		}

		public void Initialize(ChartboostSettings settings, Action<bool> onResult = null)
		{
			m_coroutineQueue.Enqueue(InitializeRoutine(settings, onResult));
		}

		private IEnumerator InitializeRoutine(ChartboostSettings settings, Action<bool> onResult = null)
		{
			if (IsInitialized)
			{
				onResult.SafeInvoke(true);
				yield break;
			}

			// A missing AppID or AppSignature leaves m_settings null, so IsInitialized stays false
			// and Initialize can be called again.
			if (string.IsNullOrEmpty(settings.AppID))
			{
				Debug.LogWarning("Не указан идентификатор приложения 'AppID'.");
				onResult.SafeInvoke(false);
				yield break;
			}
			if (string.IsNullOrEmpty(settings.AppSignature))
			{
				Debug.LogWarning("Не указана сигнатура приложения 'AppSignature'.");
				onResult.SafeInvoke(false);
				yield break;
			}

			m_settings = settings;
			onResult.SafeInvoke(true);
		}

		public void Connect()
		{
			m_coroutineQueue.Enqueue(ConnectRoutine());
		}

		private IEnumerator ConnectRoutine()
		{
			if (m_connected)
			{
				ConnectResult.SafeInvoke(this, new ResultEventArgs(true, string.Empty));
				yield break;
			}

			// Subscribing before CreateWithAppId means a didInitialize raised during creation
			// still reaches OnConnect.
			Chartboost.didInitialize += OnConnect;
			Chartboost.CreateWithAppId(m_settings.AppID, m_settings.AppSignature);
		}

		/// <summary>
		/// Unsubscribes itself so each Connect attempt handles one didInitialize; a false result
		/// leaves m_connected false, so Connect can be retried.
		/// </summary>
		private void OnConnect(bool result)
		{
			Chartboost.didInitialize -= OnConnect;

			m_connected = result;
			ConnectResult.SafeInvoke(this, new ResultEventArgs(result, string.Empty));
		}

		#region Interstitial

		public void LoadInterstitial(string alias)
		{
			m_coroutineQueue.Enqueue(LoadInterstitialRoutine(alias));
		}

		/// <summary>
		/// Checks run in order: connection, then settings for the alias, then wrapper state. Each
		/// early failure raises InterstitialLoadResult with success false and returns.
		/// </summary>
		private IEnumerator LoadInterstitialRoutine(string alias)
		{
			if (!m_connected)
			{
				Debug.LogWarning("Подключение не было выполнено.");
				InterstitialLoadResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
				yield break;
			}

			var l_interstitialSettings = m_settings.Interstitials.Find(x => x.Alias == alias);
			if (l_interstitialSettings == null)
			{
				Debug.LogWarning(string.Format("Настройки для рекламы с псевдонимом {0} не найдены", alias));
				InterstitialLoadResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
				yield break;
			}

			InterstitialWrapper l_wrapper;
			// A new wrapper is registered before Load, and Load may raise InterstitialLoadResult
			// at once if the SDK already holds an interstitial for the location.
			if (!m_interstitialWrappers.ContainsKey(alias))
			{
				l_wrapper = new InterstitialWrapper(l_interstitialSettings);
				m_interstitialWrappers.Add(alias, l_wrapper);
				l_wrapper.Load();
			}
			else
			{
				l_wrapper = m_interstitialWrappers[alias];
				if (!l_wrapper.IsLoaded)
				{
					l_wrapper.Load();
				}
				else
				{
					InterstitialLoadResult.SafeInvoke(this, new ActionResultEventArgs(true, alias, string.Empty));
				}
			}

			// Poll once per second until loaded or failed; after 5 unsuccessful checks, about five
			// seconds, report a timeout. The wrapper stays registered, so its own cache event can
			// still report later.
			int l_index = 0;
			// A failure ends the loop without a further event because the wrapper's fail handler
			// has already raised one; a success is likewise reported by the wrapper.
			while (!l_wrapper.IsLoaded && !l_wrapper.IsFailed)
			{
				if (l_index >= 5)
				{
					string l_message = string.Format("Истекло время ожидания загрузки видео рекламы {0}", l_wrapper.Settings.Alias);
					InterstitialLoadResult.SafeInvoke(Instance, new ActionResultEventArgs(false, l_wrapper.Settings.Alias, l_message));
					yield break;
				}
				++l_index;
				yield return new WaitForSeconds(1f);
			}
		}

		public void ShowInterstitial(string alias)
		{
			m_coroutineQueue.Enqueue(ShowInterstitialRoutine(alias));
		}

		/// <summary>
		/// Success is not reported here; the wrapper's display or dismiss handler raises
		/// InterstitialShowResult after the SDK responds. An alias removed from the settings fails
		/// even if its wrapper is loaded, since the settings check comes first.
		/// </summary>
		private IEnumerator ShowInterstitialRoutine(string alias)
		{
			if (!m_connected)
			{
				Debug.LogWarning("Подключение не было выполнено.");
				InterstitialShowResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
				yield break;
			}

			var l_interstitialSettings = m_settings.Interstitials.Find(x => x.Alias == alias);
			if (l_interstitialSettings == null)
			{
				Debug.LogWarning(string.Format("Настройки для рекламы с псевдонимом {0} не найдены", alias));
				InterstitialShowResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
				yield break;
			}

			if (m_interstitialWrappers.ContainsKey(alias))
			{
				var l_wrapper = m_interstitialWrappers[alias];
				if (l_wrapper.IsLoaded)
				{
					l_wrapper.Show();
					yield break;
				}
			}

			Debug.LogWarning(string.Format("Реклама с псевдонимом ещё {0} не загружена.", alias));
			InterstitialShowResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
		}

		#endregion

		#region Video

		public void LoadVideo(string alias)
		{
			m_coroutineQueue.Enqueue(LoadVideoRoutine(alias));
		}

		/// <summary>
		/// Follows the same steps as LoadInterstitialRoutine but with VideoWrapper, the video
		/// dictionary, VideoLoadResult and a longer timeout.
		/// </summary>
		private IEnumerator LoadVideoRoutine(string alias)
		{
			if (!m_connected)
			{
				Debug.LogWarning("Подключение не было выполнено.");
				VideoLoadResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
				yield break;
			}

			var l_videoSettings = m_settings.Videos.Find(x => x.Alias == alias);
			if (l_videoSettings == null)
			{
				Debug.LogWarning(string.Format("Настройки для видео рекламы с псевдонимом {0} не найдены", alias));
				VideoLoadResult.SafeInvoke(this, new ActionResultEventArgs(false, alias, string.Empty));
				yield break;
			}

			VideoWrapper l_wrapper;
			if (!m_videoWrapers.ContainsKey(alias))
			{
				l_wrapper = new VideoWrapper(l_videoSettings);
				m_videoWrapers.Add(alias, l_wrapper);
				l_wrapper.Load();
			}
			else
			{
				l_wrapper = m_videoWrapers[alias];
				if (!l_wrapper.IsLoaded)
				{
					l_wrapper.Load();
				}
				else
				{
					VideoLoadResult.SafeInvoke(this, new ActionResultEventArgs(true, alias, string.Empty));
				}
			}

			// Worked count: l_index goes from 0 to 29 with a one-second wait after each check, so
			// the timeout fires on the 31st check, after about 30 seconds.
			int l_index = 0;
			while (!l_wrapper.IsLoaded && !l_wrapper.IsFailed)
			{
				if (l_index >= 30)
				{
					string l_message = string.Format("Истекло время ожидания загрузки видео рекламы {0}", l_wrapper.Settings.Alias);
					VideoLoadResult.SafeInvoke(Instance, new ActionResultEventArgs(false, l_wrapper.Settings.Alias, l_message));
					yield break;
				}
				++l_index;
				yield return new WaitForSeconds(1f);
			}
		}

		public void ShowVideo(string alias)
		{
			m_coroutineQueue.Enqueue(ShowVideoRoutine(alias));
		}

		/// <summary>
		/// Mirrors ShowInterstitialRoutine; a successful show is reported later by VideoWrapper
		/// through VideoShowResult.
		/// </summary>
		private IEnumerator ShowVideoRoutine(string alias)
		{
			if (!m_connected)
			{
				Debug.LogWarning("Подключение не было выполнено.");
				VideoShowResult.SafeInvoke(this, new ResultEventArgs(false, alias));
				yield break;
			}

			var l_videoSettings = m_settings.Videos.Find(x => x.Alias == alias);
			if (l_videoSettings == null)
			{
				Debug.LogWarning(string.Format("Настройки для видео рекламы с псевдонимом {0} не найдены", alias));
				VideoShowResult.SafeInvoke(this, new ResultEventArgs(false, alias));
				yield break;
			}

			if (m_videoWrapers.ContainsKey(alias))
			{
				var l_wrapper = m_videoWrapers[alias];
				if (l_wrapper.IsLoaded)
				{
					l_wrapper.Show();
					yield break;
				}
			}

			Debug.LogWarning(string.Format("Видео с псевдонимом ещё {0} не загружено.", alias));
			VideoShowResult.SafeInvoke(this, new ResultEventArgs(false, alias));
		}

		#endregion

		#region Internal classes

		/// <summary>
		/// Tracks one rewarded-video location. IsLoaded is set by a successful cache or by an SDK
		/// that already has a video, and cleared by Show or a failed load.
		/// </summary>
		private class VideoWrapper
		{

			#region Properties

			public bool IsLoaded { get; private set; }

			/// <summary>
			/// Set when the SDK reports the last requested load failed.
			/// </summary>
			public bool IsFailed { get; private set; }

			public ChartboostAdsObject Settings { get; private set; }

			#endregion

			private CBLocation m_location;

			public VideoWrapper(ChartboostAdsObject settings)
			{
				Settings = settings;

				m_location = ConvertLocation(Settings.Location);
			}

			public void Load()
			{
				// If the SDK already holds a video for the location, success is reported at once
				// and no handlers are attached.
				if (Chartboost.hasRewardedVideo(m_location))
				{
					IsLoaded = true;
					Instance.VideoLoadResult.SafeInvoke(this, new ActionResultEventArgs(true, Settings.Alias, string.Empty));
					return;
				}

				// Handlers are attached once, before the cache call so a callback raised during
				// that call is not lost.
				IsFailed = false;
				// Removing before adding keeps a single subscription when Load is called again
				// before a callback, since removing an absent handler is a no-op.
				Chartboost.didCacheRewardedVideo -= OnCacheRewardedVideo;
				Chartboost.didFailToLoadRewardedVideo -= OnFailToLoadRewardedVideo;
				Chartboost.didCacheRewardedVideo += OnCacheRewardedVideo;
				Chartboost.didFailToLoadRewardedVideo += OnFailToLoadRewardedVideo;
				Chartboost.cacheRewardedVideo(m_location);
			}

			/// <summary>
			/// Whichever of completion or dismissal first arrives for this location unsubscribes
			/// both handlers and reports the show result.
			/// </summary>
			public void Show()
			{
				Chartboost.didCompleteRewardedVideo += OnCompleteRewardedVideo;
				Chartboost.didDismissRewardedVideo += OnDismissRewardedVideo;
				// A shown video is spent; the next show needs a new cache.
				IsLoaded = false;
				Chartboost.showRewardedVideo(m_location);
			}

			private void OnDismissRewardedVideo(CBLocation location)
			{
				if (location == m_location)
				{
					Chartboost.didCompleteRewardedVideo -= OnCompleteRewardedVideo;
					Chartboost.didDismissRewardedVideo -= OnDismissRewardedVideo;
					Instance.VideoShowResult.SafeInvoke(Instance, new ResultEventArgs(false, string.Empty));
				}
			}

			/// <summary>
			/// The reward count is not passed on; only success true reaches VideoShowResult.
			/// </summary>
			private void OnCompleteRewardedVideo(CBLocation location, int rewardCount)
			{
				if (location == m_location)
				{
					Chartboost.didCompleteRewardedVideo -= OnCompleteRewardedVideo;
					Chartboost.didDismissRewardedVideo -= OnDismissRewardedVideo;
					Instance.VideoShowResult.SafeInvoke(Instance, new ResultEventArgs(true, string.Empty));
				}
			}

			private void OnDisplayRewardedVideo(CBLocation location)
			{
				if (location == m_location)
				{
					Chartboost.didDisplayRewardedVideo -= OnDisplayRewardedVideo;
					Instance.VideoShowResult.SafeInvoke(Instance, new ResultEventArgs(true, string.Empty));
				}
			}

			/// <summary>
			/// SDK events are static and shared by all wrappers, so each handler checks the
			/// location and stays subscribed when the event belongs to another one.
			/// </summary>
			private void OnCacheRewardedVideo(CBLocation location)
			{
				if (location == m_location)
				{
					IsLoaded = true;

					Chartboost.didCacheRewardedVideo -= OnCacheRewardedVideo;
					Chartboost.didFailToLoadRewardedVideo -= OnFailToLoadRewardedVideo;
					Instance.VideoLoadResult.SafeInvoke(Instance, new ActionResultEventArgs(true, Settings.Alias, string.Empty));
				}
			}

			/// <summary>
			/// Setting IsFailed ends the polling loop in LoadVideoRoutine, and the SDK error's text
			/// becomes the event message.
			/// </summary>
			private void OnFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
			{
				if (location == m_location)
				{
					IsLoaded = false;
					IsFailed = true;

					Chartboost.didCacheRewardedVideo -= OnCacheRewardedVideo;
					Chartboost.didFailToLoadRewardedVideo -= OnFailToLoadRewardedVideo;
					Instance.VideoLoadResult.SafeInvoke(Instance, new ActionResultEventArgs(false, Settings.Alias, error.ToString()));
				}
			}
		}

		/// <summary>
		/// Same load cycle as VideoWrapper, for interstitials. A show counts as successful when the
		/// SDK displays the ad, and dismissal before display reports false.
		/// </summary>
		private class InterstitialWrapper
		{

			#region Properties

			public ChartboostAdsObject Settings { get; private set; }

			public bool IsLoaded { get; private set; }

			public bool IsFailed { get; private set; }

			#endregion

			CBLocation m_location;

			public InterstitialWrapper(ChartboostAdsObject l_interstitialSettings)
			{
				Settings = l_interstitialSettings;

				m_location = ConvertLocation(Settings.Location);
			}

			public void Load()
			{
				if (Chartboost.hasInterstitial(m_location))
				{
					IsLoaded = true;
					Instance.InterstitialLoadResult.SafeInvoke(Instance, new ActionResultEventArgs(true, Settings.Alias, string.Empty));
					return;
				}

				// IsFailed is reset only on the path that starts a new cache, so the polling loop
				// waits for this attempt's result.
				IsFailed = false;
				Chartboost.didCacheInterstitial -= OnCacheInterstitial;
				Chartboost.didFailToLoadInterstitial -= OnFailToLoadInterstitial;
				Chartboost.didCacheInterstitial += OnCacheInterstitial;
				Chartboost.didFailToLoadInterstitial += OnFailToLoadInterstitial;
				Chartboost.cacheInterstitial(m_location);
			}

			private void OnFailToLoadInterstitial(CBLocation location, CBImpressionError error)
			{
				if (m_location == location)
				{
					IsLoaded = false;
					IsFailed = true;

					Chartboost.didCacheInterstitial -= OnCacheInterstitial;
					Chartboost.didFailToLoadInterstitial -= OnFailToLoadInterstitial;
					Instance.InterstitialLoadResult.SafeInvoke(Instance, new ActionResultEventArgs(false, Settings.Alias, error.ToString()));
				}
			}

			private void OnCacheInterstitial(CBLocation location)
			{
				if (m_location == location)
				{
					IsLoaded = true;

					Chartboost.didCacheInterstitial -= OnCacheInterstitial;
					Chartboost.didFailToLoadInterstitial -= OnFailToLoadInterstitial;
					Instance.InterstitialLoadResult.SafeInvoke(Instance, new ActionResultEventArgs(true, Settings.Alias, string.Empty));
				}

			}

			/// <summary>
			/// IsLoaded is cleared before showing, so a later ShowInterstitial fails until another
			/// load caches a new ad.
			/// </summary>
			public void Show()
			{
				Chartboost.didDisplayInterstitial += OnDisplayInterstitial;
				Chartboost.didDismissInterstitial += OnDismissInterstitial;
				IsLoaded = false;
				Chartboost.showInterstitial(m_location);
			}

			private void OnDismissInterstitial(CBLocation location)
			{
				if (m_location == location)
				{
					Chartboost.didDismissInterstitial -= OnDismissInterstitial;
					Chartboost.didDisplayInterstitial -= OnDisplayInterstitial;
					Instance.InterstitialShowResult.SafeInvoke(Instance, new ResultEventArgs(false, string.Empty));
				}
			}

			private void OnDisplayInterstitial(CBLocation location)
			{
				if (m_location == location)
				{
					Chartboost.didDismissInterstitial -= OnDismissInterstitial;
					Chartboost.didDisplayInterstitial -= OnDisplayInterstitial;
					Instance.InterstitialShowResult.SafeInvoke(Instance, new ResultEventArgs(true, string.Empty));
				}
			}

		}

		#endregion
	}
}
