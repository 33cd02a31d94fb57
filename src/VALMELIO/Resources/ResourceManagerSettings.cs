/*
 * Asset created in the editor that lists the resource groups; the resource manager looks groups up
 * here by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VALMELIO.Resources
{
    [CreateAssetMenu(fileName = nameof(ResourceManagerSettings), menuName = "VALMELIO.Resources." + nameof(ResourceManagerSettings))]
    public sealed class ResourceManagerSettings : ScriptableObject
    {
        [SerializeField]
        private List<ResourceGroup> m_resourceGroupList;
        /// <summary>
        /// Reading a null list replaces it with an empty one, even after null was assigned through
        /// the setter.
        /// </summary>
        public List<ResourceGroup> ResourceGroupList
        {
            get
            {
                if (m_resourceGroupList == null)
                {
                    m_resourceGroupList = new List<ResourceGroup>();
                }

                return m_resourceGroupList;
            }

            set
            {
                m_resourceGroupList = value;
            }
        }
        public ResourceGroup[] ResourceGroups => ResourceGroupList.ToArray();

        public ResourceGroup GetResourceGroup(string resourceGroupName)
        {
            // Throws InvalidOperationException if no group has the name; with duplicate names the
            // first group in the list is returned.
            return ResourceGroupList.First(group => group.Name == resourceGroupName);
        }
    }
}
