/*
 * Static entry point for asset bundle work that forwards every call to the instance from
 * Singleton<AssetBundleManagerImpl>.Instance, which holds all state. Calls must come in order:
 * Initialize with settings, then DownloadAssetBundleManifest. Only once the manifest has arrived
 * can DownloadAssetBundle or DownloadAssetBundleWithDependencies be called, and only once a bundle
 * is recorded in DownloadedAssetBundles can LoadAsset or LoadAllAssets use it. Each call returns
 * operations to poll rather than results.
 */
using System.Collections.Generic;
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.AssetBundles
{
    public static class AssetBundleManager
    {
        private static AssetBundleManagerImpl Implementation
        {
            get { return Singleton<AssetBundleManagerImpl>.Instance; }
        }

        public static bool IsInitialized
        {
            get { return Implementation.IsInitialized; }
        }

        public static AssetBundleManagerSettings Settings
        {
            get { return Implementation.Settings; }
        }

        /// <summary>
        /// Returns the live queue the implementation drains, not a copy; enqueuing or dequeuing
        /// here changes what gets downloaded.
        /// </summary>
        public static Queue<IOperation> DownloadAssetBundleOperations
        {
            get { return Implementation.DownloadAssetBundleOperations; }
        }

        public static Queue<IOperation> LoadAssetOperations
        {
            get { return Implementation.LoadAssetOperations; }
        }

        public static Dictionary<string, AssetBundle> DownloadedAssetBundles
        {
            get { return Implementation.DownloadedAssetBundles; }
        }

        public static bool Initialize(AssetBundleManagerSettings settings)
        {
            return Implementation.Initialize(settings);
        }

        public static IOperation DownloadAssetBundleManifest()
        {
            return Implementation.DownloadAssetBundleManifest();
        }

        public static IOperation DownloadAssetBundle(string assetBundleName)
        {
            return Implementation.DownloadAssetBundle(assetBundleName);
        }

        public static List<IOperation> DownloadAssetBundleWithDependencies(string assetBundleName)
        {
            return Implementation.DownloadAssetBundleWithDependencies(assetBundleName);
        }

        public static IOperation LoadAsset(string assetBundleName, string assetName,
            bool withSubAssets = false)
        {
            return Implementation.LoadAsset(assetBundleName, assetName, withSubAssets);
        }

        public static IOperation LoadAllAssets(string assetBundleName)
        {
            return Implementation.LoadAllAssets(assetBundleName);
        }
    }
}
