/*
 * ScriptableObject holding the store's product list, which AppleAppStoreWrapperInitialiser loads
 * and StoreProducts exposes read-only.
 */
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.WebServices
{
	public class AppleAppStoreSettings : ScriptableObject
	{
        #region Variables
        [TooltipAttribute("Список продуктов магазина.")]
        [SerializeField]
        private StoreProductList m_storeProducts;
        #endregion

        #region Properties
        public StoreProductList StoreProducts
        {
            get
            {
                return m_storeProducts;
            }
        }
        #endregion
    } 
}
