/*
 * On Awake, this scene component gives its assigned settings to the resource manager if the
 * manager has none yet. It then removes itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VALMELIO.Resources
{
    [DisallowMultipleComponent]
    public sealed class ResourceManagerInitialiser : MonoBehaviour
    {
        [SerializeField]
        private ResourceManagerSettings m_resourceManagerSettings;
        private ResourceManagerSettings ResourceManagerSettings => m_resourceManagerSettings;

        private void Awake()
        {
            if (!ResourceManager.Instance.IsInitialized)
            {
                ResourceManager.Instance.Initialize(ResourceManagerSettings);
            }

            // Destroys only this component, not its GameObject.
            Destroy(this);
        }
    }
}
