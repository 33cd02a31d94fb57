namespace Cyvatix.Tools
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Обработчик типа данных List&lt;string&gt;.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class,AllowMultiple = false)]
    public sealed class StringListXORCryptAttribute : System.Attribute,ICrypt,ITypeCrypt
    {
        /// <summary>
        /// Целевой тип данных.
        /// </summary>
        public System.Type TargetType {get{return typeof(List<string>);}}

        /// <summary>
        /// Зашифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Зашифрованный объект.</returns>
        public object Encrypt(object value)
        {
            // Same transform both ways, so decrypting runs the element transform a second time.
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
            if(value is List<string>)
            {
                // A new list is built, so the input list is left unchanged and the order of
                // elements is kept.
                List<string> l_list = new List<string>();
                
                foreach(var l_str in (List<string>)value)
                {
                    // Null elements are passed to EncryptXOR.String as they are; this method does
                    // not guard them.
                    l_list.Add(EncryptXOR.String(l_str));
                }

                return l_list;
            }
            
            Debug.LogError("Некорректный тип входных данных.");
            // Wrong input yields an empty list, not null.
            return new List<string>();
        }
    }
}
