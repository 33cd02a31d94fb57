/*
 * Rotates rewarded videos across three ad wrappers chosen by an index: 0 for Unity Ads, 1 for
 * AdColony, 2 for Chartboost. The constructor subscribes to each wrapper's connect and show
 * results and connects them all; a successful connect queues a video load on the main thread.
 * ShowVideo stores the reward, shows from the current wrapper and advances the index. A successful
 * show result from any wrapper queues the stored reward onto the main thread.
 */
using Game.Assistants;
using Cyvatix.Chartboost;
using Cyvatix.Core;
using System;
using Cyvatix.UnityAdsWrapper;
using Cyvatix.WebServices;

public class VideoController
{
    private const string REWARDED_VIDEO = "rewardedVideo";

    private Action m_reward;
    /// <summary>
    /// Starts at 0, so the first video comes from Unity Ads.
    /// </summary>
    private int m_currentWrapper;

    public VideoController()
    {
        UnityAdsWrapper.Instance.VideoShowResult += UnityAdsVideoShowResult;
        UnityAdsWrapper.Instance.ConnectResult += UnityAdsConnectResult;
        UnityAdsWrapper.Instance.Connect();

        AdColonyWrapper.Instance.VideoShowResult += AdColonyVideoShowResult;
        AdColonyWrapper.Instance.ConnectResult += AdColonyConnectResult;
        AdColonyWrapper.Instance.Connect();

        ChartboostWrapper.Instance.VideoShowResult += ChartboostVideoShowResult;
        ChartboostWrapper.Instance.ConnectResult += ChartboostConnectResult;
        ChartboostWrapper.Instance.Connect();
    }

    /// <summary>
    /// Detaches the same six handlers the constructor attached.
    /// </summary>
    ~VideoController()
    {
        UnityAdsWrapper.Instance.VideoShowResult -= UnityAdsVideoShowResult;
        UnityAdsWrapper.Instance.ConnectResult -= UnityAdsConnectResult;

        AdColonyWrapper.Instance.VideoShowResult -= AdColonyVideoShowResult;
        AdColonyWrapper.Instance.ConnectResult -= AdColonyConnectResult;

        ChartboostWrapper.Instance.VideoShowResult -= ChartboostVideoShowResult;
        ChartboostWrapper.Instance.ConnectResult -= ChartboostConnectResult;
    }

    public bool HaveVideo
    {
        get
        {
            switch (m_currentWrapper)
            {
                case 0:
                    return UnityAdsWrapper.Instance.HasLoadedVideo(REWARDED_VIDEO);
                case 1:
                    return AdColonyWrapper.Instance.HasLoadedVideo(REWARDED_VIDEO);
                case 2:
                    return ChartboostWrapper.Instance.HasLoadedVideo(REWARDED_VIDEO);
                // Indexes outside 0 to 2 report no video.
                default:
                    return false;
            }
        }
    }

    public void ShowVideo(Action callback)
    {
        // Only the latest callback is kept; a show result invokes whichever reward was stored
        // last.
        m_reward = callback;
        switch (m_currentWrapper)
        {
            case 0:
                UnityAdsWrapper.Instance.ShowVideo(REWARDED_VIDEO);

                break;
            case 1:
                AdColonyWrapper.Instance.ShowVideo(REWARDED_VIDEO);

                break;
            case 2:
                ChartboostWrapper.Instance.ShowVideo(REWARDED_VIDEO);

                break;
            // An out-of-range index falls back to Unity Ads.
            default:
                UnityAdsWrapper.Instance.ShowVideo(REWARDED_VIDEO);

                break;
        }

        // The current wrapper is asked to show without checking HaveVideo, and the index advances
        // either way.
        NextWrapper();
    }

    public void NextWrapper()
    {
        // Trace from 0: step to 1; if AdColony has no video, recurse and step to 2; if Chartboost
        // has none either, recurse and reset to 0. The reset to 0 is never checked, and since each
        // level raises the index there are at most two nested calls.
        if (m_currentWrapper < 2)
        {
            m_currentWrapper++;
            if (!HaveVideo)
                NextWrapper();
        }
        else
            m_currentWrapper = 0;
    }

    #region Unity
    private void UnityAdsConnectResult(object sender, ResultEventArgs e)
    {
        if (e.Success)
        {
            MainThreadAssistant.Instance.Enqueue(() =>
            {
                // Queued so the load runs on the main thread, whatever thread raised the connect
                // result.
                UnityAdsWrapper.Instance.LoadVideo(REWARDED_VIDEO);
            });
        }
    }

    private void UnityAdsVideoShowResult(object sender, ResultEventArgs e)
    {
        if (e.Success)
        {
            MainThreadAssistant.Instance.Enqueue(() =>
            {
                // A failed show queues nothing, so no reward is given.
                m_reward();
            });
        }
    }
    #endregion

    private void ChartboostConnectResult(object sender, ResultEventArgs e)
    {
        if (e.Success)
        {
            MainThreadAssistant.Instance.Enqueue(() =>
            {
                ChartboostWrapper.Instance.LoadVideo(REWARDED_VIDEO);
            });
        }
    }

    private void ChartboostVideoShowResult(object sender, ResultEventArgs e)
    {
        if (e.Success)
        {
            MainThreadAssistant.Instance.Enqueue(() =>
            {
                m_reward();
            });
        }
    }

    private void AdColonyConnectResult(object sender, ResultEventArgs e)
    {
        if (e.Success)
        {
            MainThreadAssistant.Instance.Enqueue(() =>
            {
                AdColonyWrapper.Instance.LoadVideo(REWARDED_VIDEO);
            });
        }
    }

    private void AdColonyVideoShowResult(object sender, ResultEventArgs e)
    {
        if (e.Success)
        {
            MainThreadAssistant.Instance.Enqueue(() =>
            {
                m_reward();
            });
        }
    }
}
