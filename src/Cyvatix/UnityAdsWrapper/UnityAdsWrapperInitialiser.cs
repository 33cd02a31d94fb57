/*
 * Scene component that, on Awake, passes its inspector-assigned Settings to the UnityAdsWrapper
 * singleton unless it is already initialized, then removes itself. No result callback is given, so
 * a null Settings only shows up as a logged error.
 */
namespace Cyvatix.UnityAdsWrapper
{
    using UnityEngine;
    
    /// <summary>
    /// Инициализатор оболочки UnityAds.
    /// </summary>
    [AddComponentMenu("Cyvatix/WebServices/UnityAdsWrapperInitialiser")]
    public class UnityAdsWrapperInitialiser : MonoBehaviour
    {
        [SerializeField]
        public UnityAdsSettings Settings;

        private void Awake()
        {
            this.Initialize();
            Cyvatix.Core.Utils.DestroyComponent(this, true);
        }

        private void Initialize()
        {
            if(UnityAdsWrapper.Instance.IsInitialized)
            {
                return;
            }

            UnityAdsWrapper.Instance.Initialize(this.Settings);
        }
    }
}
