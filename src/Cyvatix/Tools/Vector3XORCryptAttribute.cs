namespace Cyvatix.Tools
{
    using UnityEngine;

    /// <summary>
    /// Обработчик типа данных Vector3.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class,AllowMultiple = false)]
    public sealed class Vector3XORCryptAttribute : System.Attribute,ICrypt,ITypeCrypt
    {
        /// <summary>
        /// Целевой тип данных.
        /// </summary>
        public System.Type TargetType {get{return typeof(Vector3);}}

        /// <summary>
        /// Зашифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Зашифрованный объект.</returns>
        public object Encrypt(object value)
        {
            // Same transform in both directions, applied to x, y and z.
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
            if(value is Vector3)
            {
                Vector3 l_vector3 = (Vector3)value;
                return new Vector3(EncryptXOR.Float(l_vector3.x),
                                   EncryptXOR.Float(l_vector3.y),
                                   EncryptXOR.Float(l_vector3.z));
            }
            
            Debug.LogError("Некорректный тип входных данных.");
            // Wrong input yields a zero vector.
            return new Vector3();
        }
    }
}
