using System.Collections.Generic;
using Cyvatix.Core;

namespace Cyvatix.Playfab
{
    /// <summary>
    /// Результат выполнения.
    /// </summary>
    public class PlayfabTitleDataEventArgs : ResultEventArgs
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="isSuccess">Статус.</param>
        /// <param name="data">Список.</param>
        /// <param name="message">Текст.</param>
        public PlayfabTitleDataEventArgs(bool isSuccess, Dictionary<string, string> data, string message = "")
            : base(isSuccess, message)
        {
            // The dictionary is stored as given, neither copied nor checked for null, so it may be
            // null on failure.
            Data = data;
        }

        /// <summary>
        /// Список.
        /// </summary>
        public Dictionary<string, string> Data { get; private set; }
    }
}
