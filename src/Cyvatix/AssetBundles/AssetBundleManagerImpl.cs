/*
 * Queues asset bundle downloads and asset loads and drives them with named coroutines through
 * CoroutineManager. A manifest, downloaded first, supplies bundle names, variants, hashes and
 * dependencies. Download requests are enqueued, and UpdateDownloadAssetBundleOperations starts and
 * finishes them one at a time, recording each bundle in m_downloadedAssetBundles. LoadAsset and
 * LoadAllAssets build load operations from those bundles, which a second queue processes the same
 * way. In simulation mode every request becomes a DummyOperation and no manifest or bundles are
 * used.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.AssetBundles
{
    public class AssetBundleManagerImpl
    {
        /// <summary>
        /// These names are checked with IsCoroutineLaunched before launching, so a request does not
        /// start a second loop while CoroutineManager reports one under the same name.
        /// </summary>
        private const string DOWNLOAD_ASSET_BUNDLE_MANIFEST = "DownloadAssetBundleManifest";
        private const string UPDATE_DOWNLOAD_ASSET_BUNDLE_OPERATIONS = "UpdateDownloadAssetBundleOperationsCoroutine";
        private const string UPDATE_LOAD_ASSET_OPERATIONS = "UpdateLoadAssetOperations";
        
        /// <summary>
        /// Pending downloads in request order; only the head is started and polled, so downloads
        /// run one after another.
        /// </summary>
        private Queue<IOperation> m_downloadAssetBundleOperations = new Queue<IOperation>();

        private Queue<IOperation> m_loadAssetOperations = new Queue<IOperation>();

        /// <summary>
        /// Main bundles are keyed by the name given to the request, not the resolved manifest name:
        /// a request for "ui" that resolves to "ui.hd" is stored under "ui". Dependencies are
        /// stored under their manifest names.
        /// </summary>
        private Dictionary<string, AssetBundle> m_downloadedAssetBundles = new Dictionary<string, AssetBundle>();
        
        public bool IsInitialized
        {
            get { return Settings != null; }
        }

        public AssetBundleManagerSettings Settings { get; private set; }
        
        public Queue<IOperation> DownloadAssetBundleOperations
        {
            get { return m_downloadAssetBundleOperations; }
        }

        public Queue<IOperation> LoadAssetOperations
        {
            get { return m_loadAssetOperations; }
        }

        public Dictionary<string, AssetBundle> DownloadedAssetBundles
        {
            get { return m_downloadedAssetBundles; }
        }

        /// <summary>
        /// Null until the manifest download succeeds; while it is null, ResolveAssetBundleName
        /// refuses every lookup.
        /// </summary>
        private AssetBundleManifest AssetBundleManifest { get; set; }

        public bool Initialize(AssetBundleManagerSettings settings)
        {
            // Settings can be set only once. Passing null returns true but leaves IsInitialized
            // false, so a later call may still set them.
            if (IsInitialized)
            {
                Debug.LogWarning("Инициализация уже была выполнена.");
                return false;
            }

            Settings = settings;
            return true;
        }

        public IOperation DownloadAssetBundleManifest()
        {
            if (!IsInitialized)
            {
                Debug.LogError("Инициализация не была выполнена.");
                return null;
            }

            // A second request while the manifest coroutine runs returns null instead of a second
            // operation.
            if (CoroutineManager.IsCoroutineLaunched(DOWNLOAD_ASSET_BUNDLE_MANIFEST))
            {
                Debug.LogWarning("Скачивание манифеста уже запущено.");
                return null;
            }
            
            IOperation operation = null;
            // Simulation mode returns a dummy even if a manifest was already downloaded.
            if (Settings.SimulationMode)
            {
                operation = new DummyOperation();
            }
            else
            {
                if (AssetBundleManifest != null)
                {
                    Debug.LogWarning("Манифест уже скачан.");
                    return null;
                }
                
                // RepositoryPath is joined with a slash, so a trailing slash in it would give a
                // double slash in the URL.
                string url = Settings.RepositoryPath + "/" + Settings.ManifestFileName;
                // ManifestVersion is the cache version: a cached manifest with the same version is
                // reused, and a different version forces a new download.
                operation = new DownloadAssetBundleManifestOperation(url, Settings.ManifestVersion);
            }

            // The operation is started inside the coroutine, which also stores the manifest when
            // it finishes; the caller only polls the returned operation.
            CoroutineManager.LaunchCoroutine(DOWNLOAD_ASSET_BUNDLE_MANIFEST, DownloadAssetBundleManifest(operation));
            return operation;
        }

        public IOperation DownloadAssetBundle(string assetBundleName)
        {
            if (!IsInitialized)
            {
                Debug.LogError("Инициализация не была выполнена.");
                return null;
            }

            IOperation operation = null;
            if (Settings.SimulationMode)
            {
                operation = new DummyOperation();
            }
            else
            {
                if (DownloadedAssetBundles.ContainsKey(assetBundleName))
                {
                    Debug.LogWarningFormat("Бандл с именем '{0}' уже был скачан.", assetBundleName);
                    return null;
                }

                // This needs the manifest: without it, ResolveAssetBundleName logs and returns
                // empty, and this method returns null.
                string name = ResolveAssetBundleName(assetBundleName);
                if(string.IsNullOrEmpty(name))
                    return null;

                string url = Settings.RepositoryPath + "/" + name;
                Hash128 hash = AssetBundleManifest.GetAssetBundleHash(name);

                // The manifest hash selects the cached copy, so a bundle whose hash changed is
                // downloaded again; a CRC of 0 skips the CRC check.
                operation = new DownloadAssetBundleOperation(url, hash, 0)
                {
                    AssetBundleName = assetBundleName
                };
            }

            // The operation is not started here; UpdateDownloadAssetBundleOperations starts it
            // when it reaches the head of the queue.
            DownloadAssetBundleOperations.Enqueue(operation);

            // Launched only when no loop is running, since one loop drains the whole queue.
            if (!CoroutineManager.IsCoroutineLaunched(UPDATE_DOWNLOAD_ASSET_BUNDLE_OPERATIONS))
            {
                CoroutineManager.LaunchCoroutine(UPDATE_DOWNLOAD_ASSET_BUNDLE_OPERATIONS,
                    UpdateDownloadAssetBundleOperations());
            }

            return operation;
        }

        /// <summary>
        /// Returns an empty list on any failure rather than null, and a single dummy in simulation
        /// mode.
        /// </summary>
        public List<IOperation> DownloadAssetBundleWithDependencies(string assetBundleName)
        {
            List<IOperation> operations = new List<IOperation>();

            if (!IsInitialized)
            {
                Debug.LogError("Инициализация не была выполнена.");
                return operations;
            }

            if (Settings.SimulationMode)
            {
                DummyOperation operation = new DummyOperation();
                operations.Add(operation);
            }
            else
            {
                string name = ResolveAssetBundleName(assetBundleName);
                if (string.IsNullOrEmpty(name))
                    return operations;

                string url = Settings.RepositoryPath + "/" + name;
                Hash128 hash = AssetBundleManifest.GetAssetBundleHash(name);
                
                DownloadAssetBundleOperation operation = new DownloadAssetBundleOperation(url, hash, 0)
                {
                    AssetBundleName = assetBundleName
                };
                operations.Add(operation);
                
                // GetAllDependencies gives manifest names, which also become the dictionary keys.
                // The requested bundle is queued first, so it finishes before its dependencies.
                // Unlike DownloadAssetBundle, nothing here skips bundles already in
                // DownloadedAssetBundles.
                string[] dependencies = AssetBundleManifest.GetAllDependencies(name);
                if (dependencies.Length > 0)
                {
                    foreach (string dependency in dependencies)
                    {
                        url = Settings.RepositoryPath + "/" + dependency;
                        hash = AssetBundleManifest.GetAssetBundleHash(dependency);

                        operation = new DownloadAssetBundleOperation(url, hash, 0)
                        {
                            AssetBundleName = dependency
                        };
                        operations.Add(operation);
                    }
                }
            }

            foreach (IOperation operation in operations)
                DownloadAssetBundleOperations.Enqueue(operation);

            if (!CoroutineManager.IsCoroutineLaunched(UPDATE_DOWNLOAD_ASSET_BUNDLE_OPERATIONS))
            {
                CoroutineManager.LaunchCoroutine(UPDATE_DOWNLOAD_ASSET_BUNDLE_OPERATIONS,
                    UpdateDownloadAssetBundleOperations());
            }

            return operations;
        }

        public IOperation LoadAsset(string assetBundleName, string assetName, bool withSubAssets = false)
        {
            if (!IsInitialized)
            {
                Debug.LogError("Инициализация не была выполнена.");
                return null;
            }

            IOperation operation = null;
            if (Settings.SimulationMode)
            {
                operation = new DummyOperation();
            }
            else
            {
                // The key must match the one the download was recorded under: the requested name
                // for a main bundle, the manifest name for a dependency.
                if (!DownloadedAssetBundles.ContainsKey(assetBundleName))
                {
                    Debug.LogErrorFormat("Бандл с именем '{0}' не был скачан.", assetBundleName);
                    return null;
                }

                AssetBundle assetBundle = DownloadedAssetBundles[assetBundleName];
                // withSubAssets selects LoadAssetWithSubAssetsAsync instead of LoadAssetAsync.
                operation = new LoadAssetOperation(assetBundle, assetName, withSubAssets);
            }

            // Loads use a separate queue from downloads, so they never wait behind a pending
            // download. The manager keeps no result; callers read it from the returned operation's
            // AssetBundleRequest.
            LoadAssetOperations.Enqueue(operation);

            if (!CoroutineManager.IsCoroutineLaunched(UPDATE_LOAD_ASSET_OPERATIONS))
            {
                CoroutineManager.LaunchCoroutine(UPDATE_LOAD_ASSET_OPERATIONS, UpdateLoadAssetOperations());
            }

            return operation;
        }

        public IOperation LoadAllAssets(string assetBundleName)
        {
            if (!IsInitialized)
            {
                Debug.LogError("Инициализация не была выполнена.");
                return null;
            }

            IOperation operation = null;
            if (Settings.SimulationMode)
            {
                operation = new DummyOperation();
            }
            else
            {
                if (!DownloadedAssetBundles.ContainsKey(assetBundleName))
                {
                    Debug.LogErrorFormat("Бандл с именем '{0}' не был скачан.", assetBundleName);
                    return null;
                }

                AssetBundle assetBundle = DownloadedAssetBundles[assetBundleName];
                // This constructor loads every asset in the bundle through LoadAllAssetsAsync.
                operation = new LoadAssetOperation(assetBundle);
            }

            LoadAssetOperations.Enqueue(operation);

            if (!CoroutineManager.IsCoroutineLaunched(UPDATE_LOAD_ASSET_OPERATIONS))
            {
                CoroutineManager.LaunchCoroutine(UPDATE_LOAD_ASSET_OPERATIONS, UpdateLoadAssetOperations());
            }

            return operation;
        }

        /// <summary>
        /// Tries the exact manifest name first, then a variant name. On failure it logs once and
        /// returns empty, which every caller treats as a stop.
        /// </summary>
        private string ResolveAssetBundleName(string assetBundleName)
        {
            if (AssetBundleManifest == null)
            {
                Debug.LogError("Манифест не был скачан.");
                return string.Empty;
            }
            
            string name = FindAssetBundleNameInManifest(assetBundleName);
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            name = FindAssetBundleNameWithVariantInManifest(assetBundleName);
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            Debug.LogErrorFormat("Манифест не содержит ассет бандла с именем '{0}'.", assetBundleName);
            return string.Empty;
        }

        private string FindAssetBundleNameInManifest(string assetBundleName)
        {
            string[] manifestAssetBundleNames = AssetBundleManifest.GetAllAssetBundles();
            if (manifestAssetBundleNames.Contains(assetBundleName))
            {
                return assetBundleName;
            }

            return string.Empty;
        }

        private string FindAssetBundleNameWithVariantInManifest(string assetBundleName)
        {
            // Only names of the form name + "." + variant are considered, so "ui" matches "ui.hd"
            // but not "uix.hd".
            string[] manifestAssetBundleNames =
                AssetBundleManifest.GetAllAssetBundlesWithVariant()
                    .Where(x => x.StartsWith(assetBundleName + "."))
                    .ToArray();
            
            if (manifestAssetBundleNames.Length == 0)
            {
                return string.Empty;
            }

            // Configured variants are tried in their stored order and the first present wins: with
            // manifest names "ui.sd" and "ui.hd" and variants {"hd", "sd"}, the result is "ui.hd".
            // With no configured variants, or none present, the first match in manifest order is
            // returned.
            string[] variants = Settings.GetAssetBundleVariants(assetBundleName);
            if (variants.Length == 0)
            {
                return manifestAssetBundleNames.First();
            }

            foreach (string variant in variants) {
                string manifestAssetBundleName = assetBundleName + "." + variant;
                if (manifestAssetBundleNames.Contains(manifestAssetBundleName)) {
                    return manifestAssetBundleName;
                }
            }

            return manifestAssetBundleNames.First();
        }

        /// <summary>
        /// Waits one frame at a time for the operation. On error it logs and leaves
        /// AssetBundleManifest null, so a later DownloadAssetBundleManifest call can try again; a
        /// manifest asset that failed to load also leaves it null.
        /// </summary>
        private IEnumerator DownloadAssetBundleManifest(IOperation operation)
        {
            operation.Start();
            
            while (!operation.IsDone)
            {
                yield return new WaitForEndOfFrame();
            }

            if (!Settings.SimulationMode)
            {
                DownloadAssetBundleManifestOperation l_operation = operation as DownloadAssetBundleManifestOperation;
                if (l_operation != null)
                {
                    if (l_operation.IsError)
                    {
                        Debug.LogErrorFormat("Не удалось загрузить манифест. Сообщение: {0}.", l_operation.ErrorMessage);
                        
                        yield break;
                    }
                    
                    AssetBundleManifest = l_operation.AssetBundleManifest;
                }
            }

            yield return null;
        }

        /// <summary>
        /// Each pass looks at the head of the queue: a finished operation is recorded or logged and
        /// then removed, and an unstarted one is started. Every pass waits 0.5 s, so a finished
        /// download is noticed up to half a second late, and the next one starts on the pass after
        /// its predecessor is dequeued. The loop ends when the queue is empty.
        /// </summary>
        private IEnumerator UpdateDownloadAssetBundleOperations()
        {
            while (DownloadAssetBundleOperations.Count > 0)
            {
                IOperation l_operation = DownloadAssetBundleOperations.Peek();
                if (l_operation.IsDone)
                {
                    // A failed download is logged and dropped; nothing is recorded, so the bundle
                    // can be requested again.
                    if (l_operation.IsError)
                    {
                        Debug.LogErrorFormat("Произошла ошибка при выполнении операции. Сообщение: {0}.", l_operation.ErrorMessage);
                    }
                    else
                    {
                        // Dummy operations fail this cast and record nothing.
                        DownloadAssetBundleOperation l_downloadAssetBundleOperation = l_operation as DownloadAssetBundleOperation;
                        if (l_downloadAssetBundleOperation != null)
                        {
                            // A bundle queued twice (requested again before it finished, or a
                            // shared dependency) is recorded once, under the latest download.
                            DownloadedAssetBundles[l_downloadAssetBundleOperation.AssetBundleName] = l_downloadAssetBundleOperation.AssetBundle;
                        }
                    }

                    DownloadAssetBundleOperations.Dequeue();
                }
                else if (!l_operation.IsStarted)
                {
                    l_operation.Start();
                }
             
                yield return new WaitForSeconds(0.5f);
            }

            yield return null;
        }
        
        /// <summary>
        /// Uses the same head-of-queue polling as the download loop, so loads run one after another
        /// and errors are only logged.
        /// </summary>
        private IEnumerator UpdateLoadAssetOperations()
        {
            while (LoadAssetOperations.Count > 0)
            {
                IOperation l_operation = LoadAssetOperations.Peek();
                if (l_operation.IsDone)
                {
                    if (l_operation.IsError)
                    {
                        Debug.LogErrorFormat("Произошла ошибка при выполнении операции. Сообщение: {0}.", l_operation.ErrorMessage);
                    }

                    LoadAssetOperations.Dequeue();
                }
                else if (!l_operation.IsStarted)
                {
                    l_operation.Start();
                }
             
                yield return new WaitForSeconds(0.5f);
            }

            yield return null;
        }
    }
}
