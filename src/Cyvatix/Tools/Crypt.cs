namespace Cyvatix.Tools
{
    using System.Collections.Generic;
    using System;
    
    /// <summary>
    /// Шифрование/дешифровка.
    /// </summary>
    public interface ICrypt
    {
        /// <summary>
        /// Зашифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Зашифрованный объект.</returns>
        object Encrypt(object value);
        
        /// <summary>
        /// Расшифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Расшифрованный объект.</returns>
        object Decrypt(object value);
    }

    /// <summary>
    /// Шифрование/дешифровка для пользовательского типа.
    /// </summary>
    public interface ITypeCrypt : ICrypt
    {
        /// <summary>
        /// Целевой тип данных.
        /// </summary>
        Type TargetType{get;}
    }

    /// <summary>
    /// Реализация ICrypt.
    /// </summary>
    public abstract class Crypt : ICrypt
    {
        /// <summary>
        /// Словарь обработчиков типов данных.
        /// </summary>
        private Dictionary<Type,ITypeCrypt> m_typeCryptDictionary;

        /// <summary>
        /// Получить словарь обработчиков типов данных.
        /// </summary>
        private Dictionary<Type,ITypeCrypt> TypeCryptDictionary
        {
            // Built lazily on first use. The field is assigned before AddTypeCryptAttributes runs,
            // so the getter called inside it does not build the dictionary again.
            get
            {
                if(m_typeCryptDictionary == null)
                {
                    m_typeCryptDictionary = new Dictionary<Type, ITypeCrypt>();
                    this.AddTypeCryptAttributes();
                }

                return m_typeCryptDictionary;
            }
        }

        /// <summary>
        /// Расшифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Расшифрованный объект.</returns>
        public object Decrypt(object value)
        {
            // A null value throws here, because GetType is called on it.
            Type l_type = value.GetType();
            
            // Matches the exact runtime type only. Subclasses or other list types pass through
            // unchanged.
            if(this.TypeCryptDictionary.ContainsKey(l_type))
            {
                return this.TypeCryptDictionary[l_type].Decrypt(value);
            }

            return value;
        }

        /// <summary>
        /// Зашифровать.
        /// </summary>
        /// <param name="value">Объект.</param>
        /// <returns>Зашифрованный объект.</returns>
        public object Encrypt(object value)
        {
            Type l_type = value.GetType();
            
            if(this.TypeCryptDictionary.ContainsKey(l_type))
            {
                return this.TypeCryptDictionary[l_type].Encrypt(value);
            }

            return value;
        }

        private void AddTypeCryptAttributes()
        {
            // GetType returns the concrete subclass, so the attributes placed on it decide which
            // types are handled. The inherit flag is false, so attributes on base classes are not
            // used.
            var l_type = GetType();
            object[] l_attributes = l_type.GetCustomAttributes(typeof(ITypeCrypt),false);
            ITypeCrypt[] l_typeCrypts = l_attributes as ITypeCrypt[];

            foreach(var l_item in l_typeCrypts)
            {
                // A later attribute with the same TargetType replaces an earlier one.
                this.TypeCryptDictionary[l_item.TargetType] = l_item;
            }
        }
    }
}
