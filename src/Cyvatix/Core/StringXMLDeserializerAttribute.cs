/*
 * Returns the text inside the current element as a string; it catches no exceptions, and a node
 * without a value gives null and false.
 */
using System;
using System.Xml;


namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class StringXMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get; set; }

        public Type TargetType
        {
            get { return typeof(string); }
        }

        public bool Deserialize(XmlReader reader, out object result)
        {
            reader.Read();
            if (reader.HasValue)
            {
                result = reader.ReadContentAsString();
                return true;
            }
            // The bundle reader stores only non-null values, so such an entry is dropped.
            result = null;
            return false;
        }
    }
}
