/*
 * Reads an int from the text inside the current element with the integer parsing of XmlReader; no
 * value on the next node or bad content gives 0 and a false return, and bad content is also
 * logged.
 */
using System;
using System.Xml;
using UnityEngine;


namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class IntXMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get; set; }

        public Type TargetType
        {
            get { return typeof(int); }
        }

        public bool Deserialize(XmlReader reader, out object result)
        {
            try
            {
                // The caller leaves the reader on the element's start tag, and this moves onto its
                // text.
                reader.Read();
                if (reader.HasValue)
                {
                    result = reader.ReadContentAsInt();
                    return true;
                }
                result = 0;
                return false;
            }
            catch (Exception e) when (e is FormatException || e is XmlException)
            {
                Debug.LogError("Некорректный тип входных данных");
                result = 0;
                return false;
            }
        }
    }
}
