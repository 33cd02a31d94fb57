using System;


namespace Cyvatix.Core
{
    /// <summary>
    /// Ленивый инициализатор (срабатывает при первом обращении уже к переменной, а не при создании самого объекта).
    /// </summary>
    /// <typeparam name="T"> MОбъект создаваемый лениво.</typeparam>
    public sealed class Lazy<T>
    {
        private T m_value;

        /// <summary>
        /// Конструктор для построения ленивого объекта (вызывается конструктов по маске).
        /// </summary>
        public Lazy()
        {
            // The default factory requires T to have a public parameterless constructor. Otherwise
            // the first read of Value throws.
            ValueFactory = () =>
            {
                return (T)Activator.CreateInstance(typeof(T));
            };
        }

        /// <summary>
        /// Конструктор для создания ленивого объекта - тип создаваемого объекта и конструктор для его создания вызывается из вне.
        /// </summary>
        /// <param name="valueFactory"> Делегат, сигнализирующий о том, что создание объекта типа T произошло. </param>
        public Lazy(Func<T> valueFactory)
        {
            ValueFactory = valueFactory;
        }

        /// <summary>
        /// Определяет, был ли инициализирован объект Value.
        /// </summary>
        public bool IsValueCreated { get; private set; }

        /// <summary>
        /// Получает ленивое значение инициализатора.
        /// </summary>
        public T Value
        {
            get
            {
                // This check is not thread-safe. Concurrent first reads can each call the factory.
                // If the factory throws, the flag stays false and the next read retries.
                if (!IsValueCreated)
                {
                    // A factory that returns null still counts as created, so the null is cached
                    // and the factory is not called again.
                    m_value = ValueFactory();
                    IsValueCreated = true;
                }
                return m_value;
            }
        }

        /// <summary>
        /// Конструктор для создания ленивого типа T.
        /// </summary>
        private Func<T> ValueFactory { get; set; }
    }
}
