namespace Cyvatix.Tools
{
    using UnityEngine;

    /// <summary>
    /// Обработчик типа данных Rect.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class,AllowMultiple = false)]
    public sealed class RectXORCryptAttribute : System.Attribute,ICrypt,ITypeCrypt
    {
        /// <summary>
        /// Целевой тип данных.
        /// </summary>
        public System.Type TargetType {get{return typeof(Rect);}}

        /// <summary>
        /// Зашифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Зашифрованный объект.</returns>
        public object Encrypt(object value)
        {
            // Same transform in both directions, applied separately to x, y, width and height.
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
            if(value is Rect)
            {
                Rect l_rect = (Rect)value;
                // Each component is transformed on its own. A Rect of (1, 2, 3, 4) becomes four
                // independently transformed floats in the same order.
                return new Rect(EncryptXOR.Float(l_rect.x),
                                EncryptXOR.Float(l_rect.y),
                                EncryptXOR.Float(l_rect.width),
                                EncryptXOR.Float(l_rect.height));
            }
            
            Debug.LogError("Некорректный тип входных данных.");
            // Wrong input yields an all-zero Rect.
            return new Rect();
        }
    }
}
