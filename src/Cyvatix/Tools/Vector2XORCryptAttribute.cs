namespace Cyvatix.Tools
{
    using UnityEngine;

    /// <summary>
    /// Обработчик типа данных Vector2.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class,AllowMultiple = false)]
    public sealed class Vector2XORCryptAttribute : System.Attribute,ICrypt,ITypeCrypt
    {
        /// <summary>
        /// Целевой тип данных.
        /// </summary>
        public System.Type TargetType {get{return typeof(Vector2);}}

        /// <summary>
        /// Зашифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Зашифрованный объект.</returns>
        public object Encrypt(object value)
        {
            // Same transform in both directions, applied to x and y.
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
            if(value is Vector2)
            {
                Vector2 l_vector2 = (Vector2)value;
                return new Vector2(EncryptXOR.Float(l_vector2.x),
                                   EncryptXOR.Float(l_vector2.y));
            }
            
            Debug.LogError("Некорректный тип входных данных.");
            // Wrong input yields a zero vector.
            return new Vector2();
        }
    }
}
