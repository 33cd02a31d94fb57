using System;

namespace Cyvatix.Playfab
{
    /// <summary>
    /// Результат подключения
    /// </summary>
    public class PlayfabConnectEventArgs : EventArgs
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="result">Результат.</param>
        public PlayfabConnectEventArgs(PlayfabConnectionResult result)
        {
            // Carries only the connection result; success and message come from the result value,
            // not from ResultEventArgs.
            Result = result;
        }

        /// <summary>
        /// Результат.
        /// </summary>
        public PlayfabConnectionResult Result { get; private set; } 
    }
}
