/*
 * Holds one lazily built T for each closed type, created with its parameterless constructor on the
 * first Instance read; Lazy's default mode makes that creation thread-safe.
 */
using System;

namespace Cyvatix.Core
{
    public sealed class Singleton<T> where T : class, new()
    {
        private static Lazy<T> m_instance = new Lazy<T>(() => new T());
        public static T Instance { get { return m_instance.Value; } }
    }
}
