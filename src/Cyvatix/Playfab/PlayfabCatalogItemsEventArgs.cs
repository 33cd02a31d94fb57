using System.Collections.Generic;
using Cyvatix.Core;
using PlayFab.ClientModels;

namespace Cyvatix.Playfab
{
    /// <summary>
    /// Результат выполнения.
    /// </summary>
    public class PlayfabCatalogItemsEventArgs : ResultEventArgs
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="isSuccess">Статус.</param>
        /// <param name="items">Список.</param>
        /// <param name="message">Текст.</param>
        public PlayfabCatalogItemsEventArgs(bool isSuccess, List<CatalogItem> items, string message = "")
            : base(isSuccess, message)
        {
            // The list is stored as given, neither copied nor checked for null, so it may be null
            // on failure.
            Items = items;
        }

        /// <summary>
        /// Список.
        /// </summary>
        public List<CatalogItem> Items { get; private set; }
    }
}
