using System;
using System.IO;
using Cyvatix.Core;

namespace Cyvatix.Profiles
{
    /// <summary>
    /// Атрибут устанавливает для объекта сериализатор.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public abstract class SerializerAttribute : Attribute
    {
        /// <summary>
        /// Поток, используемый сериализатором.
        /// </summary>
        public abstract Stream Stream { get; set; }

        /// <summary>
        /// Сериализатор.
        /// </summary>
        public abstract ISerializer Serializer { get; }
    }
}
