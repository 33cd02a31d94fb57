namespace Cyvatix.WebServices
{
    using UnityEngine;

    /// <summary>
    /// Настройки WindowsStoreWrapper.
    /// </summary>
    public class WindowsStoreSettings : ScriptableObject
    {
        [SerializeField,Tooltip("Список продуктов магазина.")]
        private StoreProductList m_storeProducts;

        [SerializeField,Tooltip("Режим симуляции.")]
        private bool m_simulatorMode;

        /// <summary>
        /// Kept as raw text. Nothing here parses or validates the XML.
        /// </summary>
        [SerializeField,Tooltip("Данные для симулятора в формате XML.")]
        private string m_simulatorXMLData = string.Empty;

        /// <summary>
        /// Режим симуляции.
        /// </summary>
        public bool IsSimulatorMode{get{return m_simulatorMode;}}

        /// <summary>
        /// Список продуктов магазина.
        /// </summary>
        public StoreProductList StoreProductList{get{return m_storeProducts;}}

        /// <summary>
        /// Данные для симулятора в формате XML.
        /// </summary>
        public string SimulatorXMLData{get{return m_simulatorXMLData;}}
    }
}
