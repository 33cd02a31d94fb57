using System;
using System.Collections;
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.AssetBundles
{
	public class DownloadAssetBundleOperation : IOperation
	{
		public DownloadAssetBundleOperation(string url, int version)
		{
		    StartFunc = () => WWW.LoadFromCacheOrDownload(url, version);
		}

		public DownloadAssetBundleOperation(string url, int version, uint crc)
        {
            StartFunc = () => WWW.LoadFromCacheOrDownload(url, version, crc);
        }

		public DownloadAssetBundleOperation(string url, Hash128 hash, uint crc)
        {
            StartFunc = () => WWW.LoadFromCacheOrDownload(url, hash, crc);
        }

		public bool IsStarted { get; set; }
		public bool IsDone { get; private set; }

		public bool IsError
		{
			get { return !string.IsNullOrEmpty(ErrorMessage); }
		}

		public string ErrorMessage { get; private set; }

		public float Progress { get; private set; }

		public void Start()
		{
            if (IsDone)
            {
                Debug.LogWarning("Операция уже завершена.");
                return;
            }

            if (IsStarted)
            {
                Debug.LogWarning("Операция уже запущена.");
                return;
            }

            CoroutineManager.LaunchCoroutine(Update());
		}

	    private Func<WWW> StartFunc { get; set; }

        public AssetBundle AssetBundle { get; private set; }

        /// <summary>
        /// Set by the manager after construction, it becomes the key in DownloadedAssetBundles, so
        /// it must match the name later passed to LoadAsset.
        /// </summary>
        public string AssetBundleName { get; set; }

		private IEnumerator Update()
		{
		    IsStarted = true;
			using (WWW l_www = StartFunc())
			{
				while (!l_www.isDone)
				{
					Progress = l_www.progress;
					
                    yield return new WaitForEndOfFrame();
				}
				
				IsDone = true;
				ErrorMessage = l_www.error;
			    Progress = 1.0f;

			    // On error, AssetBundle stays null and only ErrorMessage is set.
			    if (string.IsNullOrEmpty(l_www.error))
			    {
			        AssetBundle = l_www.assetBundle;
			    }
			}
			
		    IsStarted = false;
		    yield return null;
		}
	}
}
