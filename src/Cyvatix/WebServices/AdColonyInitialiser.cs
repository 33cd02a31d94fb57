/*
 * Scene component that, on Awake, hands its AdColonySettings asset to AdColonyWrapper.Instance
 * unless the wrapper already has settings, then calls Utils.DestroyComponent on itself.
 */
using UnityEngine;
using Cyvatix.Core;

namespace Cyvatix.WebServices
{
    public class AdColonyInitialiser : MonoBehaviour
    {
        #region Inspector
        [Tooltip("Настройки.")]
        [SerializeField]
        AdColonySettings m_settings;
        #endregion


        #region Unity Methods
        void Awake()
        {
            Initialize();
            Utils.DestroyComponent(this, true);
        }
        #endregion


        #region Private Methods
        void Initialize()
        {
            // IsInitialized turns true only when the queued initialisation routine runs, so this
            // check skips work only if an earlier request has already been processed.
            if (!AdColonyWrapper.Instance.IsInitialized)
            {
                if (m_settings == null)
                {
                    Debug.LogError("[AdColonyInitialiser] Настройки не заданы.");
                    return;
                }

                AdColonyWrapper.Instance.Initialize(m_settings);
            }
        }
        #endregion
    }
}
