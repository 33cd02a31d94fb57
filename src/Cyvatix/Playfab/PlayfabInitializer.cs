/*
 * Passes the assigned PlayfabSettings to PlayfabWrapper.Instance.Initialize on Awake, or logs an
 * error when none is assigned, then hands itself to Utils.DestroyComponent in either case.
 */
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.Playfab
{
    /// <summary>
    /// Инициализатор.
    /// </summary>
    public class PlayfabInitializer : MonoBehaviour
    {
        [SerializeField]
        public PlayfabSettings Settings;

        private void Awake()
        {
            if (Settings != null)
                PlayfabWrapper.Instance.Initialize(Settings);
            else
                Debug.LogError("[PlayfabInitializer] Настройки не заданы.");   

            Utils.DestroyComponent(this, true);
        }
    }
}
