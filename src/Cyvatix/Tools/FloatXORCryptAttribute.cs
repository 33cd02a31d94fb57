namespace Cyvatix.Tools
{
    using UnityEngine;

    /// <summary>
    /// Обработчик типа данных float.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class,AllowMultiple = false)]
    public sealed class FloatXORCryptAttribute : System.Attribute,ICrypt,ITypeCrypt
    {
        /// <summary>
        /// Целевой тип данных.
        /// </summary>
        public System.Type TargetType {get{return typeof(float);}}

        /// <summary>
        /// Зашифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Зашифрованный объект.</returns>
        public object Encrypt(object value)
        {
            // Encrypt and Decrypt apply the same transform, so a value round-trips only if
            // EncryptXOR.Float is its own inverse.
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
            if(value is float)
            {
                return EncryptXOR.Float((float)value);
            }
            
            // Wrong input is logged and replaced by 0, not thrown, so the caller loses the
            // original value.
            Debug.LogError("Некорректный тип входных данных.");
            return 0.0f;
        }
    }
}
