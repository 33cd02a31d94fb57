/*
 * A named, serialisable list of resources. Adding, removing or looking up a resource also sets or
 * clears that resource's link back to this group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VALMELIO.Resources
{
    [Serializable]
    public sealed class ResourceGroup
    {
        [SerializeField]
        private string m_name;
        public string Name => m_name;

        [SerializeField]
        private List<Resource> m_resourceList;
        /// <summary>
        /// Creates an empty list the first time it is read as null, so members never work on a null
        /// list.
        /// </summary>
        private List<Resource> ResourceList
        {
            get
            {
                if (m_resourceList == null)
                {
                    m_resourceList = new List<Resource>();
                }

                return m_resourceList;
            }
        }
        /// <summary>
        /// Returns a copy, so changing the array does not add or remove resources in the group.
        /// </summary>
        public Resource[] Resources => ResourceList.ToArray();

        public void AddResource(Resource resource)
        {
            resource.Group = this;
            ResourceList.Add(resource);
        }
        public void RemoveResource(Resource resource)
        {
            resource.Group = null;
            ResourceList.Remove(resource);
        }

        public Resource GetResource(string name)
        {
            // First throws InvalidOperationException when no resource has the name, and returns
            // the earliest match when names repeat.
            Resource resource = ResourceList.First(r => r.Name == name);
            resource.Group = this;

            return resource;
        }
    }
}
