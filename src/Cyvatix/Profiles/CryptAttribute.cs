using System;
using Cyvatix.Core;
using Cyvatix.Tools;

namespace Cyvatix.Profiles
{
    /// <summary>
    /// Атрибут устанавливает для объекта шифратор.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public abstract class CryptAttribute : Attribute
    {
        /// <summary>
        /// Шифратор.
        /// </summary>
        public abstract ICrypt Crypt { get; }
    }
}
