/*
 * Holds values by string key in a dictionary that is exposed directly. A null or missing key reads
 * as null, and the typed read casts the stored value.
 */
using System.Collections.Generic;

namespace Cyvatix.Core
{
    /// <summary>
    /// Набор значений по строковым ключам. A missing key reads as null.
    /// </summary>
    public class Bundle
    {
        private readonly Dictionary<string, object> m_dictionary = new Dictionary<string, object>();

        public Dictionary<string, object> Dictionary { get { return m_dictionary; } }

        public object GetValue(string key)
        {
            object value;
            // A null key returns null without reaching the dictionary.
            return key != null && m_dictionary.TryGetValue(key, out value) ? value : null;
        }

        public T GetValue<T>(string key)
        {
            object value = GetValue(key);
            // A missing key gives the default, such as 0 for int. A stored value of another type
            // throws InvalidCastException.
            return value == null ? default(T) : (T)value;
        }

        public void SetValue(string key, object value)
        {
            m_dictionary[key] = value;
        }
    }
}
