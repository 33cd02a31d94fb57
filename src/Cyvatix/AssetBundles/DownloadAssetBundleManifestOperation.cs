using System;
using System.Collections;
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.AssetBundles
{
	public class DownloadAssetBundleManifestOperation : IOperation
	{
		public DownloadAssetBundleManifestOperation(string url, int version)
		{
		    StartFunc = () => WWW.LoadFromCacheOrDownload(url, version);
		}

		public DownloadAssetBundleManifestOperation(string url, int version, uint crc)
        {
            StartFunc = () => WWW.LoadFromCacheOrDownload(url, version, crc);
        }

		public DownloadAssetBundleManifestOperation(string url, Hash128 hash, uint crc)
        {
            StartFunc = () => WWW.LoadFromCacheOrDownload(url, hash, crc);
        }

		public bool IsStarted { get; set; }
		public bool IsDone { get; private set; }

		public bool IsError
		{
			// A null or empty error string from WWW counts as success.
			get { return !string.IsNullOrEmpty(ErrorMessage); }
		}

		public string ErrorMessage { get; private set; }

		public float Progress { get; private set; }

		public void Start()
		{
            // IsStarted is true only while Update runs. IsDone is checked first, so a finished
            // operation cannot be restarted.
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

        public AssetBundleManifest AssetBundleManifest { get; private set; }
		
		private IEnumerator Update()
		{
		    IsStarted = true;
		    
			// Disposing the WWW at the end of the block releases the request. The manifest bundle
			// is unloaded once the manifest is taken out of it; the manifest itself stays.
			using (WWW l_www = StartFunc())
			{
				while (!l_www.isDone)
				{
					Progress = l_www.progress;
					
                    yield return new WaitForEndOfFrame();
				}
				
				IsDone = true;
				// Progress is forced to 1 even on failure, so it cannot show success on its own.
				ErrorMessage = l_www.error;
			    Progress = 1.0f;

			    if (string.IsNullOrEmpty(l_www.error))
			    {
			        // "AssetBundleManifest" is the name Unity gives the manifest object inside the
			        // manifest bundle. A missing asset or failed cast leaves AssetBundleManifest
			        // null without setting an error.
			        UnityEngine.Object l_asset = l_www.assetBundle.LoadAsset("AssetBundleManifest");
			        if (l_asset != null)
			        {
			            AssetBundleManifest = l_asset as AssetBundleManifest;
			        }
			        l_www.assetBundle.Unload(false);
			    }
			}

		    IsStarted = false;
		    
		    yield return null;
		}
	}
}
