/*
 * Exposes ad calls through a global singleton, but the ad methods here do nothing beyond one log
 * line or return fixed values. Only the private music helpers act, through Audio.Instance.
 */
using Cyvatix.Core;
using UnityEngine;

public class AppodealController : SingletonGlobal<AppodealController>
{
	public void InitializeAppodeal()
	{
	}

	public void onVideoFailedToLoad()
	{
	}

	public void onVideoShown()
	{
		Debug.Log("VideoShown");
	}

	public void onVideoClosed()
	{
	}

	public void onVideoClicked()
	{
	}

	public void onVideoFinished()
	{
	}

	public void onVideoLoaded()
	{
	}

	public bool IsVideoInterstitialLoaded()
	{
		return false;
	}

	public void LoadVideoInterstitial()
	{
	}

	public bool ShowVideoInterstitial(bool skipCheck = false)
	{
		return false;
	}

	public void ShowBanner()
	{
	}

	public void HideBanner()
	{
	}

	public bool IsInterstitialLoaded()
	{
		return false;
	}

	/// <summary>
	/// Reports true without showing anything, while the load checks and ShowVideoInterstitial
	/// report false.
	/// </summary>
	public bool ShowInterstitial()
	{
		return true;
	}

	private void ResumeMusic()
	{
		// With no Audio instance, the helper returns without doing anything.
		Audio audio = Audio.Instance;

		if (audio == null)
		{
			return;
		}

		audio.PlayMusic();
	}

	private void StopMusic()
	{
		Debug.Log("Приостановили музыку.");

		Audio audio = Audio.Instance;

		if (audio == null)
		{
			return;
		}

		audio.StopMusic();
	}
}
