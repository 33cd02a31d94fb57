/*
 * Loads and shows interstitial ads, switching between the AdMob and Chartboost wrappers by a flag.
 * A load attaches a one-shot result handler to the current network. Success queues the caller's
 * callback onto the main thread, while failure flips the flag and loads from the other network,
 * repeating while loads keep failing. A show also flips the flag afterwards.
 */
using Cyvatix.AdMobWrapper;
using Cyvatix.Chartboost;
using Cyvatix.Core;
using System;

public class InterstitialController
{
    private const string CROSS_PROMO = "CrossPromo";
    private const string INTERSTITIAL = "Interstitial";

    private Action m_callback;
    /// <summary>
    /// true selects AdMob, false selects Chartboost.
    /// </summary>
    private bool m_currentWrapper = true;

    public InterstitialController()
    {
        ChartboostWrapper.Instance.Connect();
    }

    public void LoadCrossPromo()
    {
        AdMobWrapper.Instance.LoadInterstitial(CROSS_PROMO);
    }

    /// <summary>
    /// Each call attaches one handler, once; it removes itself when a result for INTERSTITIAL
    /// arrives.
    /// </summary>
    public void LoadInterstitial(Action callback = null)
    {
        // Overwritten on each call; retries pass m_callback back in, so the original callback
        // survives network switches.
        m_callback = callback;

        if (m_currentWrapper)
        {
            // Removing before adding keeps a single subscription even if a load is requested twice
            // before its result arrives.
            AdMobWrapper.Instance.InterstitialLoadResult -= AdMobInterstitialLoadResult;
            AdMobWrapper.Instance.InterstitialLoadResult += AdMobInterstitialLoadResult;

            AdMobWrapper.Instance.LoadInterstitial(INTERSTITIAL);
        }
        else
        {
            ChartboostWrapper.Instance.InterstitialLoadResult -= ChartboostInterstitialLoadResult;
            ChartboostWrapper.Instance.InterstitialLoadResult += ChartboostInterstitialLoadResult;

            ChartboostWrapper.Instance.LoadInterstitial(INTERSTITIAL);
        }
    }

    private void ChartboostInterstitialLoadResult(object sender, ActionResultEventArgs e)
    {
        // Results for other aliases, such as CROSS_PROMO, leave the handler attached.
        if (e.Alias == INTERSTITIAL)
        {
            ChartboostWrapper.Instance.InterstitialLoadResult -= ChartboostInterstitialLoadResult;

            if (e.Success)
            {
                Game.Assistants.MainThreadAssistant.Instance.Enqueue(() =>
                {
                    m_callback.SafeInvoke();
                });
            }
            else
            {
                // Unlike the AdMob path, this switch and retry run on the thread that raised the
                // event, not through the main-thread queue.
                m_currentWrapper = !m_currentWrapper;

                LoadInterstitial(m_callback);
            }
        }
    }

    private void AdMobInterstitialLoadResult(object sender, ActionResultEventArgs e)
    {
        if (e.Alias == INTERSTITIAL)
        {
            AdMobWrapper.Instance.InterstitialLoadResult -= AdMobInterstitialLoadResult;

            if (e.Success)
            {
                Game.Assistants.MainThreadAssistant.Instance.Enqueue(() =>
                {
                    m_callback.SafeInvoke();
                });
            }
            else
            {
                Game.Assistants.MainThreadAssistant.Instance.Enqueue(() =>
                {
                    m_currentWrapper = !m_currentWrapper;

                    LoadInterstitial(m_callback);
                });
            }
        }
    }

    public void ShowInterstitial()
    {
        if (m_currentWrapper)
        {
            AdMobWrapper.Instance.ShowInterstitial(INTERSTITIAL);
        }
        else
        {
            ChartboostWrapper.Instance.ShowInterstitial(INTERSTITIAL);
        }

        // Example: a show from AdMob sets the flag to false, so the next LoadInterstitial
        // subscribes to and loads from Chartboost.
        m_currentWrapper = !m_currentWrapper;
    }

    public void ShowInterstitialOrCrossPromo()
    {
        // Priority is AdMob cross-promo, then AdMob interstitial, then Chartboost, which is asked
        // to show without a load check.
        if (AdMobWrapper.Instance.IsInterstitialLoaded(CROSS_PROMO))
        {
            AdMobWrapper.Instance.ShowInterstitial(CROSS_PROMO);
        }
        else if (AdMobWrapper.Instance.IsInterstitialLoaded(INTERSTITIAL))
        {
            AdMobWrapper.Instance.ShowInterstitial(INTERSTITIAL);
        }
        else
        {
            ChartboostWrapper.Instance.ShowInterstitial(INTERSTITIAL);
        }
    }
}
