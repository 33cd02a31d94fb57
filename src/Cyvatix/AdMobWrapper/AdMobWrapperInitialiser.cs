/*
 * Scene component that, on Awake, passes its serialized AdMobSettings to
 * AdMobWrapper.Instance.Initialize and then hands itself to Utils.DestroyComponent.
 */
using Cyvatix.AdMobWrapper;
using UnityEngine;
using Cyvatix.Core;

namespace Cyvatix.AdMobWrapper
{
    [AddComponentMenu("Cyvatix/WebServices/AdMobWrapperInitialiser")]
    public class AdMobWrapperInitialiser : MonoBehaviour
    {
        #region Variables
        [SerializeField]
        private AdMobSettings	m_settings;
        #endregion

        #region Methods
        private void Awake()
        {
            Initialize();

            Utils.DestroyComponent(this, autoDestroy: true);
        }

        // Метод инициализирует плагин.
        private void Initialize()
        {
            // Данный метод может быть вызван только однажды.
            if(AdMobWrapper.Instance.IsInitialized == true)
            {
                return;
            }

            // Because Initialize only queues work, the check above sees only finished
            // initializations; a duplicate queued call is absorbed by InitializeRoutine's own
            // check, and a null m_settings is logged there.
            AdMobWrapper.Instance.Initialize(m_settings);
        }
        #endregion
    }
}
