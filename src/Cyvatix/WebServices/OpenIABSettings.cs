/*
 * Stores in-app store configuration as an asset: the store type, the product list and an app
 * signature, all of which code can only read.
 */
using UnityEngine;

namespace Cyvatix.WebServices {
  public class OpenIABSettings : ScriptableObject {

    #region Variables fields

    [SerializeField, Tooltip("Тип магазина.")]
    StoreType m_storeType;

    [SerializeField, Tooltip("Список продуктов магазина.")]
    StoreProductList m_storeProducts;

    /// <summary>
    /// Hidden from the default inspector and empty by default.
    /// </summary>
    [SerializeField, HideInInspector, Tooltip("Сигнатура приложения (только для Google Play и Yandex).")]
    string m_appSignature = string.Empty;

    #endregion

    #region Properties

    public StoreType StoreType {
      get { return m_storeType; }
    }

    public StoreProductList StoreProducts {
      get { return m_storeProducts; }
    }

    public string AppSignature {
      get { return m_appSignature; }
    }

    #endregion
  }
}
