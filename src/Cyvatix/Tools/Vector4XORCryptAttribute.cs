namespace Cyvatix.Tools
{
    using UnityEngine;

    /// <summary>
    /// Обработчик типа данных Vector4.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class,AllowMultiple = false)]
    public sealed class Vector4XORCryptAttribute : System.Attribute,ICrypt,ITypeCrypt
    {
        /// <summary>
        /// Целевой тип данных.
        /// </summary>
        public System.Type TargetType {get{return typeof(Vector4);}}

        /// <summary>
        /// Зашифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Зашифрованный объект.</returns>
        public object Encrypt(object value)
        {
            // Same transform in both directions, applied to x, y, z and w.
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
            if(value is Vector4)
            {
                Vector4 l_vector4 = (Vector4)value;
                return new Vector4(EncryptXOR.Float(l_vector4.x),
                                   EncryptXOR.Float(l_vector4.y),
                                   EncryptXOR.Float(l_vector4.z),
                                   EncryptXOR.Float(l_vector4.w));
            }
            
            Debug.LogError("Некорректный тип входных данных.");
            // Wrong input yields a zero vector.
            return new Vector4();
        }
    }
}
