/*
 * Parses a Rect from comma-separated text inside the current element, reading the numbers with the
 * invariant culture so the decimal separator does not follow the device locale; bad input is
 * logged with its exception message and gives a zero Rect.
 */
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;


namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class RectXMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get; set; }

        public Type TargetType
        {
            get { return typeof(Rect); }
        }

        public bool Deserialize(XmlReader reader, out object result)
        {
            try
            {
                reader.Read();
                if (reader.HasValue)
                {
                    // Expects four comma-separated numbers with a dot for decimals: x, y, width,
                    // height. Fewer values are reported like a bad number.
                    var values = reader.ReadContentAsString().Split(new char[] { ',' });
                    // Example: '10,20,100,50' gives a rect at x 10 and y 20, 100 wide and 50 high;
                    // parts after the fourth are ignored.
                    result = new Rect(Convert.ToSingle(values[0], CultureInfo.InvariantCulture),
                        Convert.ToSingle(values[1], CultureInfo.InvariantCulture),
                        Convert.ToSingle(values[2], CultureInfo.InvariantCulture),
                        Convert.ToSingle(values[3], CultureInfo.InvariantCulture));
                    return true;
                }
                // No value on the node after the start tag gives a zero Rect and false.
                result = default(Rect);
                return false;
            }
            catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
            {
                Debug.LogError(string.Format("Некорректный тип входных данных -> {0}.", ex.Message));
                result = default(Rect);
                return false;
            }
        }
    }
}
