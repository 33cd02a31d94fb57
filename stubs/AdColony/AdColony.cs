// Stand-in for the AdColony plugin (2.x): the configured zones become available on the frame after Configure while
// online; a shown video plays through, a V4VC one pays its reward, and the zone refills.
using System.Collections.Generic;
using UnityEngine;

public class AdColonyAd
{
    public string zoneID;
}

public static class AdColony
{
    public delegate void VideoStartedDelegate();
    public delegate void VideoFinishedDelegate(bool adShown);
    public delegate void VideoFinishedWithInfoDelegate(AdColonyAd ad);
    /// <summary>
    /// In this stub the reward is always "Reward" with amount 1; the plugin reports the zone's
    /// configured reward.
    /// </summary>
    public delegate void V4VCResultDelegate(bool success, string name, int amount);
    public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);

    public static VideoStartedDelegate OnVideoStarted;
    public static VideoFinishedDelegate OnVideoFinished;
    public static VideoFinishedWithInfoDelegate OnVideoFinishedWithInfo;
    public static V4VCResultDelegate OnV4VCResult;
    public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;

    private static readonly HashSet<string> s_available = new HashSet<string>();

    /// <summary>Zones shown, in order (stand-in only, for the host and tests).</summary>
    public static readonly List<string> Shown = new List<string>();

    static AdColony()
    {
        Host.Resetting += () =>
        {
            s_available.Clear();
            Shown.Clear();
            OnVideoStarted = null;
            OnVideoFinished = null;
            OnVideoFinishedWithInfo = null;
            OnV4VCResult = null;
            OnAdAvailabilityChange = null;
        };
    }

    private static void MakeAvailable(string zoneId)
    {
        Host.NextFrame(() =>
        {
            if (!Host.IsOnline) return;
            s_available.Add(zoneId);
            if (OnAdAvailabilityChange != null) OnAdAvailabilityChange(true, zoneId);
        });
    }

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        if (string.IsNullOrEmpty(appId)) return;
        foreach (var zoneId in zoneIds) MakeAvailable(zoneId);
    }

    public static bool IsVideoAvailable(string zoneId)
    {
        return s_available.Contains(zoneId);
    }

    private static void Play(string zoneId, bool v4vc)
    {
        if (!s_available.Remove(zoneId)) return;
        Shown.Add(zoneId);
        Host.NextFrame(() =>
        {
            if (OnVideoStarted != null) OnVideoStarted();
            if (v4vc && OnV4VCResult != null) OnV4VCResult(true, "Reward", 1);
            if (OnVideoFinished != null) OnVideoFinished(true);
            if (OnVideoFinishedWithInfo != null) OnVideoFinishedWithInfo(new AdColonyAd { zoneID = zoneId });
            MakeAvailable(zoneId);
        });
    }

    /// <summary>
    /// popupResult is ignored here, so no result popup ever appears, unlike the plugin, which can
    /// show one when it is true.
    /// </summary>
    public static void ShowV4VC(bool popupResult, string zoneId)
    {
        Play(zoneId, true);
    }

    public static void ShowVideoAd(string zoneId)
    {
        Play(zoneId, false);
    }
}
