using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvatix.Core;
using Cyvatix.Tools;

namespace Cyvatix.Profiles
{
    /// <summary>
    /// Сохраняемый объект.
    /// </summary>
    public abstract class PersistentObject : IPersistantObject
    {
        #region Fields

        protected Bundle m_bundle = new Bundle();

        #endregion Fields

        #region Private Fields

        /// <summary>
        /// The crypt is resolved lazily on first use and then cached, so the attribute lookup by
        /// reflection runs only once per instance.
        /// </summary>
        Core.Lazy<ICrypt> m_crypt;
        Core.Lazy<ISerializer> m_serializer;

        #endregion Private Fields

        #region Properties

        /// <summary>
        /// Криптограф.
        /// </summary>
        ICrypt Crypt
        {
            get
            {
                // Never assigned in a constructor, so the first read creates the lazy from the
                // class attribute. A setter call replaces it with a fixed value.
                if (m_crypt == null)
                {
                    m_crypt = new Core.Lazy<ICrypt>(() => { return FindCrypt(); });
                }
                return m_crypt.Value;
            }
            set
            {
                m_crypt = new Core.Lazy<ICrypt>(() => { return value; });
            }
        }

        #endregion Properties

        /// <summary>
        /// Возвращает значение по указанному ключу.
        /// </summary>
        /// <param name="key"> Ключ. </param>
        /// <returns> Значение. </returns>
        public object GetValue(string key)
        {
            // With no crypt, keys and values go into the bundle as they are. With one, both are
            // encrypted, so a bundle written one way cannot be read the other way.
            if (this.Crypt == null) 
            { return this.m_bundle.GetValue(key); }

            // The encrypted key must come back as a string. Otherwise the cast yields null and
            // every key maps to the same null lookup.
            var encryptKey = this.Crypt.Encrypt(key) as string;
            var encryptValue = this.m_bundle.GetValue(encryptKey);
            return this.Crypt.Decrypt(encryptValue);
        }

        /// <summary>
        /// Возвращает значение по указанному ключу.
        /// </summary> 
        /// <param name="key"> Ключ. </param> 
        /// <returns> Значение. </returns>
        public T GetValue<T>(string key)
        { return (T)this.GetValue(key); }


        /// <summary>
        /// Устанавливает значения по указанному ключу.
        /// </summary>
        /// <param name="key"> Ключ. </param>
        /// <param name="value"> Значение. </param>
        public void SetValue(string key, object value)
        {
            if (this.Crypt == null)
            {
                this.m_bundle.SetValue(key, value);
                return;
            }

            var encryptKey = this.Crypt.Encrypt(key) as string;
            var encryptValue = this.Crypt.Encrypt(value);
            this.m_bundle.SetValue(encryptKey, encryptValue);
        }

        /// <summary>
        /// Сохраняет объект в файл.
        /// </summary>
        /// <returns> Успешно ли сохранен объект. </returns>
        public abstract bool Save();

        /// <summary>
        /// Загружает объект из файла.
        /// </summary>
        /// <param name="name"> Имя объекта. </param>
        /// <returns> Успешно ли загружен объект. </returns>
        public abstract bool Load(string name);

        #region Private Methods

        /// <summary>
        /// Находит и возвращает криптограф для сохранения объекта.
        /// </summary>
        /// <returns></returns>
        ICrypt FindCrypt()
        {
            Type type = this.GetType();
            // The search passes inherit false, so only an attribute declared directly on the
            // concrete type counts, whatever the attribute's Inherited flag says.
            var attributes = type.GetCustomAttributes(typeof(CryptAttribute), false);
            var cryptAttribute = attributes.FirstOrDefault() as CryptAttribute;
            return cryptAttribute?.Crypt;
        }

        /// <summary>
        /// Находит и возвращает сериализатор для сохранения объекта.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        ISerializer GetSerializer(Stream stream)
        {
            Type type = this.GetType();
            var attributes = type.GetCustomAttributes(typeof(SerializerAttribute), false);
            var serializerAttribute = attributes.FirstOrDefault() as SerializerAttribute;
            // The stream is set on the shared attribute instance before its Serializer is read, so
            // the serializer is built over that stream.
            if (serializerAttribute != null)
            { serializerAttribute.Stream = stream; }
            return serializerAttribute?.Serializer;
        }

        #endregion Private Methods
    }
}
