using System;

namespace Cyvatix.Core
{
    /// <summary>
    /// Результат операции.
    /// </summary>
    public class ResultEventArgs : EventArgs
    {
        /// <summary>
        /// Конструктор ResultEventArgs.
        /// </summary>
        /// <param name="success">Флаг успешности выполнения.</param>
        /// <param name="message">Сообщение.</param>
        public ResultEventArgs(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        /// <summary>
        /// Флаг успешности выполнения.
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// Сообщение.
        /// </summary>
        public string Message { get; private set; }
    }
}
