/*
 * Wraps an asynchronous load from an already loaded AssetBundle. Each constructor stores in
 * StartFunc which load to issue: all assets, all of a type, or one named asset with or without
 * sub-assets and optionally by type. Start launches Update, which issues the request and waits on
 * it. IsDone and Progress are read straight from that request, and callers take the loaded objects
 * from AssetBundleRequest.
 */
using System;
using System.Collections;
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.AssetBundles
{
	public class LoadAssetOperation : IOperation
	{
		public LoadAssetOperation(AssetBundle assetBundle)
		{
            StartFunc = () => assetBundle.LoadAllAssetsAsync();
		}

		public LoadAssetOperation(AssetBundle assetBundle, Type type)
		{
            StartFunc = () => assetBundle.LoadAllAssetsAsync(type);
		}

		public LoadAssetOperation(AssetBundle assetBundle, string assetName, bool withSubAssets = false)
		{
            if (withSubAssets)
                StartFunc = () => assetBundle.LoadAssetWithSubAssetsAsync(assetName);
            else
                StartFunc = () => assetBundle.LoadAssetAsync(assetName);
		}

		public LoadAssetOperation(AssetBundle assetBundle, string assetName, Type type, bool withSubAssets = false)
		{
            if (withSubAssets)
                StartFunc = () => assetBundle.LoadAssetWithSubAssetsAsync(assetName, type);
            else
                StartFunc = () => assetBundle.LoadAssetAsync(assetName, type);
        }

        public bool IsStarted { get; set; }

		/// <summary>
		/// Before Update issues the request, this reports not done and Progress reports zero.
		/// </summary>
		public bool IsDone { get { return AssetBundleRequest == null ? false : AssetBundleRequest.isDone; } }

		/// <summary>
		/// Always reports success; a missing asset shows up only as a null result on
		/// AssetBundleRequest.
		/// </summary>
		public bool IsError
		{
            get { return false; }
        }

        public string ErrorMessage
        {
            get { return string.Empty; }
        }

		public float Progress { get { return AssetBundleRequest == null ? 0.0f : AssetBundleRequest.progress; } }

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

        private Func<AssetBundleRequest> StartFunc { get; set; }

        public AssetBundleRequest AssetBundleRequest { get; private set; }

		private IEnumerator Update()
		{
            IsStarted = true;
		    // The request is created on the coroutine's first step, so a poller sees IsDone false
		    // until then.
		    AssetBundleRequest = StartFunc();
			
            while (!AssetBundleRequest.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

            IsStarted = false;
			yield return null;
		}
	}
}
