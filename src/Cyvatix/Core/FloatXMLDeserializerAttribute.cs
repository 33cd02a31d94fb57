/*
 * Reads a float from the text inside the current element through XmlReader, so the number uses the
 * XML invariant format with a dot for decimals; missing or malformed content gives 0 and a false
 * return.
 */
using System;
using System.Xml;
using UnityEngine;


namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class FloatXMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get; set; }

        public Type TargetType
        {
            get { return typeof(float); }
        }

        public bool Deserialize(XmlReader reader, out object result)
        {
            try
            {
                // Moves from the start tag to the content node that holds the number.
                reader.Read();
                if (reader.HasValue)
                {
                    result = reader.ReadContentAsFloat();
                    return true;
                }
                result = 0f;
                return false;
            }
            catch (Exception e) when (e is FormatException || e is XmlException)
            {
                Debug.LogError("Некорректный тип входных данных.");
                result = 0f;
                return false;
            }
        }
    }
}
