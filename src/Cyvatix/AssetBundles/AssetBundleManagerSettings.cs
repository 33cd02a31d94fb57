/*
 * Configuration read by AssetBundleManagerImpl: where the manifest and bundles come from, the
 * manifest cache version, whether to simulate, and per-bundle variant preferences.
 */
using System.Collections.Generic;

namespace Cyvatix.AssetBundles
{
    public class AssetBundleManagerSettings
    {
        private Dictionary<string, string[]> m_variants = new Dictionary<string, string[]>();

        public bool SimulationMode { get; set; }

        public string RepositoryPath { get; set; }

        public string ManifestFileName { get; set; }

        public int ManifestVersion { get; set; }

        private Dictionary<string, string[]> AssetBundleVariants
        {
            get { return m_variants; }
        }

        /// <summary>
        /// Replaces any earlier list stored for the same bundle name.
        /// </summary>
        public void SetAssetBundleVariants(string assetBundleName, string[] variants)
        {
            AssetBundleVariants[assetBundleName] = variants;
        }

        /// <summary>
        /// Returns an empty array for a bundle with no entry, so callers can test Length. The
        /// stored array's order is the preference order used when resolving variants.
        /// </summary>
        public string[] GetAssetBundleVariants(string assetBundleName)
        {
            if (!AssetBundleVariants.ContainsKey(assetBundleName))
            {
                return new string[0];
            }

            return AssetBundleVariants[assetBundleName];
        }
    }
}
