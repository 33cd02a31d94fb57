namespace Cyvatix.Tools
{
    using UnityEngine;

    /// <summary>
    /// Обработчик типа данных string.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class,AllowMultiple = false)]
    public sealed class StringXORCryptAttribute : System.Attribute,ICrypt,ITypeCrypt
    {
        /// <summary>
        /// Целевой тип данных.
        /// </summary>
        public System.Type TargetType {get{return typeof(string);}}

        /// <summary>
        /// Зашифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Зашифрованный объект.</returns>
        public object Encrypt(object value)
        {
            return this.Crypt(value);
        }

        /// <summary>
        /// Расшифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Расшифрованный объект.</returns>
        public object Decrypt(object value)
        {
            return this.Crypt(value);
        }

        /// <summary>
        /// Криптовать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Криптованный объект.</returns>
        private object Crypt(object value)
        {
            if(value is string)
            {
                return EncryptXOR.String((string)value);
            }
            
            Debug.LogError("Некорректный тип входных данных.");
            // Unlike the other handlers, wrong input returns null.
            return null;
        }
    }
}
