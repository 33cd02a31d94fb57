/*
 * Parses a Vector2 from 'x,y' text inside the current element, reading the numbers with the
 * invariant culture; malformed or short input is logged with its exception message and gives a
 * zero vector and false.
 */
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;


namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class Vector2XMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get; set; }

        public Type TargetType
        {
            get { return typeof(Vector2); }
        }

        public bool Deserialize(XmlReader reader, out object result)
        {
            try
            {
                reader.Read();
                if (reader.HasValue)
                {
                    // Expects "x,y". Fewer parts are reported like a bad number. Extra parts are
                    // ignored.
                    var values = reader.ReadContentAsString().Split(new char[] { ',' });
                    // Example: '1.5,-2' gives (1.5, -2); a comma decimal such as '1,5' splits into
                    // x 1 and y 5 rather than failing.
                    result = new Vector2(
                        Convert.ToSingle(values[0], CultureInfo.InvariantCulture),
                        Convert.ToSingle(values[1], CultureInfo.InvariantCulture));
                    return true;
                }
                // No value on the node after the start tag gives zero and false, with no log
                // entry.
                result = default(Vector2);
                return false;
            }
            catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
            {
                Debug.LogError(string.Format("Некорректный тип входных данных -> {0}.", ex.Message));
                result = default(Vector2);
                return false;
            }
        }
    }
}
