using UnityEngine;

namespace Cyvatix.Playfab
{
    /// <summary>
    /// Настройки Playfab.
    /// </summary>
    [CreateAssetMenu(fileName = "PlayfabSettings", menuName = "Cyvatix/Playfab/PlayfabSettings")]
    public class PlayfabSettings : ScriptableObject
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        [SerializeField]
        private string m_titleId = string.Empty;

        /// <summary>
        /// Версия каталога.
        /// </summary>
        [SerializeField]
        private string m_catalogVersion = string.Empty;

        /// <summary>
        /// Идентификатор магазина.
        /// </summary>
        [SerializeField]
        private string m_storeId = string.Empty;

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public string TitleId { get { return m_titleId; } }

        /// <summary>
        /// Версия каталога.
        /// </summary>
        public string CatalogVersion { get { return m_catalogVersion; } }

        /// <summary>
        /// Идентификатор магазина.
        /// </summary>
        public string StoreId { get { return m_storeId; } }
    }
}
