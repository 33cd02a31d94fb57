/*
 * Reads a Vector4 from the four comma-separated numbers in the current element's text, matching
 * the invariant-culture output of the Vector4 serializer.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Globalization;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class Vector4XMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get ; set; }
        public Type TargetType { get { return typeof(Vector4); } }

        public bool Deserialize(XmlReader reader, out object result)
        {
            try
            {
                // Steps from the start tag onto its text; with no text the reader lands on the end
                // tag and HasValue is false.
                reader.Read();
                
                if (reader.HasValue)
                {
                    // Example: "0,1,0.5,1" becomes (0, 1, 0.5, 1). Extra parts are ignored, and
                    // fewer than four raise IndexOutOfRangeException, which is caught below.
                    string[] values = reader.ReadContentAsString().Split(new char[] { ',' });
                    result = (new Vector4(Convert.ToSingle(values[0], CultureInfo.InvariantCulture),
                                          Convert.ToSingle(values[1], CultureInfo.InvariantCulture),
                                          Convert.ToSingle(values[2], CultureInfo.InvariantCulture),
                                          Convert.ToSingle(values[3], CultureInfo.InvariantCulture)));
                    return true;
                }
                else
                {
                    // An element without text yields Vector4.zero and reports success.
                    result = default(Vector4);
                    return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // Only format and index errors reach this handler, and the log names the type of
                // the element that failed.
                Debug.LogError(string.Format("Некорректный тип входных данных -> {0}.", "vector4"));

                // A conversion error yields Vector4.zero with a false result.
                result = default(Vector4);
                return false;
            }
        }
    }
}
