namespace Cyvatix.Core
{
    /// <summary>
    /// Результат с указанием имени элемента.
    /// </summary>
    public class ActionResultEventArgs : ResultEventArgs
    {
        /// <summary>
        /// Конструктор ActionResultEventArgs.
        /// </summary>
        /// <param name="success">Флаг успешности выполнения.</param>
        /// <param name="alias">Имя элемента.</param>
        /// <param name="message">Сообщение.</param>
        public ActionResultEventArgs(bool success, string alias, string message = "")
            : base(success, message)
        {
            // Alias is set only here and is read-only afterwards.
            Alias = alias;
        }

        /// <summary>
        /// Имя элемента.
        /// </summary>
        public string Alias { get; private set; }
    }
}
