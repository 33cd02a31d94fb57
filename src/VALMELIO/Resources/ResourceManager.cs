/*
 * Singleton that holds the current settings asset and finds resources through it, first by group
 * name, then by resource name. Initialize must run before any lookup, and Release empties it
 * again.
 */
using UnityEngine;
using Cyvatix.Core;

namespace VALMELIO.Resources
{
    public sealed class ResourceManager
    {
        public static ResourceManager Instance => Singleton<ResourceManager>.Instance;

        public bool IsInitialized => Settings != null;

        public ResourceManagerSettings Settings { get; private set; }

        public void Initialize(ResourceManagerSettings settings)
        {
            Settings = settings;
        }

        public void Release()
        {
            Settings = null;
        }

        public Resource GetResource(string resourceGroupName, string resourceName)
        {
            var resourceGroup = GetResourceGroup(resourceGroupName);
            return resourceGroup.GetResource(resourceName);
        }

        public ResourceGroup GetResourceGroup(string resourceGroupName)
        {
            // Throws NullReferenceException before Initialize or after Release, because Settings
            // is then null.
            return Settings.GetResourceGroup(resourceGroupName);
        }
    }
}
