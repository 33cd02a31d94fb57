/*
 * Reads a bool from the text inside the current element, using the boolean parsing of XmlReader;
 * any other content gives false and a false return.
 */
using System;
using System.Xml;
using UnityEngine;


namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class BoolXMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get; set; }

        public Type TargetType
        {
            get { return typeof(bool); }
        }

        public bool Deserialize(XmlReader reader, out object result)
        {
            try
            {
                // Steps from the start tag onto its content node.
                reader.Read();
                if (reader.HasValue)
                {
                    result = reader.ReadContentAsBoolean();
                    return true;
                }
                result = false;
                return false;
            }
            catch (Exception e) when (e is FormatException || e is XmlException)
            {
                // Bad content is logged instead of thrown.
                Debug.LogError("Некорректный тип входных данных.");
                result = false;
                return false;
            }
        }
    }
}
