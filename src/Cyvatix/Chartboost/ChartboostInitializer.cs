/*
 * On Awake, initializes ChartboostWrapper.Instance with the assigned ChartboostSettings, or logs
 * an error when none is assigned, and in both cases hands itself to Utils.DestroyComponent.
 */
using UnityEngine;
using Cyvatix.Core;

namespace Cyvatix.Chartboost
{
    public class ChartboostInitializer : MonoBehaviour
    {
        #region Variables
        [SerializeField]
        public ChartboostSettings Settings;
        #endregion

        #region Methods
        void Awake()
        {
			if(Settings != null)
			{
                ChartboostWrapper.Instance.Initialize(Settings);
            }
			else
			{
				Debug.LogError("[ChartboostInitializer] Настройки не заданы.");
			}
            Utils.DestroyComponent(this, autoDestroy: true);
        }
        #endregion
    }
}
