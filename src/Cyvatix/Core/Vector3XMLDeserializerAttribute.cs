/*
 * Reads a Vector3 from the comma-separated text of the element the reader is positioned on, the
 * form the Vector3 serializer writes with invariant culture. XMLDeserializer calls it once it
 * reaches an element whose valueType is "Vector3".
 */
using UnityEngine;
using System.Xml;
using System;
using System.Globalization;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class Vector3XMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get ; set ; }
        public Type TargetType { get { return typeof(Vector3); } }

        public bool Deserialize(XmlReader reader, out object result)
        {
            try
            {
                // Moves from the start tag to its content; an element with no text leaves the
                // reader on the end tag, where HasValue is false.
                reader.Read();
                
                if (reader.HasValue)
                {
                    // Example: "1.5,2,-3" splits into three parts and gives (1.5, 2, -3). Parts
                    // after the third are ignored, and fewer than three throw
                    // IndexOutOfRangeException.
                    string[] values = reader.ReadContentAsString().Split(new char[] { ',' });
                    result = (new Vector3(Convert.ToSingle(values[0], CultureInfo.InvariantCulture),
                                          Convert.ToSingle(values[1], CultureInfo.InvariantCulture),
                                          Convert.ToSingle(values[2], CultureInfo.InvariantCulture)));
                    return true;
                }
                else
                {
                    // Missing text yields Vector3.zero and false, without any log.
                    result = default(Vector3);
                    return false;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // A bad number or too few parts is reported; other exceptions reach the caller.
                Debug.LogError(string.Format("Некорректный тип входных данных -> {0}.", "vector3"));
                result = default(Vector3);

                return false;
            }
        }
    }
}
