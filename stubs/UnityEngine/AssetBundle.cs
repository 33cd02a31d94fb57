// Stand-in for the Unity engine's asset bundles (WWW, AssetBundle, AssetBundleManifest) in a plain format of its own:
// a bundle file is JSON {"assets": {"Name": <asset as in Resources>}}; the manifest bundle holds the asset
// "AssetBundleManifest" of type UnityEngine.AssetBundleManifest with a list of bundles (name, hash, dependencies).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public struct Hash128
    {
        internal string m_Value;

        public override string ToString() { return m_Value; }
    }

    public class AssetBundleManifest : Object
    {
        [Serializable]
        public class Entry
        {
            public string Name;
            public string Hash;
            public List<string> Dependencies = new List<string>();
        }

        [SerializeField]
        private List<Entry> m_Bundles = new List<Entry>();

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            var entry = m_Bundles.Find(b => b.Name == assetBundleName);
            return new Hash128 { m_Value = entry == null ? "00000000000000000000000000000000" : entry.Hash };
        }

        /// <summary>Direct and indirect dependencies.</summary>
        public string[] GetAllDependencies(string assetBundleName)
        {
            var result = new List<string>();
            var pending = new Queue<string>(new[] { assetBundleName });
            while (pending.Count > 0)
            {
                var name = pending.Dequeue();
                var entry = m_Bundles.Find(b => b.Name == name);
                if (entry == null) continue;
                foreach (var dependency in entry.Dependencies.Where(d => !result.Contains(d)))
                {
                    result.Add(dependency);
                    pending.Enqueue(dependency);
                }
            }
            return result.ToArray();
        }

        public string[] GetAllAssetBundles() { return m_Bundles.Select(b => b.Name).ToArray(); }

        public string[] GetAllAssetBundlesWithVariant() { return m_Bundles.Select(b => b.Name).Where(n => n.Contains('.')).ToArray(); }
    }

    public class AssetBundle : Object
    {
        private readonly JObject m_Assets;
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        internal AssetBundle(JObject assets)
        {
            m_Assets = assets;
        }

        public Object LoadAsset(string name)
        {
            Object asset;
            if (m_Loaded.TryGetValue(name, out asset)) return asset;
            var json = m_Assets[name] as JObject;
            asset = json == null ? null : Assets.Read(json, name);
            m_Loaded[name] = asset;
            return asset;
        }

        /// <summary>Frees the bundle; the assets already loaded from it stay.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            m_Loaded.Clear();
        }

        private AssetBundleRequest Request(Func<Object[]> load)
        {
            var request = new AssetBundleRequest { m_Load = load };
            Host.Operations.Add(request);
            return request;
        }

        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return Request(() => new[] { Assets.Adapt(LoadAsset(name), type) });
        }

        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name) { return LoadAssetAsync(name); }

        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name, Type type) { return LoadAssetAsync(name, type); }

        public AssetBundleRequest LoadAllAssetsAsync() { return LoadAllAssetsAsync(typeof(Object)); }

        public AssetBundleRequest LoadAllAssetsAsync(Type type)
        {
            return Request(() => m_Assets.Properties().Select(p => Assets.Adapt(LoadAsset(p.Name), type)).Where(a => a != null).ToArray());
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Func<Object[]> m_Load;

        public Object asset { get { return allAssets == null ? null : allAssets.FirstOrDefault(); } }

        public Object[] allAssets { get; private set; }

        internal override void Advance()
        {
            allAssets = m_Load();
            progress = 1f;
            isDone = true;
        }
    }

    /// <summary>Downloads over file:// URLs, finishing on a later frame.</summary>
    public class WWW : AsyncOperation, IDisposable
    {
        private readonly string m_Url;

        private WWW(string url)
        {
            m_Url = url;
            Host.Operations.Add(this);
        }

        public string error { get; private set; }

        public AssetBundle assetBundle { get; private set; }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc) { return new WWW(url); }

        internal override void Advance()
        {
            var path = m_Url.StartsWith("file://") ? m_Url.Substring("file://".Length) : m_Url;
            if (File.Exists(path))
            {
                assetBundle = new AssetBundle((JObject)JObject.Parse(File.ReadAllText(path))["assets"]);
            }
            else
            {
                error = "Cannot load " + m_Url;
            }
            progress = 1f;
            isDone = true;
        }

        public void Dispose() { }
    }
}
